// Stand-in for UnityEngine.UI's Scrollbar (Unity UI).
namespace UnityEngine.UI
{
    public partial class Scrollbar : Selectable
    {
        public float value { get; set; }
    }
}
