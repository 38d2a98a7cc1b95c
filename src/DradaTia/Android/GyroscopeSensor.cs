/*
 * Integrates gyroscope rates into an orientation. Consecutive readings are timestamped and paired,
 * and the newer rate times the elapsed seconds is converted to degrees and made into a quaternion.
 * That quaternion is multiplied onto a running product that starts at identity, and the first
 * reading emits nothing.
 */
using System;
using UnityEngine;
using UniRx;

namespace DradaTia.Android
{
    [Obsolete("Not working")]
    public class GyroscopeSensor : ANativeSensor, IObservableRotationSensor
    {
        public GyroscopeSensor() : base(SENSOR_TYPE.TYPE_GYROSCOPE, 3)
        {
        }

        public IDisposable Subscribe(global::System.IObserver<Quaternion> observer)
        {
            return ((global::System.IObservable<float[]>)this).Timestamp().Pairwise((vOld, v) => new Vector3(v.Value[0], v.Value[1], v.Value[2]) * (float) (v.Timestamp - vOld.Timestamp).TotalSeconds * Mathf.Rad2Deg)
                .Select(Quaternion.Euler).Scan(Quaternion.identity, (accu, delta) => accu * delta).Subscribe(observer);
        }
    }
}
