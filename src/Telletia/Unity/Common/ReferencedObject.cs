using UnityEngine;

namespace Telletia.Unity.Common
{
    /// <summary>
    /// Component holding an id of value type T, set per object.
    /// </summary>
    public class ReferencedObject<T> : MonoBehaviour where T : struct
    {
        public T Id;
    }
}
