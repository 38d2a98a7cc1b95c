/*
 * Toggleable point-of-interest contract filled from Navigation360Settings that raises
 * InformationWanted with a string.
 */
using System;

public interface IUserInterfaceNavigation360Poi : Telletia.Unity.UI.IUserInterfaceBase,
                                                  Telletia.Unity.Common.IMecanimedToggleObject {

	void SetDatas (Navigation360Settings settings);
	event Action<string> InformationWanted;
}
