// Stand-in for the VirtualSky namespace (Virtual Sky plug-in): only imported by NavCamOrbital, nothing used.
namespace VirtualSky
{
    // A namespace reaches another assembly only through a type declared in it.
    internal static class Namespace { }
}
