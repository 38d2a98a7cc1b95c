/*
 * Reports world down expressed in the dummy transform's local frame, so tilting the dummy in the
 * editor tilts the reported gravity.
 */
using System;
using UniRx;
using UnityEngine;

namespace DradaTia.EditorDebug
{
	public class GravitySensor : DummyDebugSensor, IObservableGravitySensor
	{
		private static readonly IObservable<Vector3> observable = staticObservable
			.Select(transform => transform.InverseTransformDirection(Vector3.down))
			.Share();

		public IDisposable Subscribe(IObserver<Vector3> observer)
		{
			return observable.Subscribe(observer).AddTo(dummyTransform);
		}
	}
}
