/*
 * Base observer for video frames that also acts as a collection of subscriptions. Every collection
 * member forwards to one private CompositeDisposable, so UniRx's AddTo can attach disposables to
 * the observer itself. Subclasses supply OnNext, OnError and OnCompleted, and Dispose disposes
 * every held item at once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UniRx;
using UnityEngine;

namespace Telletia.VideoStream.Observers
{
    public abstract class BaseVideoStreamObserver : IObserverVideoStream
    {
        #region Compulsions

        /// <summary>
        /// Owns the registered disposables. Once it has been disposed, UniRx disposes any item
        /// added later immediately instead of keeping it.
        /// </summary>
        readonly CompositeDisposable disposable = new CompositeDisposable();

        #endregion

        public abstract void OnCompleted();
        public abstract void OnError(Exception error);
        public abstract void OnNext(StreamedImage value);

        #region ICollection implementation

        public int Count
        {
            get { return disposable.Count; }
        }

        public bool IsReadOnly
        {
            get { return disposable.IsReadOnly; }
        }

        public void Add(IDisposable item)
        {
            disposable.Add(item);
        }

        public void Clear()
        {
            disposable.Clear();
        }

        public bool Contains(IDisposable item)
        {
            return disposable.Contains(item);
        }

        public void CopyTo(IDisposable[] array, int arrayIndex)
        {
            disposable.CopyTo(array, arrayIndex);
        }

        public bool Remove(IDisposable item)
        {
            return disposable.Remove(item);
        }

        System.Collections.IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public IEnumerator<IDisposable> GetEnumerator()
        {
            return disposable.GetEnumerator();
        }

        #endregion

        #region IDisposable methods

        /// <summary>
        /// Virtual so that subclasses can release extra resources, but an override must still call
        /// this to free the registered items.
        /// </summary>
        public virtual void Dispose()
        {
            disposable.Dispose();
        }

        #endregion
    }
}
