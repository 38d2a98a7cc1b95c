// Stand-in for TextMesh Pro's TMP_Text and TextMeshProUGUI (TextMesh Pro).
using UnityEngine.UI;

namespace TMPro
{
    public abstract partial class TMP_Text : MaskableGraphic
    {
        public virtual string text { get; set; } = "";
    }

    public partial class TextMeshProUGUI : TMP_Text { }
}
