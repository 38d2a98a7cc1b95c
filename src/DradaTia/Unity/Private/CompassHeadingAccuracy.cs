/*
 * Emits the Unity compass heading accuracy once per frame from the shared Compass stream, so
 * subscribing enables the compass.
 */
using System;
using UniRx;

namespace DradaTia.Unity.Private
{
	public class CompassHeadingAccuracy : IObservable<float>
	{
		public static readonly IObservable<float> observable = Compass.observable
			 .Select(compass => compass.headingAccuracy);

		public CompassHeadingAccuracy() { }

		public IDisposable Subscribe(IObserver<float> observer)
		{
			return observable.Subscribe(observer);
		}
	}
}
