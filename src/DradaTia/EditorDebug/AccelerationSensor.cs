/*
 * Derives an editor acceleration by differentiating the shared dummy transform's world position
 * twice against frame timestamps.
 */
using System;
using UniRx;
using UnityEngine;

namespace DradaTia.EditorDebug
{
	public class AccelerationSensor : DummyDebugSensor, IObservableAccelerationSensor
	{
		/// <summary>
		/// The first Pairwise turns two positions into a velocity and the second turns two
		/// velocities into an acceleration, so the first value appears only on the third frame.
		/// </summary>
		private static readonly IObservable<Vector3> observable = staticObservable
			.Select(transform => transform.position)
			.Timestamp()
			.Pairwise((prev, curr) => (curr.Value - prev.Value) / (float)(curr.Timestamp - prev.Timestamp).TotalSeconds)
			.Timestamp()
			.Pairwise((prev, curr) => (curr.Value - prev.Value) / (float)(curr.Timestamp - prev.Timestamp).TotalSeconds)
			.Share();

		public IDisposable Subscribe(IObserver<Vector3> observer)
		{
			return observable.Subscribe(observer).AddTo(dummyTransform);
		}
	}
}
