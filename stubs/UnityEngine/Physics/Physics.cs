// Stand-in for UnityEngine's Physics, RaycastHit, LayerMask and CharacterController (Unity engine): no colliders.
namespace UnityEngine
{
    public partial struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) { return mask.value; }
    }

    public partial struct RaycastHit
    {
        public Vector3 point;
    }

    public static partial class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            // Always a miss here, unlike Unity, which reports the first collider hit within
            // maxDistance on layerMask.
            hitInfo = default(RaycastHit);
            return false;
        }
    }

    public partial class CharacterController : Collider
    {
        public Vector3 center;
        public float radius, height;
    }
}
