/*
 * Builds an orientation from gravity and magnetic vectors. ZipLatest pairs the two streams' latest
 * values and passes them to GetOrientation, and the result is shared. The parameterless
 * constructor uses the cached BestSensors instances, which BestSensors.Orientation also passes in
 * directly.
 */
using DradaTia.Unity;
using System;
using UniRx;
using UnityEngine;

namespace DradaTia.Telletia
{
	public class GravitoMagneticOrientationSensor : IObservableOrientationSensor
	{
		private readonly bool isSupported;
		public readonly IObservable<Quaternion> observable;

		private static readonly Quaternion offset = Quaternion.Euler(-90f, 0, 0);


		public GravitoMagneticOrientationSensor()
			: this(BestSensors.Gravito, BestSensors.Compass) { }

		public GravitoMagneticOrientationSensor(IObservableGravitySensor gravity, IObservableMagneticSensor compass)
		{
			isSupported = gravity.IsSupported && compass.IsSupported;
			observable = gravity.ZipLatest(compass, GetOrientation).Share();
		}

		public static Quaternion GetOrientation(Vector3 gravity, Vector3 compass)
		{
			// The look rotation uses gravity as its forward axis and the magnetic vector as its up
			// hint; it is turned by −90° about x and then inverted.
			return Quaternion.Inverse(Quaternion.LookRotation(gravity, compass) * offset);
		}

		public bool IsSupported
		{
			get { return isSupported; }
		}

		public IDisposable Subscribe(IObserver<Quaternion> observer)
		{
			return observable.Subscribe(observer);
		}
	}
}
