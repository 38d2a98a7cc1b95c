// Stand-in for UnityEngine.EventSystems' UIBehaviour (Unity UI).
namespace UnityEngine.EventSystems
{
    public abstract partial class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive() => isActiveAndEnabled;
    }
}
