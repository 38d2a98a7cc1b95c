// Stand-in for GeographicLib's Java-style Geodesic (inverse problem on the WGS84 ellipsoid, Vincenty's iteration).
using System;

namespace GeographicLib
{
    public static partial class GeodesicMask
    {
        public const int DISTANCE = 1 << 10;
    }

    public partial class GeodesicData
    {
        public double s12;
        public double azi1;
    }

    public partial class Geodesic
    {
        public static readonly Geodesic WGS84 = new Geodesic(6378137.0, 1 / 298.257223563);

        private readonly double a, f;

        private Geodesic(double a, double f) { this.a = a; this.f = f; }

        /// <summary>
        /// outmask is ignored in this stub, which always computes distance and azimuth.
        /// GeographicLib computes only the quantities the mask requests.
        /// </summary>
        public GeodesicData Inverse(double lat1, double lon1, double lat2, double lon2, int outmask = ~0)
        {
            const double rad = Math.PI / 180;
            double b = a * (1 - f), L = Math.IEEERemainder(lon2 - lon1, 360) * rad;
            double U1 = Math.Atan((1 - f) * Math.Tan(lat1 * rad)), U2 = Math.Atan((1 - f) * Math.Tan(lat2 * rad));
            double sinU1 = Math.Sin(U1), cosU1 = Math.Cos(U1), sinU2 = Math.Sin(U2), cosU2 = Math.Cos(U2);
            double lambda = L, sinL, cosL, sinS, cosS, sigma, cos2A, cos2Sm;
            int i = 0;
            // This iteration stops after 200 passes and may end unconverged for nearly antipodal
            // points, unlike GeographicLib's Inverse, which converges for every pair of points.
            do
            {
                sinL = Math.Sin(lambda); cosL = Math.Cos(lambda);
                sinS = Math.Sqrt(Sq(cosU2 * sinL) + Sq(cosU1 * sinU2 - sinU1 * cosU2 * cosL));
                if (sinS == 0) return new GeodesicData();
                cosS = sinU1 * sinU2 + cosU1 * cosU2 * cosL;
                sigma = Math.Atan2(sinS, cosS);
                double sinA = cosU1 * cosU2 * sinL / sinS;
                cos2A = 1 - sinA * sinA;
                cos2Sm = cos2A != 0 ? cosS - 2 * sinU1 * sinU2 / cos2A : 0;
                double C = f / 16 * cos2A * (4 + f * (4 - 3 * cos2A)), prev = lambda;
                lambda = L + (1 - C) * f * sinA * (sigma + C * sinS * (cos2Sm + C * cosS * (-1 + 2 * cos2Sm * cos2Sm)));
                if (Math.Abs(lambda - prev) < 1e-12) break;
            } while (++i < 200);

            double u2 = cos2A * (a * a - b * b) / (b * b);
            double A = 1 + u2 / 16384 * (4096 + u2 * (-768 + u2 * (320 - 175 * u2)));
            double B = u2 / 1024 * (256 + u2 * (-128 + u2 * (74 - 47 * u2)));
            double dS = B * sinS * (cos2Sm + B / 4 * (cosS * (-1 + 2 * cos2Sm * cos2Sm)
                - B / 6 * cos2Sm * (-3 + 4 * sinS * sinS) * (-3 + 4 * cos2Sm * cos2Sm)));
            return new GeodesicData
            {
                s12 = b * A * (sigma - dS),
                azi1 = Math.Atan2(cosU2 * sinL, cosU1 * sinU2 - sinU1 * cosU2 * cosL) / rad
            };
        }

        private static double Sq(double x) { return x * x; }
    }
}
