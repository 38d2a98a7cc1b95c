/*
 * Button contract that takes data of a reference type T and reports clicks to UnityAction
 * listeners.
 */
using UnityEngine.Events;

public interface IEditableButton<T> where T : class {

    void SetData (T data);
    void AddClickListener(UnityAction onClick);
    void RemoveClickListener(UnityAction onClick);
}
