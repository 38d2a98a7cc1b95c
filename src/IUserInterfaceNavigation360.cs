/*
 * Adaptive, toggleable user interface contract that is shown with a title term and a message term,
 * and raises BackWanted.
 */
using System;

public interface IUserInterfaceNavigation360 : Telletia.Unity.UI.IAdaptiveUserInterface,
                                               Telletia.Unity.UI.IUserInterfaceBase,
                                               Telletia.Unity.Common.IMecanimedToggleObject {
	
	void On (string termTitle, string termMessage);
	event Action BackWanted;
}
