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
        internal Vector2 movedTo;
    }

    // Stand-in API: Down and Up raise their events at once; Move takes effect at the start of the next frame,
    // where, as in the plug-in, each held finger's last position becomes its current one, every finger takes the
    // position it was moved to, then OnFingerSet is raised for each.
    public static partial class LeanTouch
    {
        public static List<LeanFinger> Fingers = new List<LeanFinger>();
        public static event Action<LeanFinger> OnFingerDown, OnFingerSet, OnFingerUp;

        static LeanTouch() { FrameLoop.FrameStarting += UpdateFingers; }

        static void UpdateFingers()
        {
            foreach (var finger in Fingers)
            {
                finger.LastScreenPosition = finger.ScreenPosition;
                finger.ScreenPosition = finger.movedTo;
            }
            foreach (var finger in Fingers.ToArray()) OnFingerSet?.Invoke(finger);
        }

        public static LeanFinger Down(Vector2 position)
        {
            var finger = new LeanFinger { ScreenPosition = position, LastScreenPosition = position, movedTo = position };
            Fingers.Add(finger);
            OnFingerDown?.Invoke(finger);
            return finger;
        }

        public static void Move(LeanFinger finger, Vector2 position)
        {
            finger.movedTo = position;
        }

        public static void Up(LeanFinger finger)
        {
            Fingers.Remove(finger);
            OnFingerUp?.Invoke(finger);
        }
    }
}
