/*
 * Turns the last data of the shared LocationService stream into a Location each frame through
 * Location.New, and shares the result.
 */
using DradaTia.Unity.Private;
using System;
using UniRx;

namespace DradaTia.Unity
{
	public class LocationSensor : IObservableLocationSensor
	{
		private static readonly IObservable<Location> observable = LocationService.observable
			 .Select(locationService => locationService.lastData)
			 .Select(Location.New)
			 .Share();


		public LocationSensor() { }

		public bool IsSupported
		{
			get { return LocationService.IsSupported; }
		}

		// executé dans la boucle du MainThread
		public IDisposable Subscribe(IObserver<Location> observer)
		{
			return observable.Subscribe(observer);
		}
	}
}
