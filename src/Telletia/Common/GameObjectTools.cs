/*
 * Swaps the child at a given index of a parent for another object, keeping the same position among
 * its siblings.
 */
using UnityEngine;

namespace Telletia.Common
{
    public static class GameObjectTools
    {
        public static void ReplaceChild(GameObject parentGameObject, int childIndex, GameObject newGameObject, bool worldPositionStays = false)
        {
            var currentParentTransform = parentGameObject.transform;
            var currentChildTransform = currentParentTransform.GetChild(childIndex);

            // In play mode Destroy is deferred, so the old child still holds its index when the
            // new one is added; in edit mode it is removed at once.
            if (Application.isPlaying)
            {
                Object.Destroy(currentChildTransform.gameObject);
            }
            else
            {
                Object.DestroyImmediate(currentChildTransform.gameObject);
            }

            var newGameObjectTransform = newGameObject.transform;
            newGameObjectTransform.SetParent(currentParentTransform, worldPositionStays);
            // Setting the index after reparenting puts the new object where the old one was; for
            // example, index 2 stays 2.
            newGameObjectTransform.SetSiblingIndex(childIndex);
        }
    }
}
