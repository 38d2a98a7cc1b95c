/*
 * Reads the raw compass vector, remaps its axes through ANativeSensor.ChangeOrientation, then
 * flips z, and shares the result.
 */
using DradaTia.Android;
using DradaTia.Unity.Private;
using System;
using UniRx;
using UnityEngine;
using Compass = DradaTia.Unity.Private.Compass;

namespace DradaTia.Unity
{
	public class CompassSensor : IObservableMagneticSensor
	{
		private static readonly IObservable<Vector3> observable = CompassRawVector.observable
			.Select(ANativeSensor.ChangeOrientation)
			.Select(v => new Vector3(v.x, v.y, -v.z))
			.Share();

		public CompassSensor() { }

		public bool IsSupported
		{
			get { return Compass.IsSupported; }
		}

		public IDisposable Subscribe(IObserver<Vector3> observer)
		{
			return observable.Subscribe(observer);
		}
	}
}
