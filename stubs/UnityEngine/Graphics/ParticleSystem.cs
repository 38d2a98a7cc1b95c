// Stand-in for UnityEngine's ParticleSystem (Unity engine).
namespace UnityEngine
{
    public partial class ParticleSystem : Component
    {
        public void Play() { }
    }
}
