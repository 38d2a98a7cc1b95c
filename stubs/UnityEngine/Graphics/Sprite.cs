// Stand-in for UnityEngine's Sprite (Unity engine).
namespace UnityEngine
{
    public partial class Sprite : Object
    {
    }
}
