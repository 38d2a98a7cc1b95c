using System;
using UniRx;

namespace DradaTia.Android
{
    public class ProximitySensor : ANativeSensor, IObservableDistanceSensor
    {
        public ProximitySensor() : base(SENSOR_TYPE.TYPE_PROXIMITY, 1)
        {
        }

        public IDisposable Subscribe(global::UniRx.IObserver<float> observer)
        {
            return ((global::UniRx.IObservable<float[]>)this).Select(v => v[0]).Subscribe(observer);
        }
    }
}
