/*
 * Returns the first component on one GameObject that implements T, in GetComponents order. It
 * gives null when the object is null, or destroyed under Unity's overloaded ==, and when no
 * component matches.
 */
using UnityEngine;

namespace Telletia.Unity.Common
{
    public static class InterfaceHelper
    {
        // Premier composant de l'objet implementant l'interface T :
        public static T GetInterface<T>(GameObject go) where T : class
        {
            if (go == null) return null;

            foreach (var component in go.GetComponents<Component>())
            {
                var result = component as T;
                if (result != null) return result;
            }

            return null;
        }
    }
}
