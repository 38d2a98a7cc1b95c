// Stand-in for UnityEngine.UI's Slider (Unity UI).
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    // A horizontal slider, left to right: a drag sets the value from the pointer along its rectangle.
    public partial class Slider : Selectable, IDragHandler
    {
        public partial class SliderEvent : UnityEvent<float> { }

        float m_Value;
        public float minValue = 0f, maxValue = 1f;
        public SliderEvent onValueChanged { get; set; } = new SliderEvent();

        public virtual float value
        {
            get => m_Value;
            set
            {
                var v = Mathf.Clamp(value, minValue, maxValue);
                if (m_Value == v) return;
                m_Value = v;
                onValueChanged.Invoke(v);
            }
        }

        public virtual void OnDrag(PointerEventData eventData)
        {
            var rectTransform = (RectTransform)transform;
            // Any pointer button drags here; Unity's Slider drags only with the left button and
            // only while active.
            if (IsInteractable() && RectTransformUtility.ScreenPointToLocalPointInRectangle(rectTransform, eventData.position, null, out var local))
            {
                var rect = rectTransform.rect;
                value = Mathf.Lerp(minValue, maxValue, (local.x - rect.xMin) / rect.width);
            }
        }
    }
}
