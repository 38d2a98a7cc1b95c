/*
 * Toggle variant of the standard button in which the label string is used as a localization term
 * rather than shown as text.
 */
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

public class StandardEditableToggleButton : EditableToggleButton<StandardEditableButtonData>, IStandardEditableButton
{
    #region Fields

    [SerializeField]
    protected Localize textLabel;

    [SerializeField]
    protected Image image;

    #endregion

    public override void SetData(StandardEditableButtonData data)
    {
        // Either reference may be left unassigned, in which case that part is skipped.
        if (textLabel != null)
        {
            textLabel.SetTerm(data.Label);
        }

        if (image != null)
        {
            image.sprite = data.Icon;
        }           
    }
}
