/*
 * Sensor contracts as typed observable streams. Each sensor interface fixes its reading type
 * through IObservableSensor<T>, which joins the non-generic IsSupported flag with
 * System.IObservable<T>, so readings arrive through Subscribe and the observer's OnNext.
 */
using Telletia.Common;

namespace DradaTia
{
	public interface IObservableSensor 
	{
		bool IsSupported {get;}
	}

	/// <summary>
	/// Because the generic form extends the non-generic one, sensors of any reading type can be
	/// held in one collection and queried through IsSupported.
	/// </summary>
	public interface IObservableSensor<T> : IObservableSensor, System.IObservable<T> { }

	public interface IObservableRotationSensor : IObservableSensor<UnityEngine.Quaternion> { }
	/// <summary>
	/// Adds no members, so an orientation sensor also fits wherever a rotation sensor is expected.
	/// </summary>
	public interface IObservableOrientationSensor : IObservableRotationSensor { }

	public interface IObservableGravitySensor : IObservableSensor<UnityEngine.Vector3> { }
	public interface IObservableMagneticSensor : IObservableSensor<UnityEngine.Vector3> { }
	public interface IObservableAccelerationSensor : IObservableSensor<UnityEngine.Vector3> { }
	public interface IObservableRotationalSpeedSensor : IObservableSensor<UnityEngine.Vector3> { }

	public interface IObservableHeadingSensor : IObservableSensor<float> { }
	public interface IObservableTemperatureSensor : IObservableSensor<float> { }
	public interface IObservableLightSensor : IObservableSensor<float> { }
	public interface IObservablePressureSensor : IObservableSensor<float> { }
	public interface IObservableDistanceSensor : IObservableSensor<float> { }
	public interface IObservableHumiditySensor : IObservableSensor<float> { }

	public interface IObservableLocationSensor : IObservableSensor<Location> { }
	public interface IObservableLocationAccuracySensor : IObservableSensor<LocationAccuracy> { }
}
