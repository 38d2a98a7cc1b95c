/*
 * Adaptive, toggleable user interface contract whose only addition is a NextWanted event carrying
 * a bool.
 */
using System;

public interface IUserInterfaceSave : Telletia.Unity.UI.IAdaptiveUserInterface,
                                      Telletia.Unity.UI.IUserInterfaceBase,
                                      Telletia.Unity.Common.IMecanimedToggleObject {
    event Action<bool> NextWanted;
}
