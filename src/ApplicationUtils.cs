/*
 * Static helpers: one limits the screen to the allowed orientations, and one tells a tablet from a
 * phone by the screen's physical diagonal.
 */
using UnityEngine;

public static class ApplicationUtils
{
    private const float TabletMinDiagonalInches = 7f;

    public static void SetScreenOrientation(bool portrait, bool landscape)
    {
        Screen.autorotateToPortrait = portrait;
        Screen.autorotateToPortraitUpsideDown = portrait;
        Screen.autorotateToLandscapeLeft = landscape;
        Screen.autorotateToLandscapeRight = landscape;
        // AutoRotation lets the device turn freely within the allowed flags set above.
        Screen.orientation = ScreenOrientation.AutoRotation;
    }

    public static bool IsTablet()
    {
        // Unity reports 0 when the density is unknown; the device is then treated as a phone.
        if (Screen.dpi <= 0f)
        {
            return false;
        }
        var width = Screen.width / Screen.dpi;
        var height = Screen.height / Screen.dpi;
        // For example 1920x1080 pixels at 320 dpi gives 6 x 3.375 inches, a diagonal of about
        // 6.88, below 7, so it is not a tablet.
        return Mathf.Sqrt(width * width + height * height) >= TabletMinDiagonalInches;
    }
}
