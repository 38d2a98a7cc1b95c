using System;
using UnityEngine;

namespace DradaTia
{
    /// <summary>
    /// Keeps interfaces, but always throw NotImplemented exceptions.
    /// </summary>
    public class UnsuportedSensor<T> : IObservableSensor<T>, IObservableSensor, System.IObservable<T>
    {
        public bool IsSupported
        {
            get { return false; }
        }
        public IDisposable Subscribe(System.IObserver<T> observer)
        {
            throw new NotImplementedException();
        }
    }
}
