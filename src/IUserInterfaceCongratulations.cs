/*
 * Adaptive, toggleable user interface contract that is shown with one term and raises NextWanted
 * to move on.
 */
using System;

public interface IUserInterfaceCongratulations : Telletia.Unity.UI.IAdaptiveUserInterface,
                                                 Telletia.Unity.UI.IUserInterfaceBase,
                                                 Telletia.Unity.Common.IMecanimedToggleObject {
	
	void On (string term);
	event Action NextWanted;
}
