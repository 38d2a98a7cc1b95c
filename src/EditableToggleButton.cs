/*
 * Same data and click-listener contract as the standard editable button, but built on ToggleButton
 * and wired to its Click event.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Telletia.Unity.UI;

public abstract class EditableToggleButton<T> : ToggleButton, IEditableButton<T>
    where T : class
{
    #region IEditableButton implementation
    
    public abstract void SetData(T data);
    
    public void AddClickListener(UnityAction onClick)
    {
        this.Click += onClick;
    }

    public void RemoveClickListener(UnityAction onClick)
    {
        this.Click -= onClick;
    }

    #endregion
}
