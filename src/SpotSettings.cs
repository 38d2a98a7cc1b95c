/// <summary>
/// An empty class with no members, so its instances carry no data.
/// </summary>
public class SpotSettings {
}
