// Stand-in for Lean Touch v1's LeanTouch and LeanFinger (Lean Touch plug-in): fingers fed by the player and tests.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Lean.Touch
{
    public partial class LeanFinger
    {
        public Vector2 ScreenPosition, LastScreenPosition;
        public Vector2 ScaledDelta { get { return ScreenPosition - LastScreenPosition; } }
    }

    // Stand-in API: Down/Move/Up raise the finger events at once, as one frame of the plug-in would.
    public static partial class LeanTouch
    {
        public static List<LeanFinger> Fingers = new List<LeanFinger>();
        public static event Action<LeanFinger> OnFingerDown, OnFingerSet, OnFingerUp;

        public static LeanFinger Down(Vector2 position)
        {
            var finger = new LeanFinger { ScreenPosition = position, LastScreenPosition = position };
            Fingers.Add(finger);
            OnFingerDown?.Invoke(finger);
            return finger;
        }

        public static void Move(LeanFinger finger, Vector2 position)
        {
            finger.LastScreenPosition = finger.ScreenPosition;
            finger.ScreenPosition = position;
            OnFingerSet?.Invoke(finger);
        }

        public static void Up(LeanFinger finger)
        {
            Fingers.Remove(finger);
            OnFingerUp?.Invoke(finger);
        }
    }
}
