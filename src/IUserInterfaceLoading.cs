/// <summary>
/// Loading UI contract, adding nothing to the adaptive user interface.
/// </summary>
public interface IUserInterfaceLoading : Telletia.Unity.UI.IAdaptiveUserInterface {
}
