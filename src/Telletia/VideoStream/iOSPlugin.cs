/*
 * Looks up per-model camera values by matching UnityEngine.SystemInfo.deviceModel against
 * hard-coded identifier strings. Consecutive case labels share one return value. The view-angle
 * lookups choose between two values by camera id. An unmatched model falls through to a default
 * that logs an error and still returns a number, so an unknown device never causes an exception.
 * Several cases log a warning on every call.
 */
using UnityEngine;

namespace Telletia.VideoStream
{
    public static class iOSPlugin
    {
        #region Fucal Length

        /// <summary>
        /// Logs a warning on every call and then maps the model string to a value. For example,
        /// "iPhone8,4" returns 2.2f and "iPad6,11" returns 1.8f.
        /// </summary>
        public static float GetFocal(int p_i_CameraID)
        {
            Debug.LogWarning("To be verified for all devices");
            string iOSDevice = UnityEngine.SystemInfo.deviceModel;
            switch (iOSDevice)
            {
                /* Thanks to http://theiphonewiki.com/wiki/Models for all of the following Mac identifiers */
                /* iPhone -------------------------------------------------------------------------------- */
                case "iPhone1,1": case "iPhone1,2": case "iPhone2,1": /* iPhone 1g, 3G, 3GS */
                    return 2.8f;
                case "iPhone3,1": case "iPhone3,2": case "iPhone3,3": /* iPhone 4 */
                    return 2.8f;
                case "iPhone4,1": /* iPhone 4S */
                    return 2.8f;
                // Only "iPhone5,1" and "iPhone5,2" are listed here, so "iPhone5,3" and
                // "iPhone5,4", which GetViewAngle does match, reach the default below and return
                // 2.4f with an error logged.
                case "iPhone5,1": case "iPhone5,2": /* iPhone 5 */
                    return 2.4f;
                case "iPhone6,1": case "iPhone6,2": case "iPhone7,1": case "iPhone7,2": /*iPhone 5S,5S+ */
                case "iPhone8,1": case "iPhone8,2": case "iPhone8,4":                    /*iPhone SE, 6S+, 7 */
                    return 2.2f;
                case "iPhone9,1": case "iPhone9,2": case "iPhone9,3": case "iPhone9,4":  /*iPhone 7, 7S*/
                    return 1.8f;
                /* iPad ---------------------------------------------------------------------------------- */
                case "iPad1,1": case "iPad1,2":  /* iPad 1 (Wi-Fi and 3G) */
                case "iPad2,1": case "iPad2,2": case "iPad2,3": case "iPad2,4": case "iPad2,5":
                case "iPad2,6": case "iPad2,7": /* iPad 2 */
                case "iPad3,1": case "iPad3,2": case "iPad3,3": case "iPad3,4": case "iPad3,5":
                case "iPad3,6": /* iPad 3 */
                case "iPad4,1": case "iPad4,2": case "iPad4,3": /* iPad with Retina display - */
                case "iPad5,3": case "iPad5,4":  /* iPad Air 2 */
                    return 2.4f;
                case "iPad6,11": case "iPad6,12": /* iPad 5 */
                    return 1.8f;
                /* iPod -------------------------------------------------------------------------------- */
                case "iPod1,1": case "iPod2,1": case "iPod3,1": /* iPod Touch 1G, 2G, 3G */
                case "iPod4,1": /* iPod Touch 4G */
                case "iPod5,1":  /* iPod Touch 5G */
                    return 2.4f;
                // Any model not listed, including any non-iOS model string, lands here. An error
                // is logged and 2.4f is returned, which is the same value as the largest tablet
                // group.
                default:
                    Debug.LogError("iOS device (" + UnityEngine.SystemInfo.deviceModel + ") not found in list, default value of 2.4f is applied");
                    return 2.4f;
            }
        }

        #endregion

        #region Native Resolution

        public static Vector2 GetCameraNativeResolution(int p_i_CameraID)
        {
            Debug.LogError("Native resolution function is not completed");
            return Vector2.zero;
        }
        #endregion

        #region Fov Angle

        public static float GetVerticalViewAngle(int p_i_CameraID)
        {
            return GetViewAngle(p_i_CameraID);
        }

        public static float GetHorizontalViewAngle(int p_i_CameraID)
        {
            return GetViewAngle(p_i_CameraID);
        }

