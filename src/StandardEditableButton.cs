/*
 * Button that shows a plain text label and an icon, filled from an immutable pair of label and
 * sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class StandardEditableButton : EditableButton<StandardEditableButtonData>, IStandardEditableButton
{
    #region Fields

    [SerializeField]
    private Text textLabel;

    [SerializeField]
    private Image imageIcon;

    #endregion

    public override void SetData(StandardEditableButtonData data)
    {
        // Both fields must be assigned and data must not be null, or this throws.
        textLabel.text = data.Label;
        imageIcon.sprite = data.Icon;
    }
}

public class StandardEditableButtonData
{
    #region Fields

    private string label;
    private Sprite icon;

    #endregion

    /// <summary>
    /// Values are fixed at construction; there are no setters.
    /// </summary>
    public StandardEditableButtonData(string label, Sprite icon)
    {
        this.label = label;
        this.icon = icon;
    }

    public string Label { get { return label; } }
    public Sprite Icon { get { return icon; } }
}
