/*
 * Toggleable camera control contract that displays a Navigation360CameraMode and raises
 * ToggleCameraModeWanted.
 */
using System;

public interface IUserInterfaceNavigation360Camera : Telletia.Unity.UI.IUserInterfaceBase,
                                                     Telletia.Unity.Common.IMecanimedToggleObject {
	
	void SetCameraMode (Navigation360CameraMode cameraMode);
	event Action ToggleCameraModeWanted;
}
