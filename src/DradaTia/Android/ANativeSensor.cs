/*
 * Bridges one Android hardware sensor into a UniRx stream of float arrays by acting as a Java
 * SensorEventListener proxy. A static constructor fetches the sensor service, the default display
 * and the configuration orientation once for every sensor, and each instance looks up the default
 * sensor of its type. Native events go from onSensorChanged into a subject. The listener is
 * registered only while the shared stream has subscribers, and app pause and resume switch that
 * registration off and on. Subscribers get the latest reading once per frame, and subclasses turn
 * the array into typed values, using ChangeOrientation to align vectors with the display rotation.
 */
using UnityEngine;
using System;

using UniRx;

namespace DradaTia.Android
{
    public abstract class ANativeSensor : AAndroidJavaProxy, IObservableSensor<float[]>
    {
       private static readonly AndroidJavaObject sensorManager;
       private static readonly AndroidJavaObject display;

        /// <summary>
        /// Runs once, before the type is first used, starting from the activity returned by
        /// AndroidActivity.Get. The context, window, resources and configuration wrappers are
        /// disposed after use, while sensorManager and display are kept for the life of the type
        /// and used by every instance.
        /// </summary>
        static ANativeSensor() {
           AndroidJavaObject activity = AndroidActivity.Get();
           using (AndroidJavaObject context = activity.Call<AndroidJavaObject>("getApplicationContext"))
           {
               sensorManager = context.Call<AndroidJavaObject>("getSystemService", "sensor");
               using (AndroidJavaObject window = context.Call<AndroidJavaObject>("getSystemService", "window"))
               {
                   display = window.Call<AndroidJavaObject>("getDefaultDisplay");
               }
           }

           using (AndroidJavaObject resources =  activity.Call<AndroidJavaObject>("getResources")) {
               using (AndroidJavaObject configuration = resources.Call<AndroidJavaObject>("getConfiguration")) {
                   orientation = (ORIENTATION)configuration.Get<int>("orientation");
               }
           }
        }

        public enum SENSOR_STATUS
        {
            SENSOR_STATUS_ACCURACY_HIGH = 3,
            SENSOR_STATUS_ACCURACY_LOW = 1,
            SENSOR_STATUS_ACCURACY_MEDIUM = 2,
            SENSOR_STATUS_NO_CONTACT = -1,
            SENSOR_STATUS_UNRELIABLE = 0
        }

        public enum ORIENTATION
        {
            ORIENTATION_UNDEFINED = 0,
            ORIENTATION_PORTRAIT = 1,
            ORIENTATION_LANDSCAPE = 2,

            [Obsolete]
            ORIENTATION_SQUARE = 3
        }

        public enum ROTATION {
            ROTATION_0 = 0,
            ROTATION_90 = 1,
            ROTATION_180 = 2,
            ROTATION_270 = 3,
        }

        /// <summary>
        /// These numbers are cast to int and passed to getDefaultSensor, then compared with each
        /// event's sensor type in onSensorChanged, so they must match the platform's sensor type
        /// ids.
        /// </summary>
        public enum SENSOR_TYPE
        {
            TYPE_ACCELEROMETER = 1, // m/s2 | N/kg
            [Obsolete("Use TYPE_AMBIENT_TEMPERATURE")]
            TYPE_TEMPERATURE = 7, // °C
            TYPE_AMBIENT_TEMPERATURE = 13, // °C
            TYPE_GAME_ROTATION_VECTOR = 15,
            TYPE_GEOMAGNETIC_ROTATION_VECTOR = 20,
            TYPE_GRAVITY = 9, // m/s2
            TYPE_GYROSCOPE = 4, // rad/s
            TYPE_GYROSCOPE_UNCALIBRATED = 16, // rad/s
            TYPE_HEART_BEAT = 31,
            TYPE_HEART_RATE = 21, // BPM
            TYPE_LIGHT = 5, // lx
            TYPE_LINEAR_ACCELERATION = 10, // m/s2
            TYPE_MAGNETIC_FIELD = 2, // uT
            TYPE_MAGNETIC_FIELD_UNCALIBRATED = 14, // uT
            TYPE_MOTION_DETECT = 30,
            [Obsolete]
            TYPE_ORIENTATION = 3, // °
            TYPE_POSE_6DOF = 28,
            TYPE_PRESSURE = 6, // hPa | mbar
            TYPE_PROXIMITY = 8, // cm
            TYPE_RELATIVE_HUMIDITY = 12, // %
            TYPE_ROTATION_VECTOR = 11,
            TYPE_SIGNIFICANT_MOTION = 17,
            TYPE_STATIONARY_DETECT = 29,
            TYPE_STEP_COUNTER = 19,
            TYPE_STEP_DETECTOR = 18
        }

