/*
 * Toggleable download screen contract: takes progress, shows or hides an error text, and raises
 * RetryWanted.
 */
using System;

public interface IUserInterfaceDownload : Telletia.Unity.UI.IUserInterfaceBase,
		                                  Telletia.Unity.Common.IMecanimedToggleObject {
	
	void SetProgress(float progress);
	void ShowError(string error);
	void HideError();
	event Action RetryWanted;
}
