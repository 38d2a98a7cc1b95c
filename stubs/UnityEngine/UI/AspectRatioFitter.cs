// Stand-in for UnityEngine.UI's AspectRatioFitter (Unity UI).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public partial class AspectRatioFitter : UIBehaviour
    {
        public float aspectRatio { get; set; } = 1f;
    }
}
