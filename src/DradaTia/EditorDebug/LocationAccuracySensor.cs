/*
 * Simulates location accuracy in the editor from the dummy transform's local scale, using its x
 * and y components as the two LocationAccuracy values.
 */
using System;
using UniRx;
using UnityEngine;

namespace DradaTia.EditorDebug
{
	public class LocationAccuracySensor : DummyDebugSensor, IObservableLocationAccuracySensor
	{
		private static readonly IObservable<LocationAccuracy> observable = staticObservable
			 .Select(transform => new LocationAccuracy(transform.localScale.x, transform.localScale.y))
			 .Share();

		public IDisposable Subscribe(IObserver<LocationAccuracy> observer)
		{
			return observable.Subscribe(observer).AddTo(dummyTransform);
		}
	}
}
