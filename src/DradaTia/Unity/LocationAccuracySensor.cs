/*
 * Turns each reading of the shared LocationService stream into a LocationAccuracy through
 * LocationAccuracy.New, and shares the result.
 */
using DradaTia.Unity.Private;
using System;
using UniRx;

namespace DradaTia.Unity
{
	public class LocationAccuracySensor : IObservableLocationAccuracySensor
	{
		private static readonly IObservable<LocationAccuracy> observable = LocationService.observable
			.Select(locationService => locationService.lastData)
			.Select(LocationAccuracy.New)
			.Share();


		public LocationAccuracySensor() {}

		public bool IsSupported
		{
			get { return LocationService.IsSupported; }
		}

		public IDisposable Subscribe(IObserver<LocationAccuracy> observer)
		{
			return observable.Subscribe(observer);
		}
	}
}
