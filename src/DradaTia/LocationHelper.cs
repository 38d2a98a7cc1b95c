/*
 * Converts GPS fixes to local positions around an origin. The WGS84 geodesic between the two
 * points gives a distance and a bearing, which are split into east on x and north on z, with the
 * altitude difference on y. The observable overloads apply the same mapping to each emitted fix.
 */
using System;
using UnityEngine;
using UniRx;
using GeographicLib;
using UniRx.Triggers;

namespace DradaTia
{
    public static class LocationHelper
    {
        public static Location SetAltitude(this Location location, float altitude)
        {
            // Longitude, latitude and timestamp are kept, and a new value is returned.
            return new Location(location.Longitude, location.Latitude, altitude, location.Timestamp);
        }

        public static IObservable<Location> SetAltitude(this IObservable<Location> source, float altitude)
        {
            return source.Select(l => l.SetAltitude(altitude));
        }

        public static Vector3 ToPosition(this Location location, Location origin)
        {
            return location.ToPosition(origin.Latitude, origin.Longitude, origin.Altitude);
        }

        public static Vector3 ToPosition(this Location location, float originLat, float originLon, float originAlt = 0f)
        {
            GeodesicData data = Geodesic.WGS84.Inverse(originLat, originLon, location.Latitude, location.Longitude);

            // azi1 is the bearing at the origin in degrees clockwise from north, so a point
            // 100 m due east gives x near 100 and z near 0.
            float angleRad = (float) data.azi1 * Mathf.Deg2Rad;

            var x = (float)data.s12 * Mathf.Sin(angleRad);
            var z = (float)data.s12 * Mathf.Cos(angleRad);

            return new Vector3(x, location.Altitude - originAlt, z);
        }

        public static IObservable<Vector3> ToPosition(this IObservable<Location> source, Location origin)
        {
            return source.Select(l => l.ToPosition(origin));
        }
    }
}
