/*
 * Adaptive, toggleable tutorial screen contract whose only addition is a parameterless NextWanted
 * event.
 */
using System;

public interface IUserInterfaceTutorial : Telletia.Unity.UI.IAdaptiveUserInterface,
									      Telletia.Unity.UI.IUserInterfaceBase,
									      Telletia.Unity.Common.IMecanimedToggleObject {

	event Action NextWanted;
}
