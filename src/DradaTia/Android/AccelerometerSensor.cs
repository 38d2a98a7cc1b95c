/*
 * Exposes the accelerometer's three readings as a Vector3 stream. Each reading is rotated to the
 * current display rotation, then x and y are negated and z is kept, so (1, 2, 9.8) at rotation 0
 * becomes (-1, -2, 9.8).
 */
using System;
using UnityEngine;
using UniRx;

namespace DradaTia.Android
{
    public class AccelerometerSensor : ANativeSensor, IObservableGravitySensor
    {
        public const float STANDARD_GRAVITY = 9.80665f;

        public AccelerometerSensor() : base(SENSOR_TYPE.TYPE_ACCELEROMETER, 3)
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
