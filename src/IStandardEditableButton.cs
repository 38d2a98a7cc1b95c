/// <summary>
/// Editable button interface fixed to the StandardEditableButtonData type.
/// </summary>
public interface IStandardEditableButton : IEditableButton<StandardEditableButtonData> {
}
