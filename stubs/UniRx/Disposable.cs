// Stand-in for UniRx's Disposable.Create (UniRx), forwarded to System.Reactive.
using System;

namespace UniRx
{
    public static partial class Disposable
    {
        public static IDisposable Create(Action disposeAction) => System.Reactive.Disposables.Disposable.Create(disposeAction);
    }
}
