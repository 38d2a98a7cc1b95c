// Stand-in for UniRx's OperatorObservableBase<T> (UniRx.Operators): base of hand-written operators.
using System;
using System.Reactive.Disposables;

namespace UniRx.Operators
{
    public abstract partial class OperatorObservableBase<T> : IObservable<T>
    {
        readonly bool isRequiredSubscribeOnCurrentThread;

        public OperatorObservableBase(bool isRequiredSubscribeOnCurrentThread) { this.isRequiredSubscribeOnCurrentThread = isRequiredSubscribeOnCurrentThread; }

        public bool IsRequiredSubscribeOnCurrentThread() => isRequiredSubscribeOnCurrentThread;

        /// <summary>
        /// Subscribes at once; with the flag set, UniRx queues this on its current-thread
        /// scheduler.
        /// </summary>
        public IDisposable Subscribe(IObserver<T> observer)
        {
            var subscription = new SingleAssignmentDisposable();
            subscription.Disposable = SubscribeCore(observer, subscription);
            return subscription;
        }

        protected abstract IDisposable SubscribeCore(IObserver<T> observer, IDisposable cancel);
    }
}