        /// <summary>
        /// Passed as an int to registerListener; only SENSOR_DELAY_GAME is used here.
        /// </summary>
        public enum SENSOR_DELAY
        {
            SENSOR_DELAY_FASTEST = 0,
            SENSOR_DELAY_GAME = 1,
            SENSOR_DELAY_NORMAL = 3,
            SENSOR_DELAY_UI = 2
        }

        /// <summary>
        /// Read once in the static constructor and never refreshed, unlike rotation, which queries
        /// the display on each access.
        /// </summary>
        public static readonly ORIENTATION orientation;

        /// <summary>
        /// Maps Unity's screen orientation to a rotation about z in 90-degree steps; any
        /// orientation not listed, such as auto-rotation, falls through to identity.
        /// </summary>
        [Obsolete("Different orientation for phone and tablet")]
        public static Quaternion GetOrient()
        {
            switch (Screen.orientation)
            {
                case ScreenOrientation.Portrait:
                    return Quaternion.identity;
                case ScreenOrientation.LandscapeLeft:
                    return Quaternion.Euler(0, 0, 90);
                case ScreenOrientation.PortraitUpsideDown:
                    return Quaternion.Euler(0, 0, 180);
                case ScreenOrientation.LandscapeRight:
                    return Quaternion.Euler(0, 0, 270);
            }

            return Quaternion.identity;
        }

        /// <summary>
        /// Rotates the x and y axes of a device-frame vector by the current display rotation and
        /// leaves z unchanged. For ROTATION_90, (1, 0, 5) becomes (0, 1, 5); ROTATION_0 and any
        /// unlisted value return the input.
        /// </summary>
        public static Vector3 ChangeOrientation(Vector3 v)
        {
            switch (rotation)
            {
                default:
                    return v;
                case ROTATION.ROTATION_90:
                    return new Vector3(-v.y, v.x, v.z);
                case ROTATION.ROTATION_180:
                    return new Vector3(-v.x, -v.y, v.z);
                case ROTATION.ROTATION_270:
                    return new Vector3(v.y, -v.x, v.z);
            }
        }

        /// <summary>
        /// Queried through JNI on every access, so each call of ChangeOrientation reads the live
        /// display rotation.
        /// </summary>
        public static ROTATION rotation => (ROTATION)display.Call<int>("getRotation");

        /// <summary>
        /// floatCount sets how many event values are copied per reading, so it must not exceed the
        /// length of the event's values array.
        /// </summary>
        protected ANativeSensor(SENSOR_TYPE sensorType, int floatCount) : base("android.hardware.SensorEventListener")
        {
            this.sensorType = sensorType;

            values = new float[floatCount];
            
            Subject<float[]> observer = new Subject<float[]>();
            this.observer = observer;
            // The subject is wrapped so that connecting runs OnSubscribe and disconnecting runs
            // OnCancel. Share gives all subscribers one connection, so the listener is registered
            // for the first subscriber and unregistered when the last one leaves.
            this.observableNative = Observable.DoOnCancel(Observable.DoOnSubscribe(observer, OnSubscribe), OnCancel).Share();
            // Samples the latest native reading once per Unity update. Nothing is emitted before
            // the first reading, and a frame with no new reading repeats the last one.
            observable = Observable.EveryUpdate().WithLatestFrom(observableNative, (_, v) => v);

            // A failing lookup is only logged; sensor stays null, so hasSensor is false.
            try
            {
                sensor = sensorManager.Call<AndroidJavaObject>("getDefaultSensor", (int) sensorType);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }

            hasSensor = sensor != null;

            if (!hasSensor)
            {
                Debug.LogWarning("No sensor " + sensorType);
            }
        }

