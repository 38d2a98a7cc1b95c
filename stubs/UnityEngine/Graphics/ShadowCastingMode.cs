// Stand-in for UnityEngine.Rendering's ShadowCastingMode (Unity engine).
namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode { Off, On, TwoSided, ShadowsOnly }
}
