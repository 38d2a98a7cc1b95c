// Stand-in for UnityEngine's CanvasGroup (Unity UI).
namespace UnityEngine
{
    public partial class CanvasGroup : Behaviour
    {
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
    }
}
