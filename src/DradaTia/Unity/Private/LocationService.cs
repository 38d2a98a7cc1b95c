/*
 * Wraps Unity's location service as a shared per-frame observable. Because the hooks sit before
 * Share, the first subscription starts the service and arms a start timeout, and the last
 * cancellation stops the service and disposes that timer. Each frame emits the service object, but
 * only while its status is Running and the user has enabled location.
 */
using System;
using UniRx;
using UnityEngine;

namespace DradaTia.Unity.Private
{
    public static class LocationService
    {
        /// <summary>
        /// These settings are read only when the service starts, so later changes apply from the
        /// next first subscription.
        /// </summary>
        public static float DesiredAccuracyInMeters = 0.5f;
        public static float UpdateDistanceInMeters = 0.5f;
        public static float StartingTimeoutDelayInSeconds = 10;

        public static bool IsSupported
        {
            // Reports false in the editor even when the system supports location.
            get { return SystemInfo.supportsLocationService && !Application.isEditor; }
        }
        static UnityEngine.LocationService locationService
        {
            get { return _locationService ?? (_locationService = Input.location); }
        }
        /// <summary>
        /// Disposed before a new timer is armed, so at most one start timeout is pending.
        /// </summary>
        static IDisposable StartTimeoutDisposable;
        static void OnSubscribe()
        {
            if (StartTimeoutDisposable != null)
            {
                StartTimeoutDisposable.Dispose();
            }
            locationService.Start(DesiredAccuracyInMeters, UpdateDistanceInMeters);
            // When the timer completes, it throws if the service is still not Running. That
            // exception comes from the timer's own subscription, not from the location stream.
            StartTimeoutDisposable = Observable.Timer(TimeSpan.FromSeconds(StartingTimeoutDelayInSeconds))
                .DoOnCompleted(() =>
                {
                    if (locationService.status != UnityEngine.LocationServiceStatus.Running)
                    {
                        throw new Exception("Location sensor timeout");
                    }
                })
                .Timestamp()
                .Subscribe();
        }
        static void OnCancel()
        {
            if (StartTimeoutDisposable != null)
            {
                StartTimeoutDisposable.Dispose();
            }
            locationService.Stop();
        }
        static UnityEngine.LocationService _locationService = Input.location;
        /// <summary>
        /// Subscribers see nothing until the status is Running, so frames spent initializing or
        /// failed states are filtered out.
        /// </summary>
        public static readonly IObservable<UnityEngine.LocationService> observable =
            Observable.EveryUpdate().Select((frameCount) => locationService).
            DoOnSubscribe(OnSubscribe).DoOnCancel(OnCancel).
            Where((locationService_) => locationService_.status == UnityEngine.LocationServiceStatus.Running && locationService_.isEnabledByUser).
            Share();
    }
}
