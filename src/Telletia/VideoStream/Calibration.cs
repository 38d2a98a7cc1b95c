/*
 * Turns the camera's reported vertical view angle into pinhole intrinsics for the tracking image.
 * The angle is divided by the vertical background ratio and converted to a focal length over the
 * tracking height. The result is packed with a centred principal point and zero distortion.
 */
using UnityEngine;

namespace Telletia.VideoStream
{
    public static class Calibration
    {

        /// <summary>
        /// Obratin the vertical field of view of the smartphone.
        /// </summary>
        /// <param name="p_TrackingResolution">Resolution of the tracking image.</param>
        /// <param name="p_BackgroundRatios">Ratios between the lastest setup screen size and the background displayed.</param>
        /// <param name="p_i_CameraID">Camera ID.</param>
        /// <returns>The vertical field of view in degrees.</returns>
        public static float GetVerticalFov(Vector2 p_TrackingResolution, Vector2 p_BackgroundRatios, int p_i_CameraID)
        {
            // Dividing by the ratio narrows the angle when the background is stretched: 60 degrees
            // with a ratio of 1.2 gives 50.
            return AndroidPlugin.GetVerticalViewAngle(p_i_CameraID) / p_BackgroundRatios.y;
        }

        /// <summary>
        /// Obtain the focal length of the smartphone.
        /// </summary>
        /// <param name="p_TrackingResolution">Resolution of the tracking image.</param>
        /// <param name="p_BackgroundRatios">Ratios between the lastest setup screen size and the background displayed.</param>
        /// <param name="p_i_CameraID">Camera ID.</param>
        /// <returns>The focal length in pixels.</returns>
        public static float GetFocalLength(Vector2 p_TrackingResolution, Vector2 p_BackgroundRatios, int p_i_CameraID)
        {
            // Corrected vertical fov
            float verticalfov = AndroidPlugin.GetVerticalViewAngle(p_i_CameraID) / p_BackgroundRatios.y;
            // The focal length is computed against the tracking image height, so it matches the
            // resolution passed in rather than the screen.
            return CameraUtils.Fov2Focal(verticalfov, p_TrackingResolution.y);
        }

        /// <summary>
        /// Perform auto-calibration if available in native.
        /// </summary>
        /// <param name="p_TrackingResolution">Resolution of the tracking image.</param>
        /// <param name="p_BackgroundRatios">Ratios between the lastest setup screen size and the background displayed.</param>
        /// <param name="p_i_CameraID">Camera ID.</param>
        /// <returns>Intrinsic containing native focal length, principal point and no distortion parameters.</returns>
        public static Intrinsic AutoCalibrate(Vector2 p_TrackingResolution, Vector2 p_BackgroundRatios, int p_i_CameraID)
        {
            Debug.Log("Device: " + SystemInfo.deviceModel);
            Debug.Log("Tracking resolution: " + p_TrackingResolution);
            // Taking absolute values keeps a negative ratio, such as (-1, -1.2), from flipping the
            // sign of the angle and focal length; that input becomes (1, 1.2).
            p_BackgroundRatios = new Vector2(Mathf.Abs(p_BackgroundRatios.x), Mathf.Abs(p_BackgroundRatios.y));
            Debug.Log("Background ratios: " + p_BackgroundRatios);

            float focal = GetFocalLength(p_TrackingResolution, p_BackgroundRatios, p_i_CameraID);

            Intrinsic intr = new Intrinsic();
            // Using the same value on both axes assumes square pixels.
            intr.focalLength = new Vector2(focal, focal);
            // The centre of the tracking image, for example (640, 360) for 1280x720.
            intr.principalPoint = new Vector2(p_TrackingResolution.x / 2, p_TrackingResolution.y / 2);
            intr.distortion = Vector4.zero;
			Debug.Log("Focal length computed: " + intr.focalLength);

			return intr;
        }
	}
}
