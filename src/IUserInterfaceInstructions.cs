/// <summary>
/// Adaptive, toggleable user interface contract that is shown with a single term.
/// </summary>
public interface IUserInterfaceInstructions : Telletia.Unity.UI.IAdaptiveUserInterface,
									          Telletia.Unity.UI.IUserInterfaceBase,
									          Telletia.Unity.Common.IMecanimedToggleObject {
	
	void On (string term);
}
