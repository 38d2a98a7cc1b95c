/*
 * Reads gravity from the shared Gyroscope stream, drops leading zero vectors and flips z.
 */
using DradaTia.Unity.Private;
using System;
using UniRx;
using UnityEngine;
using Gyroscope = DradaTia.Unity.Private.Gyroscope;

namespace DradaTia.Unity
{
	public class GravitySensor : IObservableGravitySensor
	{
		// Bug pris en compte: https://forum.unity3d.com/threads/gyroscope-gravity-vector-zero-in-ios-debugging-data.296648/
		public static readonly IObservable<Vector3> observable = Gyroscope.observable
			.Select(gyroscope => gyroscope.gravity)
			.SkipWhile(gravity => object.Equals(gravity, default(Vector3)))
			.Select(v => new Vector3(v.x, v.y, -v.z));


		public GravitySensor() { }

		public bool IsSupported
		{
			get { return Gyroscope.IsSupported; }
		}

		public IDisposable Subscribe(IObserver<Vector3> observer)
		{
			return observable.Subscribe(observer);
		}
	}
}
