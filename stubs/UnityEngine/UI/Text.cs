// Stand-in for UnityEngine.UI's Text (Unity UI).
namespace UnityEngine.UI
{
    public partial class Text : MaskableGraphic
    {
        public virtual string text { get; set; } = "";
    }
}
