// Stand-in for UniRx's Observable (UniRx): frame-loop sources and the operators the code calls, forwarded to System.Reactive.
using System;
using System.Reactive;
using UnityEngine;
using Rx = System.Reactive.Linq.Observable;

namespace UniRx
{
    public static partial class Observable
    {
        // Frame counts from 0, one per Update of the frame loop.
        public static IObservable<long> EveryUpdate() => Rx.Create<long>(o =>
        {
            long n = 0;
            return MainThreadDispatcher.OnUpdate(() => o.OnNext(n++));
        });

        public static IObservable<bool> EveryApplicationPause() => Rx.Create<bool>(o => MainThreadDispatcher.OnPause(o.OnNext));

        // Counted in frame-loop time (Time.time), like UniRx's main-thread scheduler.
        public static IObservable<long> Timer(TimeSpan dueTime) => Rx.Create<long>(o =>
        {
            float at = Time.time + (float)dueTime.TotalSeconds;
            IDisposable d = null;
            d = MainThreadDispatcher.OnUpdate(() =>
            {
                if (Time.time < at) return;
                d.Dispose();
                o.OnNext(0L);
                o.OnCompleted();
            });
            return d;
        });

        public static IObservable<EventPattern<TEventArgs>> FromEventPattern<TDelegate, TEventArgs>(Func<EventHandler<TEventArgs>, TDelegate> conversion, Action<TDelegate> addHandler, Action<TDelegate> removeHandler)
            => Rx.FromEventPattern<TDelegate, TEventArgs>(conversion, addHandler, removeHandler);

        public static IObservable<TR> Select<T, TR>(this IObservable<T> source, Func<T, TR> selector) => Rx.Select(source, selector);
        public static IObservable<T> Where<T>(this IObservable<T> source, Func<T, bool> predicate) => Rx.Where(source, predicate);
        public static IObservable<T> SkipWhile<T>(this IObservable<T> source, Func<T, bool> predicate) => Rx.SkipWhile(source, predicate);
        public static IObservable<T> TakeWhile<T>(this IObservable<T> source, Func<T, bool> predicate) => Rx.TakeWhile(source, predicate);
        public static IObservable<TAcc> Scan<T, TAcc>(this IObservable<T> source, TAcc seed, Func<TAcc, T, TAcc> accumulator) => Rx.Scan(source, seed, accumulator);
        public static IObservable<TR> WithLatestFrom<TL, TRight, TR>(this IObservable<TL> left, IObservable<TRight> right, Func<TL, TRight, TR> selector) => Rx.WithLatestFrom(left, right, selector);
        public static IObservable<T> Share<T>(this IObservable<T> source) => Rx.RefCount(Rx.Publish(source));
        /// <summary>
        /// Returns System.Reactive's connectable observable rather than UniRx's
        /// IConnectableObservable.
        /// </summary>
        public static System.Reactive.Subjects.IConnectableObservable<T> Replay<T>(this IObservable<T> source) => Rx.Replay(source);
        public static IObservable<T> DoOnError<T>(this IObservable<T> source, Action<Exception> onError) => Rx.Do(source, _ => { }, onError);
        public static IObservable<T> DoOnCompleted<T>(this IObservable<T> source, Action onCompleted) => Rx.Do(source, _ => { }, onCompleted);
        public static IObservable<T> DoOnSubscribe<T>(this IObservable<T> source, Action onSubscribe) => Rx.Defer(() => { onSubscribe(); return source; });

        // Time stamps on the frame loop's unscaled clock.
        public static IObservable<Timestamped<T>> Timestamp<T>(this IObservable<T> source)
            => Rx.Select(source, x => new Timestamped<T>(x, DateTimeOffset.UnixEpoch.AddSeconds(Time.realtimeSinceStartup)));

        public static IObservable<TR> Pairwise<T, TR>(this IObservable<T> source, Func<T, T, TR> selector)
            => Rx.Select(Rx.Where(Rx.Buffer(source, 2, 1), b => b.Count == 2), b => selector(b[0], b[1]));

        // onCancel runs when the subscription is disposed before the source ended.
        public static IObservable<T> DoOnCancel<T>(this IObservable<T> source, Action onCancel) => Rx.Create<T>(o =>
        {
            bool ended = false;
            var d = source.Subscribe(o.OnNext, e => { ended = true; o.OnError(e); }, () => { ended = true; o.OnCompleted(); });
            return () => { if (!ended) onCancel(); d.Dispose(); };
        });

        // Emits when both sides have a value newer than the last emission.
        public static IObservable<TR> ZipLatest<TL, TRight, TR>(this IObservable<TL> left, IObservable<TRight> right, Func<TL, TRight, TR> selector) => Rx.Create<TR>(o =>
        {
            TL l = default; TRight r = default; bool hasL = false, hasR = false;
            void Emit() { if (hasL && hasR) { hasL = hasR = false; o.OnNext(selector(l, r)); } }
            return new System.Reactive.Disposables.CompositeDisposable(
                left.Subscribe(x => { l = x; hasL = true; Emit(); }, o.OnError, o.OnCompleted),
                right.Subscribe(x => { r = x; hasR = true; Emit(); }, o.OnError, o.OnCompleted));
        });

        /// <summary>
        /// Any source that is not an OperatorObservableBase answers true here, including a Subject
        /// or an operator over one. In UniRx, Subject answers false and its operators pass on their
        /// source's answer.
        /// </summary>
        public static bool IsRequiredSubscribeOnCurrentThread<T>(this IObservable<T> source)
            => !(source is Operators.OperatorObservableBase<T> op) || op.IsRequiredSubscribeOnCurrentThread();
    }
}
