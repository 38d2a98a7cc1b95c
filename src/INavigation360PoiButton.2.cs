using UnityEngine;
using UnityEngine.Events;

public interface INavigation360PoiButton {

    void SetNormalizedPosition (Vector2 v2Position);
    void SetData (string name);
    void On();
    void Off();
    bool IsOn();
    bool IsOff();
    void AddClickListener(UnityAction onClick);
    void RemoveClickListener(UnityAction onClick);
}
