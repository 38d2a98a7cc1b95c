/*
 * Exposes the relative humidity sensor as a per-frame float stream made from the first element of
 * each reading.
 */
using System;
using UniRx;

namespace DradaTia.Android
{
    public class RelativeHumiditySensor : ANativeSensor, IObservableHumiditySensor
    {
        public RelativeHumiditySensor() : base(SENSOR_TYPE.TYPE_RELATIVE_HUMIDITY, 1)
        {
        }

        public IDisposable Subscribe(global::System.IObserver<float> observer)
        {
            return ((global::System.IObservable<float[]>)this).Select(v => v[0]).Subscribe(observer);
        }
    }
}
