/*
 * Adaptive, toggleable user interface contract that exposes the video stream observer it displays
 * and the size of its video container.
 */
using UnityEngine;
using Telletia.VideoStream.Observers;

public interface IUserInterfaceDruidVideo : Telletia.Unity.UI.IAdaptiveUserInterface,
										    Telletia.Unity.UI.IUserInterfaceBase,
										    Telletia.Unity.Common.IMecanimedToggleObject {
	BaseVideoStreamObserverMB VideoStreamObserver {
		get; 
	}
	Vector2 VideoContainerSize {
		get; 
	}
}
