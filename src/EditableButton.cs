/*
 * Base for buttons that take typed data through SetData and let listeners be added to or removed
 * from the button's onClick event.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public abstract class EditableButton<T> : Button, IEditableButton<T>
    where T : class
{
    #region IEditableButton implementation

    public abstract void SetData(T data);
    
    public void AddClickListener(UnityAction onClick)
    {
        this.onClick.AddListener(onClick);
    }

    public void RemoveClickListener(UnityAction onClick)
    {
        this.onClick.RemoveListener(onClick);
    }

    public void RemoveAllClickListener()
    {
        // Clears only listeners added from code; listeners set up in the inspector stay.
        this.onClick.RemoveAllListeners();
    }

    #endregion
}
