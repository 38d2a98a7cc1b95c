// Stand-in for UnityEngine.UI's Graphic and MaskableGraphic (Unity UI).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract partial class Graphic : UIBehaviour
    {
        Material m_Material, m_DefaultMaterial;

        public virtual Color color { get; set; } = Color.white;
        public RectTransform rectTransform => transform as RectTransform;
        /// <summary>
        /// This stub builds a default material once per Graphic, while Unity shares one default
        /// canvas material across all graphics.
        /// </summary>
        public virtual Material defaultMaterial => m_DefaultMaterial ??= new Material(Shader.Find("UI/Default"));
        public virtual Material material { get => m_Material ?? defaultMaterial; set => m_Material = value; }

        public Canvas canvas
        {
            get
            {
                for (var t = transform; t != null; t = t.parent)
                {
                    var c = t.GetComponent<Canvas>();
                    if (c != null) return c;
                }
                return null;
            }
        }
    }

    public abstract partial class MaskableGraphic : Graphic { }
}
