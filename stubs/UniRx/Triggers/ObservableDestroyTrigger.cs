// Stand-in for UniRx's ObservableDestroyTrigger (UniRx.Triggers): disposes what AddTo gave it when its GameObject is destroyed.
using System;
using UnityEngine;

namespace UniRx.Triggers
{
    public sealed partial class ObservableDestroyTrigger : MonoBehaviour
    {
        readonly CompositeDisposable disposables = new CompositeDisposable();

        public void AddDisposableOnDestroy(IDisposable disposable) => disposables.Add(disposable);

        void OnDestroy() => disposables.Dispose();
    }
}
