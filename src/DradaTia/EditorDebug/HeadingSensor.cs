/*
 * Reports the dummy transform's world yaw in degrees as the heading.
 */
using System;
using UniRx;
using UnityEngine;

namespace DradaTia.EditorDebug
{
	public class HeadingSensor : DummyDebugSensor, IObservableHeadingSensor
	{
		private static readonly IObservable<float> observable = staticObservable
			.Select(transform => transform.eulerAngles.y);

		public IDisposable Subscribe(IObserver<float> observer)
		{
			return observable.Subscribe(observer).AddTo(dummyTransform);
		}
	}
}
