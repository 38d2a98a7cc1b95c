/*
 * Toggleable, non-adaptive contract for a camera-feed activity: shows or hides calibration, raises
 * toggle and float force-change events, and exposes its video stream observer and container size.
 */
using System;
using UnityEngine;
using Telletia.VideoStream.Observers;

public interface IUserInterfaceRAActivity : Telletia.Unity.UI.IUserInterfaceBase,
                                            Telletia.Unity.Common.IMecanimedToggleObject {

    void SetCalibrationActive(bool bActive);
	event Action ToggleCalibrationWanted;
	event Action<float> CalibrationForceChanged;

    BaseVideoStreamObserverMB VideoStreamObserver {
		get; 
	}
	Vector2 VideoContainerSize {
		get; 
	}
}
