/*
 * Adaptive, toggleable map contract that takes MapSettings and a current Location, raising
 * SpotWanted with an int and BonusWanted without arguments.
 */
using System;
using UnityEngine;
using DradaTia;

public interface IUserInterfaceMap : Telletia.Unity.UI.IAdaptiveUserInterface,
                                     Telletia.Unity.UI.IUserInterfaceBase,
                                     Telletia.Unity.Common.IMecanimedToggleObject {
	
	void SetData (MapSettings mapSettings);
	void SetLocation (Location location);
	event Action<int> SpotWanted;
    event Action BonusWanted;
}
