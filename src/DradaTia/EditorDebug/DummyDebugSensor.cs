/*
 * Base for the editor debug sensors. One shared per-frame stream emits a single hidden transform,
 * created when the stream is first subscribed and destroyed on cancel. Subclasses derive their
 * values from that transform, so moving the object in the editor drives all of them at once.
 */
using DradaTia.Unity;
using System;
using UniRx;
using UnityEngine;

namespace DradaTia.EditorDebug
{
	public abstract class DummyDebugSensor : IObservable<Transform>
	{
		protected static Transform dummyTransform;

		protected static readonly IObservable<Transform> staticObservable = Observable.EveryUpdate().DoOnSubscribe(OnSubscribe).DoOnCancel(OnCancel).Select(_ => dummyTransform).Share();


		private static void OnSubscribe()
		{
			dummyTransform = new GameObject(typeof(DummyDebugSensor).Name).transform;
		}

		private static void OnCancel()
		{
			UnityEngine.Object.Destroy(dummyTransform.gameObject);
		}

		public IDisposable Subscribe(IObserver<Transform> observer)
		{
			return staticObservable.Subscribe(observer).AddTo(dummyTransform);
		}

		public bool IsSupported
		{
			// Support depends only on running inside the editor.
			get { return Application.isEditor; }
		}
	}
}
