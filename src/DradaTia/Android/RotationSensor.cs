/*
 * Turns paired accelerometer and magnetic-field readings into a stream of Quaternion rotations
 * through Android's SensorManager. Subscribe chains three static SensorManager calls through
 * per-subscription buffers: it builds a rotation matrix, remaps it for the current screen
 * rotation, then converts it to orientation angles. The Java SensorManager class and the default
 * display are fetched once in the constructor and reused for every reading.
 */
using System;
using UniRx;
using UnityEngine;

namespace DradaTia.Android
{
    [System.Obsolete("Not working")]
    public class RotationSensor: IObservableOrientationSensor
    {
        /// <summary>
        /// Values match Android's SensorManager axis constants, where the 0x80 bit marks the
        /// negative direction, so AXIS_MINUS_Y is 0x82.
        /// </summary>
        public enum AXES : int
        {
            AXIS_X = 1,
            AXIS_Y = 2,
            AXIS_Z = 3,
            AXIS_MINUS_X = AXIS_X | 0x80,
            AXIS_MINUS_Y = AXIS_Y | 0x80,
            AXIS_MINUS_Z = AXIS_Z | 0x80
        }

        readonly AccelerometerSensor accelero;
        readonly MagneticFieldSensor compass;
        readonly AndroidJavaClass cSensorManager;
        readonly AndroidJavaObject display;

        public RotationSensor(): this(new AccelerometerSensor(), new MagneticFieldSensor()) { }

        public RotationSensor(AccelerometerSensor accelero, MagneticFieldSensor compass)
        {
            this.accelero = accelero;
            this.compass = compass;
            cSensorManager = new AndroidJavaClass("android.hardware.SensorManager");
            using (AndroidJavaObject context = AndroidActivity.Get().Call<AndroidJavaObject>("getApplicationContext"))
            using (AndroidJavaObject window = context.Call<AndroidJavaObject>("getSystemService", "window"))
                display = window.Call<AndroidJavaObject>("getDefaultDisplay");
        }

        public bool IsSupported => accelero.IsSupported && compass.IsSupported;

        public System.IDisposable Subscribe(IObserver<Quaternion> observer)
        {
            float[] R1 = new float[9], R2 = new float[9], I = null, V = new float[3];
            return accelero
                .ZipLatest<float[], float[], bool>(compass, (gravity, geomagnetic) => cSensorManager.CallStatic<bool>("getRotationMatrix", R1, I, gravity, geomagnetic))
                .Where(b => b)
                .Where(b => RemapCoordinateSystem((ANativeSensor.ROTATION)display.Call<int>("getRotation"), R1, R2))
                .Where(b => cSensorManager.CallStatic<bool>("getOrientation", R2, V))
                .Select(b => Quaternion.Euler(new Vector3(V[0], V[1], V[2]) * Mathf.Rad2Deg))
                .Subscribe(observer);
        }

        bool RemapCoordinateSystem(ANativeSensor.ROTATION rotation, float[] inR, float[] outR)
        {
            AXES X, Y;
            // Picks which device axes become the new X and Y so the matrix follows the turned
            // screen; any other rotation value maps to X and Z.
            switch (rotation)
            {
                case ANativeSensor.ROTATION.ROTATION_0:
                    X = AXES.AXIS_X;
                    Y = AXES.AXIS_Y;
                    break;
                case ANativeSensor.ROTATION.ROTATION_90:
                    X = AXES.AXIS_Y;
                    Y = AXES.AXIS_MINUS_X;
                    break;
                case ANativeSensor.ROTATION.ROTATION_180:
                    X = AXES.AXIS_MINUS_X;
                    Y = AXES.AXIS_MINUS_Y;
                    break;
                case ANativeSensor.ROTATION.ROTATION_270:
                    X = AXES.AXIS_MINUS_Y;
                    Y = AXES.AXIS_X;
                    break;
                default:
                    X = AXES.AXIS_X;
                    Y = AXES.AXIS_Z;
                    break;
            }
            return cSensorManager.CallStatic<bool>("remapCoordinateSystem", inR, (int) X, (int) Y, outR);
        }
    }
}
