/// <summary>
/// Empty class; it holds no settings fields or members of its own.
/// </summary>
public class DruidSettings {
}
