/*
 * Fuses a rotation stream from a gyro source with an absolute orientation stream by estimating the
 * drift between them and applying it to the gyro value. ZipLatest combines the latest values of
 * both sources, and DriftCorrection updates estimatedDrift and currentCorrectionSpeed, instance
 * state shared by all subscribers through Share. On each connection the speed restarts at 1 and
 * eases toward correctionSpeed, so the estimate first snaps to the compass and then follows it
 * slowly.
 */
using System;
using UnityEngine;
using UniRx;

namespace DradaTia.Telletia
{   
    public class ComplementaryFilterOrientationSensor : IObservableOrientationSensor
    {
        private global::System.IObservable<Quaternion> observable;

        private const float MaxAngleCorrection = -1.0f; // Maximum angle of correction in degrees. Use negative value to ignore it.
        private const float CorrectionSpeed = 0.001f;
        /// <summary>
        /// Lerp fraction applied each update: from a start of 1 with a target of 0.001, the first
        /// update gives about 0.995.
        /// </summary>
        private const float InitializationSpeed = 0.005f;

        private Quaternion estimatedDrift;
        private float currentCorrectionSpeed;
        private readonly bool isSupported;

        public ComplementaryFilterOrientationSensor() : this(new GravitoMagneticOrientationSensor(), BestSensors.Rotation)
        {

        }

        public ComplementaryFilterOrientationSensor(IObservableOrientationSensor compass, IObservableRotationSensor gyro, float maxAngleCorrection = MaxAngleCorrection, float correctionSpeed = CorrectionSpeed, float initializationSpeed = InitializationSpeed)
        {
            isSupported = compass.IsSupported && gyro.IsSupported;

            if(observable == null) {
                observable = gyro.ZipLatest(compass, (orientation, heading) =>
                {
                    return DriftCorrection(orientation, heading, maxAngleCorrection, correctionSpeed, ref estimatedDrift, ref currentCorrectionSpeed, initializationSpeed);
                }).DoOnSubscribe(() => currentCorrectionSpeed = 1.0f).Share();
            }
        }

        public bool IsSupported => isSupported;

        public IDisposable Subscribe(global::System.IObserver<Quaternion> observer)
        {
            return observable.Subscribe(observer);
        }

        /// <summary>
        /// The error is heading times the inverse of gyroscope, so estimatedDrift * gyroscope
        /// equals heading when the estimate is exact. If maxAngleCorrection is positive and the
        /// estimate is more than that many degrees off, the drift jumps to the error; otherwise it
        /// slerps toward the error by currentCorrectionSpeed.
        /// </summary>
        private static Quaternion DriftCorrection(Quaternion gyroscope, Quaternion heading, float maxAngleCorrection, float correctionSpeed, ref Quaternion estimatedDrift, ref float currentCorrectionSpeed, float initializationSpeed)
        {
            currentCorrectionSpeed = Mathf.Lerp(currentCorrectionSpeed, correctionSpeed, initializationSpeed);

            Quaternion orientationError = heading * Quaternion.Inverse(gyroscope);

            estimatedDrift = maxAngleCorrection > 0 && Quaternion.Angle(estimatedDrift, orientationError) > maxAngleCorrection ? orientationError : Quaternion.Slerp(estimatedDrift, orientationError, currentCorrectionSpeed);

            return estimatedDrift * gyroscope;
        }
    }
}
