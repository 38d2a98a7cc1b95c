/*
 * Adaptive, toggleable mini-game user interface contract whose only addition is a parameterless
 * End event.
 */
using System;

public interface IUserInterfaceMiniGame : Telletia.Unity.UI.IAdaptiveUserInterface,
                                          Telletia.Unity.UI.IUserInterfaceBase,
                                          Telletia.Unity.Common.IMecanimedToggleObject {

    event Action End;
}
