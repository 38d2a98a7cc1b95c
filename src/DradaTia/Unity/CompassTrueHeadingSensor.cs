/*
 * Emits the compass true heading once per frame. It is combined with the location stream, so
 * subscribing also subscribes that stream.
 */
using DradaTia.Unity.Private;
using System;
using UniRx;
using UnityEngine;
using Compass = DradaTia.Unity.Private.Compass;
using LocationService = DradaTia.Unity.Private.LocationService;

namespace DradaTia.Unity
{
	public class CompassTrueHeadingSensor : IObservableHeadingSensor
	{
		private static readonly IObservable<float> observable = Compass.observable
			.WithLatestFrom(LocationService.observable, (compass, _) => compass)
			.Select(compass => compass.trueHeading)
			.Share();


		public CompassTrueHeadingSensor() { }

		public bool IsSupported
		{
			// Both compass and location support are needed because of the location dependency
			// above.
			get { return Compass.IsSupported && LocationService.IsSupported; }
		}

		public IDisposable Subscribe(IObserver<float> observer)
		{
			return observable.Subscribe(observer);
		}
	}
}
