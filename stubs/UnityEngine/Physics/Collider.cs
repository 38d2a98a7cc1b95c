// Stand-in for UnityEngine's Collider and MeshCollider (Unity physics): no physics.
namespace UnityEngine
{
    public partial class Collider : Component { }

    public partial class MeshCollider : Collider
    {
        public Mesh sharedMesh { get; set; }
    }
}
