/*
 * Exposes the proximity sensor as a per-frame float stream made from the first element of each
 * reading.
 */
using System;
using UniRx;

namespace DradaTia.Android
{
    public class ProximitySensor : ANativeSensor, IObservableDistanceSensor
    {
        public ProximitySensor() : base(SENSOR_TYPE.TYPE_PROXIMITY, 1)
        {
        }

        public IDisposable Subscribe(global::System.IObserver<float> observer)
        {
            return ((global::System.IObservable<float[]>)this).Select(v => v[0]).Subscribe(observer);
        }
    }
}
