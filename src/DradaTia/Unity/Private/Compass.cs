/*
 * Wraps Unity's Input.compass in one shared per-frame stream. The compass and sensor compensation
 * are switched on when the stream gets its first subscriber, and the compass is switched off on
 * cancel.
 */
using System;
using UniRx;
using UnityEngine;

namespace DradaTia.Unity.Private
{
	public static class Compass
	{
		private static UnityEngine.Compass _compass;
		private static UnityEngine.Compass compass
		{
			// Input.compass is fetched on first use and cached afterwards.
			get { return _compass ?? (_compass = Input.compass); }
		}

		private static void OnSubscribe()
		{
			Input.compensateSensors = true;
			compass.enabled = true;
		}

		private static void OnCancel()
		{
			compass.enabled = false;
		}

		public static bool IsSupported
		{
			// Compass support is reported from location-service support.
			get { return SystemInfo.supportsLocationService; }
		}

		public static readonly IObservable<UnityEngine.Compass> observable = Observable.EveryUpdate()
			.Select(frameCount => compass)
			.DoOnSubscribe(OnSubscribe)
			.DoOnCancel(OnCancel)
			.Share();
	}
}
