/*
 * Exposes the pressure sensor as a per-frame float stream made from the first element of each
 * reading.
 */
using System;
using UniRx;

namespace DradaTia.Android
{
    public class PressureSensor : ANativeSensor, IObservablePressureSensor
    {
        public PressureSensor() : base(SENSOR_TYPE.TYPE_PRESSURE, 1)
        {
        }

        public IDisposable Subscribe(global::System.IObserver<float> observer)
        {
            return ((global::System.IObservable<float[]>)this).Select(v => v[0]).Subscribe(observer);
        }
    }
}
