/// <summary>
/// Castle AR UI; it only inherits the AR activity UI contract.
/// </summary>
public interface IUserInterfaceRACastle : IUserInterfaceRAActivity {
}
