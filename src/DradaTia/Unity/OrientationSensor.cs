/*
 * Converts the gyroscope attitude into this program's rotation frame and shares it as a rotation
 * sensor, supported whenever the gyroscope is.
 */
using DradaTia.Unity.Private;
using System;
using UniRx;
using UnityEngine;
using Gyroscope = DradaTia.Unity.Private.Gyroscope;

namespace DradaTia.Unity
{
	public class OrientationSensor : IObservableRotationSensor
	{
		private static readonly Quaternion q1 = Quaternion.Euler(90, 0, 180);
		private static readonly Quaternion q2 = Quaternion.Euler(180, 180, 0);

		// 1. x' = x(90°), y' = -y(0°), z' = -z(180°)
		// 2. x' = x(180°), y' = y(180°), z' = z(0°)
		public static readonly IObservable<Quaternion> observable = Gyroscope.observable
			.Select(gyroscope => gyroscope.attitude)
			.Select(q => q1 * q * q2)
			.Share();

		public OrientationSensor() { }

		public IDisposable Subscribe(IObserver<Quaternion> observer)
		{
			return observable.Subscribe(observer);
		}

		public bool IsSupported
		{
			get { return Gyroscope.IsSupported; }
		}
	}
}
