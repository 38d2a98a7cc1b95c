/*
 * Reports the dummy transform's world rotation as the orientation once per frame.
 */
using System;
using UniRx;
using UnityEngine;

namespace DradaTia.EditorDebug
{
	public class OrientationSensor : DummyDebugSensor, IObservableOrientationSensor
	{
		private static readonly IObservable<Quaternion> observable = staticObservable
			.Select(transform => transform.rotation)
			.Share();

		public IDisposable Subscribe(IObserver<Quaternion> observer)
		{
			return observable.Subscribe(observer).AddTo(dummyTransform);
		}
	}
}
