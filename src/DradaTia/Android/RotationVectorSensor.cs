/*
 * Reads four rotation vector values and passes them straight into a Quaternion as x, y, z and w,
 * without the display-rotation step that the vector wrappers apply.
 */
using System;
using UnityEngine;
using UniRx;

namespace DradaTia.Android
{
    [Obsolete("Not working")]
    public class RotationVectorSensor : ANativeSensor, IObservableOrientationSensor
    {
        public RotationVectorSensor() : base(SENSOR_TYPE.TYPE_ROTATION_VECTOR, 4)
        {
        }

        public IDisposable Subscribe(global::System.IObserver<Quaternion> observer)
        {
            return ((global::System.IObservable<float[]>)this).Select(v => new Quaternion(v[0], v[1], v[2], v[3])).Subscribe(observer);
        }
    }
}
