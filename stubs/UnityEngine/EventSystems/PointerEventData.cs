// Stand-in for UnityEngine.EventSystems' BaseEventData and PointerEventData (Unity UI).
namespace UnityEngine.EventSystems
{
    public partial class BaseEventData
    {
        /// <summary>
        /// Drops the event system argument, which Unity's BaseEventData keeps.
        /// </summary>
        public BaseEventData(EventSystem eventSystem) { }
    }

    public partial class PointerEventData : BaseEventData
    {
        public enum InputButton { Left, Right, Middle }

        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
        public InputButton button { get; set; }
        public Vector2 position { get; set; }
        public Vector2 delta { get; set; }
        public Vector2 pressPosition { get; set; }
        public Camera pressEventCamera { get; set; }
    }
}
