/*
 * Adaptive, toggleable spot screen contract: fills a gallery from a list of Texture2D with
 * JSONSpot data and SpotSettings, shows the sound playing state, and raises sound-toggle, two
 * game, and druid events.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public interface IUserInterfaceSpot : Telletia.Unity.UI.IAdaptiveUserInterface,
                                      Telletia.Unity.UI.IUserInterfaceBase,
                                      Telletia.Unity.Common.IMecanimedToggleObject {
	
	void SetGalleryData (List<Texture2D> images, JSONSpot spotData, SpotSettings settings);
	void SetPlayingState (bool isPlaying);
	event Action ToggleSoundWanted;
	event Action Game1Wanted;
	event Action Game2Wanted;
	event Action DruidWanted;
}
