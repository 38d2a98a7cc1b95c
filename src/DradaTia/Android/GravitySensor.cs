/*
 * Exposes the gravity sensor as a Vector3 stream, rotated to the display and then with x and y
 * negated. For example, (0, 9.8, 0) at rotation 0 becomes (0, -9.8, 0).
 */
using System;
using UnityEngine;
using UniRx;

namespace DradaTia.Android
{
    public class GravitySensor : ANativeSensor, IObservableGravitySensor
    {
        public GravitySensor() : base(SENSOR_TYPE.TYPE_GRAVITY, 3)
        {
        }

        public IDisposable Subscribe(global::System.IObserver<Vector3> observer)
        {
            return ((global::System.IObservable<float[]>)this).Select(v => new Vector3(v[0], v[1], v[2]))
                .Select(ChangeOrientation)
                .Select(v => new Vector3(-v[0], -v[1], v[2]))
                .Subscribe(observer);
        }
    }
}
