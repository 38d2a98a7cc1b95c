/*
 * Simulates a fixed magnetic field in the editor and reports it in the dummy transform's local
 * frame, so rotating the dummy changes the reading.
 */
using System;
using UniRx;
using UnityEngine;

namespace DradaTia.EditorDebug
{
	public class MagneticSensor : DummyDebugSensor, IObservableMagneticSensor
	{
		private const float Cos45 = 0.70710678118654752440084436210485f; // Mathf.Cos(45f * Mathf.Deg2Rad);

		/// <summary>
		/// A unit vector halfway between world down and world forward, as a field dipping 45° below
		/// the horizon.
		/// </summary>
		private static readonly Vector3 north = new Vector3(0f, -Cos45, Cos45);
		private static readonly IObservable<Vector3> observable = staticObservable
			.Select(transform => transform.InverseTransformDirection(north))
			.Share();

		public IDisposable Subscribe(IObserver<Vector3> observer)
		{
			return observable.Subscribe(observer).AddTo(dummyTransform);
		}
	}
}
