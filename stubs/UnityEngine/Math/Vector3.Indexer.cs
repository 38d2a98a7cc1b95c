// Stand-in for UnityEngine's Vector3 indexer (Unity engine).
namespace UnityEngine
{
    public partial struct Vector3
    {
        public float this[int index] => index == 0 ? x : index == 1 ? y : z;
    }
}