        /// <summary>
        /// Calls to this method are dropped at build time unless the UNITY_ASSERTIONS symbol is
        /// defined.
        /// </summary>
        [System.Diagnostics.Conditional("UNITY_ASSERTIONS")]
        public static void AssertEnumAreEqual(Type type, AndroidJavaClass javaClass, string prefix = "")
        {
            string[] names = Enum.GetNames(type);
            Array values = Enum.GetValues(type);

            for (int i = 0; i < names.Length; i++)
            {
                string name = prefix + names[i];
                object value = values.GetValue(i);
            }
        }
        
        /// <summary>
        /// Registers the listener, then follows app pauses: it unregisters on pause and registers
        /// again on resume.
        /// </summary>
        private void OnSubscribe()
        {
            onResume();

            disposable = Observable.EveryApplicationPause()
                .Subscribe(pause =>
                {
                    if (pause)
                    {
                        onPause();
                    }
                    else
                    {
                        onResume();
                    }
                });
        }
        /// <summary>
        /// Disposes the pause subscription before unregistering, so a later resume event cannot
        /// register the listener again after cancellation.
        /// </summary>
        private void OnCancel()
        {
            disposable.Dispose();

            onPause();
        }

        /// <summary>
        /// A false result from registerListener is only logged; nothing retries.
        /// </summary>
        protected void onResume() {
            bool isRegister = sensorManager.Call<bool>("registerListener", this, sensor, (int)SENSOR_DELAY.SENSOR_DELAY_GAME);
            if (!isRegister) {
                Debug.LogError("Error registerListener");
            }
        }

        protected void onPause() {
            sensorManager.Call("unregisterListener", this, sensor);
        }
        
        /// <summary>
        /// Java callback name; the int code is cast to SENSOR_STATUS, and a code with no matching
        /// member keeps its raw number.
        /// </summary>
        public void onAccuracyChanged(AndroidJavaObject sensor, int accuracy)
        {
            OnAccuracyChanged(sensor, (SENSOR_STATUS)accuracy);
        }

        protected virtual void OnAccuracyChanged(AndroidJavaObject sensor, SENSOR_STATUS accuracy)
        {
        }

        /// <summary>
        /// observer is the subject fed by onSensorChanged, observableNative is its shared form that
        /// registers on subscribe, and observable is that stream sampled per frame, which Subscribe
        /// exposes.
        /// </summary>
        private readonly global::System.IObserver<float[]> observer;
        private readonly global::System.IObservable<float[]> observableNative;
        private readonly global::System.IObservable<float[]> observable;
        private readonly AndroidJavaObject sensor;
        private IDisposable disposable;
        private readonly bool hasSensor;
        private readonly SENSOR_TYPE sensorType;
        /// <summary>
        /// A single buffer is reused for every reading, and the same array instance is pushed each
        /// time, so a subscriber that keeps it sees later readings overwrite it.
        /// </summary>
        private readonly float[] values;

        /// <summary>
        /// Events from a sensor of another type are ignored; Array.Copy throws if the event carries
        /// fewer values than the buffer holds.
        /// </summary>
        public virtual void onSensorChanged(AndroidJavaObject ev)
        {
            int type;

            using (AndroidJavaObject sensor = ev.Get<AndroidJavaObject>("sensor"))
            {
                type = sensor.Call<int>("getType");
            }
            
            if ((SENSOR_TYPE) type == sensorType) {
                float[] evvalues = ev.Get<float[]>("values");
                Array.Copy(evvalues, values, values.Length);
                
                observer.OnNext(values);
            }
        }

        public IDisposable Subscribe(global::System.IObserver<float[]> observer)
        {
            return observable.Subscribe(observer);
        }

        public bool IsSupported => Application.platform == RuntimePlatform.Android && hasSensor && false;
    }
}
