/*
 * Holds one geographic fix (longitude, latitude, altitude, timestamp). It can be built directly or
 * from a Unity LocationInfo, and the implicit conversion lets a LocationInfo be assigned straight
 * to a Location.
 */
using System;
using UnityEngine;

namespace DradaTia
{
    [Serializable]
    public struct Location
    {
        public const float TELLETIA_LON = -1.6484f;
        public const float TELLETIA_LAT = 48.1627f;
        /// <summary>
        /// Preset with zero altitude and zero timestamp; the constructor takes longitude before
        /// latitude.
        /// </summary>
        public static readonly Location TELLETIA = new Location(TELLETIA_LON, TELLETIA_LAT, 0, 0);

        public float Longitude;
        public float Latitude;
        public float Altitude;
        public double Timestamp;

        public Location(float longitude, float latitude, float altitude, double timestamp)
        {
            Longitude = longitude;
            Latitude = latitude;
            Altitude = altitude;
            Timestamp = timestamp;
        }

        /// <summary>
        /// Delegates to New, so both conversion paths copy the same four LocationInfo fields.
        /// </summary>
        public static implicit operator Location(LocationInfo info)
        {
            return New(info);
        }
        public static Location New(LocationInfo info)
        {
            return new Location(info.longitude, info.latitude, info.altitude, info.timestamp);
        }

        public override string ToString()
        {
            // Prints latitude first, the reverse of the constructor's argument order.
            return string.Format("lat:{0}, lon:{1}, alt:{2}, time:{3}", Latitude, Longitude, Altitude, Timestamp);
        }
    }
}
