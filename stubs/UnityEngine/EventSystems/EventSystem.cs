// Stand-in for UnityEngine.EventSystems' EventSystem (Unity UI).
namespace UnityEngine.EventSystems
{
    public partial class EventSystem : UIBehaviour
    {
        public static EventSystem current { get; set; }
    }
}
