/*
 * Declares a rotation sensor whose behaviour comes entirely from UnsuportedSensor of Quaternion.
 */
using DradaTia.Unity;
using UniRx;
using UnityEngine;

namespace DradaTia.GoogleVR
{
	public class GvrViewerSensor : UnsuportedSensor<Quaternion>, IObservableRotationSensor { }
}
