// Stand-in for UnityEngine's device sensors (Input.gyro/compass/location, Gyroscope, Compass, LocationService, LocationInfo): values set by the player and tests.
namespace UnityEngine
{
    public static partial class Input
    {
        public static Gyroscope gyro { get; } = new Gyroscope();
        public static Compass compass { get; } = new Compass();
        public static LocationService location { get; } = new LocationService();
        public static bool compensateSensors { get; set; }
    }

    public partial class Gyroscope
    {
        public bool enabled { get; set; }
        public float updateInterval { get; set; }
        public Quaternion attitude { get; set; } = Quaternion.identity;
        public Vector3 gravity { get; set; }
        public Vector3 userAcceleration { get; set; }
        public Vector3 rotationRate { get; set; }
        public Vector3 rotationRateUnbiased { get; set; }
    }

    public partial class Compass
    {
        public bool enabled { get; set; }
        public float magneticHeading { get; set; }
        public float trueHeading { get; set; }
        public float headingAccuracy { get; set; }
        public Vector3 rawVector { get; set; }
    }

    public enum LocationServiceStatus { Stopped, Running, Failed }

    public partial struct LocationInfo
    {
        public float latitude, longitude, altitude, horizontalAccuracy, verticalAccuracy;
        public double timestamp;
    }

    public partial class LocationService
    {
        public bool isEnabledByUser { get; set; } = true;
        public LocationServiceStatus status { get; set; }
        public LocationInfo lastData { get; set; }

        public void Start(float desiredAccuracyInMeters, float updateDistanceInMeters)
        {
            // Unity's status passes through Initializing, which this enum lacks, before Running;
            // this stub reaches Running, or Failed when isEnabledByUser is false, at once and
            // ignores both arguments.
            status = isEnabledByUser ? LocationServiceStatus.Running : LocationServiceStatus.Failed;
        }

        public void Stop() { status = LocationServiceStatus.Stopped; }
    }
}
