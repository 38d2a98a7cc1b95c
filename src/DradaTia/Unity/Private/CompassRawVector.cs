/*
 * Projects each value of Compass.observable to its rawVector as an IObservable<Vector3>; every
 * Subscribe call forwards to that one static stream.
 */
using System;
using UniRx;
using UnityEngine;

namespace DradaTia.Unity.Private
{
    public class CompassRawVector : IObservable<Vector3>
    {
        public System.IDisposable Subscribe(IObserver<Vector3> observer)
        {
            return observable.Subscribe(observer);
        }
        public static readonly IObservable<Vector3> observable = Compass.observable.Select((compass) => compass.rawVector);
    }
}
