using Telletia.Unity.UI;
using UnityEngine;

/// <summary>
/// Manage Navigation360 camera toggle button
/// </summary>
public class Navigation360CameraModeButton : ToggleButton
{
    /// <summary>
    /// Change toggle value according to the camera mode
    /// </summary>
    /// <param name="cameraMode">new camera mode</param>
    public void SetCameraMode(Navigation360CameraMode cameraMode)
    {
        if (cameraMode == Navigation360CameraMode.GYRO)
        {
            On();
        }
        else
        {
            Off();
        }
    }
}
