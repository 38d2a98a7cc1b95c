/*
 * Adaptive, toggleable information panel contract, shown with a key and an icon sprite, that
 * raises CloseWanted when it should close.
 */
using System;
using UnityEngine;

public interface IUserInterfaceHarbourInformation : Telletia.Unity.UI.IAdaptiveUserInterface,
                                                    Telletia.Unity.UI.IUserInterfaceBase,
                                                    Telletia.Unity.Common.IMecanimedToggleObject {
	
	void On (string key, Sprite icon);
	event Action CloseWanted;
}
