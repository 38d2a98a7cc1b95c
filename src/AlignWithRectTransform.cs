/*
 * Moves this object every frame, in edit mode as well as play mode, to the middle of the reference
 * rect's top edge.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class AlignWithRectTransform : MonoBehaviour
{
    [SerializeField]
    private RectTransform reference;

    public void Update()
    {
        var worldCorners = new Vector3[4];
        reference.GetWorldCorners(worldCorners);

        // GetWorldCorners fills bottom-left, top-left, top-right and bottom-right, so indices 1
        // and 2 form the top edge.
        var halfPoint = (worldCorners[1] + worldCorners[2]) / 2;

        this.transform.position = halfPoint;
    }
}
