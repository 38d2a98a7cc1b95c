/*
 * Adaptive, toggleable user interface contract whose only addition is a ToggleModeWanted event.
 */
using System;

public interface IUserInterfaceBonus360 : Telletia.Unity.UI.IAdaptiveUserInterface,
									      Telletia.Unity.UI.IUserInterfaceBase,
									      Telletia.Unity.Common.IMecanimedToggleObject {

	event Action ToggleModeWanted;
}
