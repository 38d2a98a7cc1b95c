/*
 * Reads camera facts from Android through Java interop for the calibration code. Most getters open
 * the legacy Camera by index, copy its Parameters, release the camera at once and read one value.
 * They return -1, or a zero vector, when anything throws. GetFocal21 instead asks the camera2
 * CameraManager, reached through the cached Unity activity, for the focal lengths of the camera at
 * a given position in its id list.
 */
using System;
using UnityEngine;

namespace Telletia.VideoStream
{
    public static class AndroidPlugin
    {
        /// <summary>
        /// Fetched on first use and then reused for the life of the app.
        /// </summary>
        private static AndroidJavaObject _unityActivityJO;

        public static AndroidJavaObject unityActivityJO
        {
            get
            {
                if (_unityActivityJO == null)
                {
                    // Attaches the calling thread to the Java VM before the first JNI lookup.
                    AndroidJNI.AttachCurrentThread();
                    using (AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                    {
                        _unityActivityJO = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
                    }
                }
                return _unityActivityJO;
            }
        }

        /// <summary>
        /// Returns a AndroidJavaObject corresponding to the given camera.
        /// </summary>
        /// <returns>The camera.</returns>
        /// <param name="cameraId">Camera identifier.</param>
        private static AndroidJavaObject GetCamera(int cameraId)
        {
            // JNI returns 0 on a successful attach. Any other value ends here with null, which
            // makes the callers' first Call on the camera throw and land in their catch.
            int attached = AndroidJNI.AttachCurrentThread();

            if (attached != 0)
            {
                Debug.LogError("Attach to current thread problem");
                return null;
            }

            using (AndroidJavaClass cameraJC = new AndroidJavaClass("android.hardware.Camera"))
            {
                // Opens the camera for exclusive use, so every caller must release it or later
                // opens of the same id will fail.
                return cameraJC.CallStatic<AndroidJavaObject>("open", cameraId);
            }
        }

        /// <summary>
        /// Gets camera parameters for the given camera.
        /// </summary>
        /// <returns>The camera parameters.</returns>
        /// <param name="cameraId">Camera identifier.</param>
        private static AndroidJavaObject GetCameraParameters(int cameraId)
        {
            using (AndroidJavaObject cameraJO = GetCamera(cameraId))
            {
                AndroidJavaObject parametersJO = cameraJO.Call<AndroidJavaObject>("getParameters");
                // Release comes before the return because the Parameters object stays readable
                // after the camera is freed, and an open camera would block later opens.
                cameraJO.Call("release");
                return parametersJO;
            }
        }

        /// <summary>
        /// Tests if the given camera is available.
        /// </summary>
        /// <returns>True if the given camera is available, false otherwise.</returns>
        /// <param name="cameraId">Camera identifier.</param>
        public static bool IsAvailable(int cameraId)
        {
            try
            {
                // Availability means the camera could be opened right now. Any exception,
                // including one from a camera held elsewhere, yields false.
                using (AndroidJavaObject cameraJO = GetCamera(cameraId))
                {
                    cameraJO.Call("release");
                    return true;
                }
            }   
            catch(Exception e)
            {
                Debug.LogException(e);
                return false;
            }
        }

        /// <summary>
        /// Gets the camera focal length, https://developer.android.com/reference/android/hardware/Camera.Parameters#getFocalLength()
        /// </summary>
        /// <returns>The selected camera's focal length in millimeter.</returns>
        /// <param name="cameraId">Selected camera identifier.</param>
        public static float GetFocal21(int cameraId)
        {
            try
            {
                // Reads the service-name constant from Context instead of hard-coding its value.
                AndroidJavaClass contextJC = new AndroidJavaClass("android.content.Context");
                string CAMERA_SERVICE = contextJC.GetStatic<string>("CAMERA_SERVICE");
                contextJC.Dispose();

                using (AndroidJavaObject manager = unityActivityJO.Call<AndroidJavaObject>("getSystemService", CAMERA_SERVICE))
                {
                    string[] joCameraIdArray = manager.Call<string[]>("getCameraIdList");

                    Debug.Log("Nb android camera: " + joCameraIdArray.Length);

                    // cameraId is a position in the camera2 id list, not the string id itself. An
                    // index past the end throws, and the method returns -1.
                    string joCameraId = joCameraIdArray[cameraId];

                    using (AndroidJavaClass joCameraCharacteristics = new AndroidJavaClass("android.hardware.camera2.CameraCharacteristics"))
                    {
                        using (AndroidJavaObject lensInfoAvailableFocalLengths = joCameraCharacteristics.GetStatic<AndroidJavaObject>("LENS_INFO_AVAILABLE_FOCAL_LENGTHS"))
                        {
                            using (AndroidJavaObject camChars = manager.Call<AndroidJavaObject>("getCameraCharacteristics", joCameraId))
                            {
                                // CameraCharacteristics.get takes the key object and returns the
                                // focal lengths in millimetres.
                                float[] arrayFocalLenghts = camChars.Call<float[]>("get", lensInfoAvailableFocalLengths);

                                if (arrayFocalLenghts.Length == 0)
                                {
                                    Debug.LogError("No focal info for " + joCameraId + " is found");
                                }
                                else
                                {
                                    // Only the first listed focal length is used. An empty list
                                    // logs an error and falls through to -1.
                                    return arrayFocalLenghts[0];
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                return -1;
            }
            return -1;
        }

        public static float GetFocal(int cameraId)
        {
            try
            {
                using (AndroidJavaObject cameraParameters = GetCameraParameters(cameraId))
                {
                    // Focal length in millimetres from the legacy Parameters. Because -1 signals
                    // failure, callers must check the value before using it.
                    return cameraParameters.Call<float>("getFocalLength");
                }
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                return -1;
            }
        }

        public static float GetVerticalViewAngle(int cameraId)
        {
            try
            {
                using (AndroidJavaObject cameraParameters = GetCameraParameters(cameraId))
                {
                    // View angle in degrees. Calibration divides it by a display ratio, so a -1
                    // failure value passes through as a negative angle.
                    return cameraParameters.Call<float>("getVerticalViewAngle");
                }
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                return -1;
            }
        }


        public static float GetHorizontalViewAngle(int cameraId)
        {
            try
            {
                using (AndroidJavaObject cameraParameters = GetCameraParameters(cameraId))
                {
                    return cameraParameters.Call<float>("getHorizontalViewAngle");
                }
            }
            catch(Exception e)
            {
                Debug.LogException(e);
                return -1;
            }
        }

        public static Vector2 GetCameraNativeResolution(int cameraId)
        {
            try
            {
                using (AndroidJavaObject cameraParameters = GetCameraParameters(cameraId))
                {
                    using(AndroidJavaObject supportedVideoSizes = cameraParameters.Call<AndroidJavaObject>("getSupportedVideoSizes"))
                    {
                        // The Java list is turned into an array of Size objects through toArray
                        // and the JNI array helper.
                        AndroidJavaObject[] resolutions = AndroidJNIHelper.ConvertFromJNIArray <AndroidJavaObject[]>(supportedVideoSizes.Call<AndroidJavaObject>("toArray").GetRawObject());
                        // Takes whatever size the device lists first, with no sorting by area. An
                        // empty or null list throws, and the method returns (0,0).
                        AndroidJavaObject resolution = resolutions[0];

                        // width and height are public fields on Camera.Size, which is why Get is
                        // used rather than Call.
                        int width = resolution.Get<int>("width");
                        int height = resolution.Get<int>("height");

                        return new Vector2(width, height);
                    }
                }
            }
            catch(Exception e)
            {
                Debug.LogException(e);
                return new Vector2();
            }
        }
    }
}
