/*
 * Adaptive, toggleable user interface contract whose only addition is an InformationWanted event
 * carrying a string.
 */
using System;

public interface IUserInterfaceHarbourGame : Telletia.Unity.UI.IAdaptiveUserInterface,
                                             Telletia.Unity.UI.IUserInterfaceBase,
                                             Telletia.Unity.Common.IMecanimedToggleObject {
	
	event Action<string> InformationWanted;
}
