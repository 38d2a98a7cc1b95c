/*
 * Carries the horizontal and vertical accuracy of a Unity location reading, filled from a
 * LocationInfo either through New or through the implicit conversion, which just calls New.
 */
using UnityEngine;

namespace DradaTia
{
    public struct LocationAccuracy
    {
        public float HorizontalAccuracy;
        public float VerticalAccuracy;

        public LocationAccuracy(float horizontalAccuracy, float verticalAccuracy)
        {
            HorizontalAccuracy = horizontalAccuracy;
            VerticalAccuracy = verticalAccuracy;
        }

        public static implicit operator LocationAccuracy(LocationInfo info)
        {
            return New(info);
        }
        public static LocationAccuracy New(LocationInfo info)
        {
            return new LocationAccuracy(info.horizontalAccuracy, info.verticalAccuracy);
        }

        public override string ToString()
        {
            // h is the horizontal accuracy and v the vertical one.
            return string.Format("h:{0}, v:{1}", HorizontalAccuracy, VerticalAccuracy);
        }
    }
}
