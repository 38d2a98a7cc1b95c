/*
 * Emits once per frame the local rotation of a hidden GameObject carrying a DiveMouseLook
 * component, created on first subscription and destroyed on cancel. Unlike the mobile variant, no
 * screen-rotation offset is applied.
 */
using DradaTia.EditorDebug;
using System;
using UniRx;
using UnityEngine;

namespace DradaTia.DivePlugin
{
	public class TactileRotationSensor : IObservableRotationSensor
	{
		protected static Transform transform;
		private static readonly IObservable<long> gameObjectObservable = Observable.EveryUpdate().DoOnSubscribe(() =>
		{
			transform = new GameObject(typeof(TactileRotationSensor).Name, typeof(DiveMouseLook)).transform;
		}).DoOnCancel(() =>
		{
			UnityEngine.Object.Destroy(transform.gameObject);
		});
		private static readonly IObservable<Quaternion> observable = gameObjectObservable.Select(_ => transform.localRotation).Share();

		public TactileRotationSensor() { }
		public IDisposable Subscribe(IObserver<Quaternion> observer)
		{
			return observable.Subscribe(observer).AddTo(transform);
		}
		public bool IsSupported
		{
			// Support is the exact opposite of mobile, so on any platform only one of the two Dive
			// rotation sensors reports support.
			get { return !Application.isMobilePlatform; }
		}
	}
}
