/*
 * Adaptive, toggleable screenshot contract with three views (a preview of a Texture2D, a mail
 * form, an error) and back, save, retry and two-string send events.
 */
using System;
using UnityEngine;

public interface IUserInterfaceRAGateScreenshot : Telletia.Unity.UI.IAdaptiveUserInterface,
                                                  Telletia.Unity.UI.IUserInterfaceBase,
                                                  Telletia.Unity.Common.IMecanimedToggleObject {

	void GoToPreview (Texture2D texture);
	void GoToMail();
	void GoToError();

	event Action BackWanted;
	event Action SaveWanted;
	event Action RetryWanted;
	event Action<string,string> SendWanted;
}
