/*
 * Adaptive, toggleable user interface contract that mirrors a playing or paused state and raises
 * PlayPauseWanted for the toggle.
 */
using System;

public interface IUserInterfaceChurch : Telletia.Unity.UI.IAdaptiveUserInterface,
                                        Telletia.Unity.UI.IUserInterfaceBase,
                                        Telletia.Unity.Common.IMecanimedToggleObject {
	
	void SetPlayingState (bool playing);
	event Action PlayPauseWanted;
}
