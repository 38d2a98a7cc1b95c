/*
 * Builds an orientation from a gravity vector and a heading angle. ZipLatest pairs the two
 * streams' latest values and passes them to GetOrientation, and the result is shared among
 * subscribers. The parameterless constructor uses the cached sensors from BestSensors.
 */
using DradaTia;
using DradaTia.DivePlugin;
using DradaTia.Unity;
using System;
using UniRx;
using UnityEngine;

namespace DradaTia.Telletia
{
	[Obsolete("Untested")]
	public class GravitoHeadingOrientationSensor : IObservableOrientationSensor
	{
		private readonly bool isSupported;
		public readonly IObservable<Quaternion> observable;

		private static readonly Quaternion offset = Quaternion.Euler(90f, 0, 0);


		public GravitoHeadingOrientationSensor()
			: this(BestSensors.Gravito, BestSensors.Heading) { }

		public GravitoHeadingOrientationSensor(IObservableGravitySensor gravity, IObservableHeadingSensor heading)
		{
			// Support is computed once, at construction, and needs both inputs.
			isSupported = gravity.IsSupported && heading.IsSupported;
			observable = gravity.ZipLatest(heading, GetOrientation).Share();
		}

		public static Quaternion GetOrientation(Vector3 gravity, float heading)
		{
			// Turns world forward about the gravity axis by the heading in degrees; a heading of 0
			// leaves forward unchanged.
			Vector3 forward = Quaternion.AngleAxis(heading, gravity) * Vector3.forward;
			// The look rotation uses gravity as its forward axis and the rotated vector as its up
			// axis; it is then inverted and pre-multiplied by a 90° x offset.
			return offset * Quaternion.Inverse(Quaternion.LookRotation(gravity, forward));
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
