// Stand-in for UnityEngine's ScaleMode (Unity engine).
namespace UnityEngine
{
    public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }
}
