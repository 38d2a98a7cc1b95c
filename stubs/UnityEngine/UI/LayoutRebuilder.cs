// Stand-in for UnityEngine.UI's LayoutRebuilder (Unity UI); there is no layout pass here.
namespace UnityEngine.UI
{
    public partial class LayoutRebuilder
    {
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot) { }
    }
}
