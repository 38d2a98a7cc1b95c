/*
 * Exposes the light sensor as a per-frame float stream made from the first element of each
 * reading.
 */
using System;
using UniRx;

namespace DradaTia.Android
{
    public class LightSensor : ANativeSensor, IObservableLightSensor
    {
        public LightSensor() : base(SENSOR_TYPE.TYPE_LIGHT, 1)
        {
        }

        public IDisposable Subscribe(global::System.IObserver<float> observer)
        {
            return ((global::System.IObservable<float[]>)this).Select(v => v[0]).Subscribe(observer);
        }
    }
}
