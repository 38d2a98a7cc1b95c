// Stand-in for UnityEngine's UnityException (Unity engine).
using System;

namespace UnityEngine
{
    public partial class UnityException : Exception
    {
    }
}
