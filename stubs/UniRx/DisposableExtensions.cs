// Stand-in for UniRx's DisposableExtensions.AddTo (UniRx): ties a subscription to a collection or to a GameObject's destruction.
using System;
using System.Collections.Generic;
using UniRx.Triggers;
using UnityEngine;

namespace UniRx
{
    public static partial class DisposableExtensions
    {
        public static T AddTo<T>(this T disposable, ICollection<IDisposable> container) where T : IDisposable
        {
            container.Add(disposable);
            return disposable;
        }

        public static T AddTo<T>(this T disposable, GameObject gameObject) where T : IDisposable
        {
            if (gameObject == null) { disposable.Dispose(); return disposable; }
            var trigger = gameObject.GetComponent<ObservableDestroyTrigger>();
            if (trigger == null) trigger = gameObject.AddComponent<ObservableDestroyTrigger>();
            // Unlike UniRx, nothing here watches an object that is inactive and has never woken,
            // whose OnDestroy Unity does not raise.
            trigger.AddDisposableOnDestroy(disposable);
            return disposable;
        }

        public static T AddTo<T>(this T disposable, Component component) where T : IDisposable
            => AddTo(disposable, component == null ? null : component.gameObject);

        public static T AddTo<T>(this T disposable, ICollection<IDisposable> container, Component component) where T : IDisposable
            => AddTo(disposable, container).AddTo(component);
    }
}
