/*
 * Adaptive, toggleable user interface contract whose only addition is a DeviceWanted event
 * carrying a bool.
 */
using System;

public interface IUserInterfaceBonusDevices : Telletia.Unity.UI.IAdaptiveUserInterface,
									          Telletia.Unity.UI.IUserInterfaceBase,
									          Telletia.Unity.Common.IMecanimedToggleObject {

	event Action<bool> DeviceWanted;
}
