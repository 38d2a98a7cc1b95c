// Stand-in for UnityEngine's RectOffset (Unity engine).
namespace UnityEngine
{
    public partial class RectOffset
    {
        public int left, right, top, bottom;
        public int horizontal => left + right;
        public int vertical => top + bottom;
    }
}
