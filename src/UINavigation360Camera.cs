using Telletia.Unity.UI;
using UnityEngine;

/// <summary>
/// UI for 360 Navigation camera
/// </summary>
public class UINavigation360Camera : UserInterface, IUserInterfaceNavigation360Camera
{
    #region Attributes

    /// <summary>
    /// Toggle button
    /// </summary>
    [SerializeField]
    private Navigation360CameraModeButton toggleButton;

    #endregion

    #region Events

    public event System.Action ToggleCameraModeWanted;

    /// <summary>
    /// Call when toggle camera if clicked
    /// </summary>
    protected virtual void OnToggleCameraMode()
    {
        System.Action callBack = ToggleCameraModeWanted;
        if (callBack != null)
        {
            callBack();
        }
    }

    #endregion

    #region UserInterfaceBase

    /// <summary>
    /// Show
    /// </summary>
    public override void On()
    {
        base.On();
        toggleButton.Click += OnToggleCameraMode;
    }

    /// <summary>
    /// Hide
    /// </summary>
    public override void Off()
    {
        toggleButton.Click -= OnToggleCameraMode;
        base.Off();
    }

    /// <summary>
    /// Change toggle value according to the camera mode
    /// </summary>
    /// <param name="cameraMode">new camera mode</param>
    public void SetCameraMode(Navigation360CameraMode cameraMode)
    {
        toggleButton.SetCameraMode(cameraMode);
    }

    #endregion
}
