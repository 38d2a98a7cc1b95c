/*
 * Adaptive, toggleable map contract that takes DruidSettings, is kept informed of the current
 * Location, and raises DruidFound without arguments.
 */
using System;
using UnityEngine;
using DradaTia;

public interface IUserInterfaceDruidMap : Telletia.Unity.UI.IAdaptiveUserInterface,
                                          Telletia.Unity.UI.IUserInterfaceBase,
                                          Telletia.Unity.Common.IMecanimedToggleObject {
	
	void SetData (DruidSettings druidSettings);
	void SetLocation (Location location);
	event Action DruidFound;
}
