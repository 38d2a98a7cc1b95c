/*
 * Exposes the ambient temperature sensor as a per-frame float stream made from the first element
 * of each shared reading.
 */
using System;
using UniRx;

namespace DradaTia.Android
{
    public class AmbientTemperatureSensor : ANativeSensor, IObservableTemperatureSensor
    {
        public AmbientTemperatureSensor() : base(SENSOR_TYPE.TYPE_AMBIENT_TEMPERATURE, 1)
        {
        }

        public IDisposable Subscribe(global::System.IObserver<float> observer)
        {
            return ((global::System.IObservable<float[]>)this).Select(v => v[0]).Subscribe(observer);
        }
    }
}
