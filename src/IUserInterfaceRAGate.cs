/*
 * Extends the camera-feed activity contract with a playing state plus animation and screenshot
 * requests.
 */
using System;

public interface IUserInterfaceRAGate : IUserInterfaceRAActivity {

	void SetPlayingState (bool isPlaying);
	event Action AnimationWanted;
	event Action ScreenshotWanted;
}
