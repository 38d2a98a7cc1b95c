/// <summary>
/// Puzzle UI; it only inherits the mini-game UI contract.
/// </summary>
public interface IUserInterfacePuzzle : IUserInterfaceMiniGame {
}
