using System;
using UniRx;

namespace DradaTia.Android
{
    public class PressureSensor : ANativeSensor, IObservablePressureSensor
    {
        public PressureSensor() : base(SENSOR_TYPE.TYPE_PRESSURE, 1)
        {
        }

        public IDisposable Subscribe(global::UniRx.IObserver<float> observer)
        {
            return ((global::UniRx.IObservable<float[]>)this).Select(v => v[0]).Subscribe(observer);
        }
    }
}
