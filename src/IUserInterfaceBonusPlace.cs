/*
 * Adaptive, toggleable user interface contract whose only addition is a PlaceWanted event carrying
 * a bool.
 */
using System;

public interface IUserInterfaceBonusPlace : Telletia.Unity.UI.IAdaptiveUserInterface,
									        Telletia.Unity.UI.IUserInterfaceBase,
									        Telletia.Unity.Common.IMecanimedToggleObject {

	event Action<bool> PlaceWanted;
}
