/*
 * Emits a device rotation once per frame by reading the local rotation of a hidden GameObject that
 * carries an OpenDiveSensor component. Each rotation is then turned about z by an offset chosen
 * from the Android screen rotation. The GameObject is created when the shared stream gets its
 * first subscriber and destroyed on cancel. All instances share the static stream and transform.
 */
using DradaTia.EditorDebug;
using System;
using UniRx;
using UnityEngine;

namespace DradaTia.DivePlugin
{
	public class MobileRotationSensor : IObservableRotationSensor
	{
		protected static Transform transform;

		private static readonly IObservable<long> gameObjectObservable = Observable.EveryUpdate().DoOnSubscribe(() =>
		{
			transform = new GameObject(typeof(MobileRotationSensor).Name, typeof(OpenDiveSensor)).transform;
		}).DoOnCancel(() =>
		{
			UnityEngine.Object.Destroy(transform.gameObject);
		});


		private static readonly IObservable<Quaternion> observable = gameObjectObservable
			.Select(_ => transform.localRotation)
			.Select(q => q * GetOffset())
			.Share();


		public MobileRotationSensor() { }

		public IDisposable Subscribe(IObserver<Quaternion> observer)
		{
			// observable.Subscribe runs before AddTo reads transform, so the first subscriber's
			// DoOnSubscribe has already created the GameObject; the subscription then ends with
			// it.
			return observable.Subscribe(observer).AddTo(transform);
		}

		public bool IsSupported
		{
			get { return Application.isMobilePlatform && SystemInfo.supportsGyroscope; }
		}

		/// <summary>
		/// Maps screen rotation to a z correction: ROTATION_90 gives identity, ROTATION_180 gives
		/// 270°, ROTATION_270 gives 180° (270 − 90), and any other value gives 90°.
		/// </summary>
		private static Quaternion GetOffset()
		{
			switch (Android.ANativeSensor.rotation)
			{
				case Android.ANativeSensor.ROTATION.ROTATION_90:
					return Quaternion.identity;

				case Android.ANativeSensor.ROTATION.ROTATION_180:
					return Quaternion.Euler(0, 0, 270f);

				case Android.ANativeSensor.ROTATION.ROTATION_270:
					return Quaternion.Euler(0, 0, 270f - 90f);

				default:
					return Quaternion.Euler(0, 0, 90f);
			}
		}
	}
}
