/*
 * Turns Unity's gyroscope into a shared per-frame observable. The first subscription enables
 * sensor compensation and the gyroscope at a 0.02 s interval, and the last cancellation disables
 * it. GyroscopeBiasedRotationalSpeed projects that stream to rotationRate.
 */
using System;
using UniRx;
using UnityEngine;

namespace DradaTia.Unity.Private
{
    public static class Gyroscope
    {
        public static float UpdateInterval
        {
            get { return gyroscope.updateInterval; }
            set { gyroscope.updateInterval = value; }
        }
        public static bool IsSupported
        {
            get { return SystemInfo.supportsGyroscope; }
        }
        static UnityEngine.Gyroscope gyroscope
        {
            get { return _gyroscope ?? (_gyroscope = Input.gyro); }
        }
        static void OnSubscribe()
        {
            Input.compensateSensors = true;
            // Overwrites any UpdateInterval set before subscribing; to get another rate, set
            // UpdateInterval after the first subscription.
            gyroscope.updateInterval = 0.02f;
            gyroscope.enabled = true;
        }
        static void OnCancel()
        {
            gyroscope.enabled = false;
        }
        static UnityEngine.Gyroscope _gyroscope;
        public static readonly IObservable<UnityEngine.Gyroscope> observable =
            Observable.EveryUpdate().Select((frameCount) => gyroscope).
            DoOnSubscribe(OnSubscribe).DoOnCancel(OnCancel).
            Share();
    }
    public class GyroscopeBiasedRotationalSpeed : IObservable<Vector3>
    {
        public System.IDisposable Subscribe(IObserver<Vector3> observer)
        {
            return observable.Subscribe(observer);
        }
        /// <summary>
        /// Uses rotationRate, not rotationRateUnbiased, so subscribing also enables the shared
        /// gyroscope.
        /// </summary>
        public static readonly IObservable<Vector3> observable = Gyroscope.observable.Select((gyroscope) => gyroscope.rotationRate);
    }
}
