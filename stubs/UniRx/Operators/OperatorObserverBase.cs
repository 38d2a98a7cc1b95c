// Stand-in for UniRx's OperatorObserverBase<TSource, TResult> (UniRx.Operators): base of hand-written operator observers.
using System;
using System.Threading;

namespace UniRx.Operators
{
    public abstract partial class OperatorObserverBase<TSource, TResult> : IDisposable, IObserver<TSource>
    {
        static readonly IObserver<TResult> empty = System.Reactive.Observer.Create<TResult>(_ => { }, _ => { }, () => { });

        protected internal volatile IObserver<TResult> observer;
        IDisposable cancel;

        public OperatorObserverBase(IObserver<TResult> observer, IDisposable cancel)
        {
            this.observer = observer;
            this.cancel = cancel;
        }

        public abstract void OnNext(TSource value);
        public abstract void OnError(Exception error);
        public abstract void OnCompleted();

        public void Dispose()
        {
            observer = empty;
            Interlocked.Exchange(ref cancel, null)?.Dispose();
        }
    }
}
