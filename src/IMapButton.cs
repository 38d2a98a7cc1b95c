/*
 * Map button contract, placed by normalized position and filled with an id, an icon, a location, a
 * pivot and a minimum width.
 */
using UnityEngine;
using UnityEngine.Events;

public interface IMapButton {

    void SetNormalizedPosition (Vector2 normalizedPosition);
    void SetData (int id, Sprite icon, Vector2 location, Vector2 rtPivot, float minWidth);
    void AddClickListener(UnityAction onClick);
    void RemoveClickListener(UnityAction onClick);
}
