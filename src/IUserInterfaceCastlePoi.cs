/*
 * Toggleable, non-adaptive user interface contract raising InformationWanted with a string.
 */
using System;

public interface IUserInterfaceCastlePoi : Telletia.Unity.UI.IUserInterfaceBase,
										  Telletia.Unity.Common.IMecanimedToggleObject {

	event Action<string> InformationWanted;
}
