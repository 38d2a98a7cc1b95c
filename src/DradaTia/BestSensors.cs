/*
 * Hands out one lazily created sensor per kind through static properties, each getter building its
 * instance on first read and returning that same instance afterwards. Most kinds map directly to a
 * device-backed class. The orientation sensor is composed from the cached gravity and compass
 * sensors. When the rotation sensor reports support, that orientation is wrapped in a
 * complementary filter fed by the rotation sensor.
 */
using DradaTia.Telletia;
using DradaTia.DivePlugin;
using UniRx;

namespace DradaTia
{
	public static class BestSensors
	{
		private static IObservableAccelerationSensor _Accelero;
		public static IObservableAccelerationSensor Accelero
		{
			get
			{
				if (_Accelero == null)
				{
					_Accelero = new DradaTia.Unity.UserAccelerationSensor();
				}
				return _Accelero;
			}
		}


		private static IObservableGravitySensor _Gravito;
		public static IObservableGravitySensor Gravito
		{
			get
			{
				if (_Gravito == null)
				{
					_Gravito = new DradaTia.Unity.GravitySensor();
				}
				return _Gravito;
			}
		}


		private static IObservableLocationSensor _GPS;
		public static IObservableLocationSensor GPS
		{
			get
			{
				if (_GPS == null)
				{
					_GPS = new DradaTia.Unity.LocationSensor();
				}
				return _GPS;
			}
		}


		private static IObservableMagneticSensor _Compass;
		public static IObservableMagneticSensor Compass
		{
			get
			{
				if (_Compass == null)
				{
					_Compass = new DradaTia.Unity.CompassSensor();
				}
				return _Compass;
			}
		}


		private static IObservableRotationSensor _Rotation;
		public static IObservableRotationSensor Rotation
		{
			get
			{
				if (_Rotation == null)
				{
					_Rotation = new DradaTia.DivePlugin.MobileRotationSensor();
				}
				return _Rotation;
			}
		}


		private static IObservableOrientationSensor _Orientation;
		public static IObservableOrientationSensor Orientation
		{
			get
			{
				if (_Orientation == null)
				{
					// Reading Gravito and Compass here creates them if needed, so the orientation
					// is built on the same cached instances the other properties return.
					_Orientation = new GravitoMagneticOrientationSensor(Gravito, Compass);
					// With MobileRotationSensor this holds only on a mobile platform that has a
					// gyroscope; otherwise the unfiltered gravity-compass orientation is kept.
					if (Rotation.IsSupported)
					{
						// The filter takes the previous orientation as its input, so the field is
						// replaced by a wrapper around its own earlier value.
						_Orientation = new ComplementaryFilterOrientationSensor(_Orientation, Rotation, -1f, 0.001f, 0.005f);
					}
				}
				return _Orientation;
			}
		}


		private static IObservableHeadingSensor _Heading;
		public static IObservableHeadingSensor Heading
		{
			get
			{
				if (_Heading == null)
				{
					_Heading = new DradaTia.Unity.CompassTrueHeadingSensor();
				}
				return _Heading;
			}
		}
	}
}
