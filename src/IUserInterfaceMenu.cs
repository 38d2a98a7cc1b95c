/*
 * Adaptive, toggleable menu contract exposing six requests as events: map, language, help,
 * credits, mail sending, and a spot chosen by int.
 */
using System;

public interface IUserInterfaceMenu : Telletia.Unity.UI.IAdaptiveUserInterface,
                                      Telletia.Unity.UI.IUserInterfaceBase,
                                      Telletia.Unity.Common.IMecanimedToggleObject {
	event Action MapWanted;
    event Action LanguageWanted;
    event Action HelpWanted;
	event Action CreditsWanted;
	event Action SendingMailWanted;
	event Action<int> SpotWanted;
}
