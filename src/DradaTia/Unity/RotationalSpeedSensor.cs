/*
 * Reports the gyroscope's unbiased rotation rate each frame by projecting the shared gyroscope
 * stream. Support follows the device's gyroscope capability, and the extra Share lets all
 * instances reuse one projection.
 */
using System;
using UniRx;
using UnityEngine;

namespace DradaTia.Unity
{
    public class RotationalSpeedSensor : IObservableRotationalSpeedSensor
    {
        public bool IsSupported
        {
            get { return Private.Gyroscope.IsSupported; }
        }
        public System.IDisposable Subscribe(IObserver<Vector3> observer)
        {
            return observable.Subscribe(observer);
        }
        static readonly IObservable<Vector3> observable =
            Private.Gyroscope.observable.Select((gyroscope) => gyroscope.rotationRateUnbiased).
            Share();
    }
}
