/*
 * Emits Unity's magnetic heading once per frame from the shared Compass stream, and support
 * follows Compass.IsSupported.
 */
using DradaTia.Unity.Private;
using System;
using UniRx;
using UnityEngine;
using Compass = DradaTia.Unity.Private.Compass;

namespace DradaTia.Unity
{
	public class CompassHeadingSensor : IObservableHeadingSensor
	{
		public CompassHeadingSensor() { }

		public bool IsSupported
		{
			get { return Compass.IsSupported; }
		}

		/// <summary>
		/// Not shared, but the upstream Compass stream is, so every subscriber still drives one
		/// compass.
		/// </summary>
		private static readonly IObservable<float> observable = Compass.observable.Select(compass => compass.magneticHeading);

		public IDisposable Subscribe(IObserver<float> observer)
		{
			return observable.Subscribe(observer);
		}
	}
}
