/*
 * Adaptive, toggleable language picker contract: receives the available languages as strings and
 * raises LanguageWanted with the chosen string.
 */
using System;

public interface IUserInterfaceLanguage : Telletia.Unity.UI.IAdaptiveUserInterface,
                                          Telletia.Unity.UI.IUserInterfaceBase,
                                          Telletia.Unity.Common.IMecanimedToggleObject {
	
	void SetLanguages (string[] languages);
	event Action<string> LanguageWanted;
}
