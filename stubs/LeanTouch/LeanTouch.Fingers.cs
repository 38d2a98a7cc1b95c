// Stand-in for Lean Touch's fingers list and finger delta (Lean Touch v1 plug-in): fingers set by the player and tests.
using System.Collections.Generic;
using UnityEngine;

namespace Lean.Touch
{
    public partial class LeanTouch
    {
        public static List<LeanFinger> Fingers = new List<LeanFinger>();
    }

    public partial class LeanFinger
    {
        public Vector2 ScaledDelta;
    }
}
