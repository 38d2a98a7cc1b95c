/*
 * Adaptive, toggleable user interface contract whose only addition is a parameterless BackWanted
 * event.
 */
using System;

public interface IUserInterfaceBack : Telletia.Unity.UI.IAdaptiveUserInterface,
									  Telletia.Unity.UI.IUserInterfaceBase,
									  Telletia.Unity.Common.IMecanimedToggleObject {

    event Action BackWanted;
}
