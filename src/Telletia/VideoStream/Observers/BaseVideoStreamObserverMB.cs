/*
 * MonoBehaviour side of the observer types, letting a video-frame observer live on a GameObject.
 * The non-generic base routes every collection member through the abstract subscriptions property.
 * The generic subclass builds a plain observer through CreateObserver on first use and hands it
 * every OnNext, OnError and OnCompleted. It also uses that same observer as the subscription
 * collection and disposes it when the component is destroyed.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

using Telletia.VideoStream;
using System.Collections;
using UniRx;

namespace Telletia.VideoStream.Observers
{
    public abstract class BaseVideoStreamObserverMB : MonoBehaviour, IObserverVideoStream

    {
        #region ICollection implementation

        public int Count
        {
            get { return subscriptions.Count; }
        }

        public bool IsReadOnly
        {
            get { return subscriptions.IsReadOnly; }
        }

        public void Add(IDisposable item)
        {
            subscriptions.Add(item);
        }

        public void Clear()
        {
            subscriptions.Clear();
        }

        public bool Contains(IDisposable item)
        {
            return subscriptions.Contains(item);
        }

        public void CopyTo(IDisposable[] array, int arrayIndex)
        {
            subscriptions.CopyTo(array, arrayIndex);
        }

        public bool Remove(IDisposable item)
        {
            return subscriptions.Remove(item);
        }

        System.Collections.IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public IEnumerator<IDisposable> GetEnumerator()
        {
            return subscriptions.GetEnumerator();
        }

        #endregion

        public abstract void OnCompleted();
        public abstract void OnError(Exception error);
        public abstract void OnNext(StreamedImage value);

        protected abstract ICollection<IDisposable> subscriptions { get; }

        public abstract void Dispose();
    }

    /// <summary>
    /// T must be both a class and an IObserverVideoStream, which lets one instance serve as the
    /// observer and as the subscription collection.
    /// </summary>
    public abstract class BaseVideoStreamObserverMB<T> : BaseVideoStreamObserverMB where T : class, IObserverVideoStream
    {
        private T _observer;

        private T observer
        {
            // Created lazily on the first call that touches either the observer or the collection,
            // so CreateObserver runs while the component is alive. If _observer is null again
            // after Dispose, the next access builds a new one.
            get { return _observer ?? (_observer = CreateObserver()); }
        }

        protected override ICollection<IDisposable> subscriptions
        {
            get { return observer; }
        }

        protected abstract T CreateObserver();
        
        protected void OnDestroy()
        {
            Dispose();
        }

        public override void OnCompleted()
        {
            observer.OnCompleted();
        }

        public override void OnError(Exception error)
        {
            observer.OnError(error);
        }

        public override void OnNext(StreamedImage value)
        {
            observer.OnNext(value);
        }

        /// <summary>
        /// Hands _observer by reference to Common.Memory.DisposeAndSetNull. This also runs from
        /// OnDestroy, so destroying the component releases the inner observer's subscriptions.
        /// </summary>
        public override void Dispose()
        {
            Common.Memory.DisposeAndSetNull(ref _observer);
        }
    }
}