        /// <summary>
        /// Matches the same kind of model string. Where an entry has two values, camera id 0 takes
        /// the first and every other id takes the second. For example, "iPad2,1" gives 44.3f for id
        /// 0 and 54.5f for id 1 or 2.
        /// </summary>
        private static float GetViewAngle(int p_i_CameraID)
        {
            string iOSDevice = UnityEngine.SystemInfo.deviceModel;
            switch (iOSDevice)
            {
                /* Thanks to https://www.silicondb.com/intel_mobile_soc for all of the following FOV properties */

                /* iPhone -------------------------------------------------------------------------------- */
                case "iPhone1,1": case "iPhone1,2": case "iPhone2,1": /* iPhone 1g, 3G, 3GS */
                    // Entries that log this warning still return a value, so a caller can tell an
                    // approximate angle from a listed one only through the log.
                    Debug.LogWarning("Info is not known (to be updated)");
                    return 55f;
                case "iPhone3,1": case "iPhone3,2": case "iPhone3,3": /* iPhone 4 */
                    return p_i_CameraID == 0 ? 53.1f : 53.8f;
                case "iPhone4,1": /* iPhone 4S */
                    return p_i_CameraID == 0 ? 54.9f : 55f;
                case "iPhone5,1": case "iPhone5,2": case "iPhone5,3": case "iPhone5,4": /* iPhone 5 */
                    return p_i_CameraID == 0 ? 56.3f : 54.2f;
                case "iPhone6,1": case "iPhone6,2": /*iPhone 5S,6 ,6+ */
                    Debug.LogWarning(iOSDevice + ": Info is not known (to be updated)");
                    return p_i_CameraID == 0 ? 60.7f : 54.2f;
                case "iPhone7,1": case "iPhone7,2":
                    Debug.LogWarning(iOSDevice + ": Info is not known (to be updated)");
                    return p_i_CameraID == 0 ? 60.3f : 54.2f;
                case "iPhone8,1": case "iPhone8,2":
                    Debug.LogWarning(iOSDevice + ": Info is not known (to be updated)");
                    return p_i_CameraID == 0 ? 60.3f : 54.2f;
                case "iPhone8,4":
                    Debug.LogWarning(iOSDevice + ": Info is not known (to be updated)");
                    return p_i_CameraID == 0 ? 56.3f : 54.2f;
                /* iPad ---------------------------------------------------------------------------------- */
                case "iPad1,1": case "iPad1,2":  /* iPad 1 (Wi-Fi and 3G) */
                    Debug.LogWarning(iOSDevice + ": Info is not known (to be updated)");
                    return 55f;
                case "iPad2,1": case "iPad2,2": case "iPad2,3": case "iPad2,4": /* iPad 2 */
                    return p_i_CameraID == 0 ? 44.3f : 54.5f;
                case "iPad2,5": case "iPad2,6": /* iPad mini */
                    return p_i_CameraID == 0 ? 56f : 54.6f;
                case "iPad2,7": /* iPad mini with Retina display */
                    Debug.LogWarning(iOSDevice + ": Info is not known (to be updated)");
                    return 55f;
                case "iPad3,1": case "iPad3,2": case "iPad3,3": /* iPad 3 */
                    return p_i_CameraID == 0 ? 54.3f : 54.8f;
                case "iPad3,4": case "iPad3,5": case "iPad3,6": /* iPad 4 */
                    return p_i_CameraID == 0 ? 54.3f : 54.4f;
                case "iPad4,1": case "iPad4,2": case "iPad4,3": /* iPad Air */
                    Debug.LogWarning(iOSDevice + ": Info is not known (to be updated)");
                    return p_i_CameraID == 0 ? 56.9f : 54.4f;
                case "iPad5,3": case "iPad5,4": /* iPad Air 2 */
                    Debug.LogWarning(iOSDevice + ": Info is not known (to be updated)");
                    return p_i_CameraID == 0 ? 56.3f : 54.4f;
                case "iPad6,3": case "iPad6,4": /* iPad Pro */
                    Debug.LogWarning(iOSDevice + ": Info is not known (to be updated)");
                    return p_i_CameraID == 0 ? 56.3f : 54.4f;
                case "iPad6,7": case "iPad6,8": /* iPad Pro 2 */
                    Debug.LogWarning(iOSDevice + ": Info is not known (to be updated)");
                    return p_i_CameraID == 0 ? 56.3f : 54.4f;
                // Logs an error and returns 54.3f whatever the camera id. For example, "iPhone9,1"
                // and "iPad6,11", which GetFocal does list, land here.
                default:
                    Debug.LogError("iOS device (" + UnityEngine.SystemInfo.deviceModel + ") not found in list, default value of 54.3 is applied");
                    return 54.3f;
            }
        }

        #endregion
    }
}
