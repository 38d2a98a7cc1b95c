/// <summary>
/// Market game UI; it only inherits the mini-game UI contract.
/// </summary>
public interface IUserInterfaceMarketGame : IUserInterfaceMiniGame {
}
