/// <summary>
/// Bonus UI contract, adding nothing to the adaptive user interface.
/// </summary>
public interface IUserInterfaceBonus : Telletia.Unity.UI.IAdaptiveUserInterface {
}
