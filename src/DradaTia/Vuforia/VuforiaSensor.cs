/*
 * A rotation sensor that reports itself unsupported and whose Subscribe throws
 * NotImplementedException.
 */
using UnityEngine;

namespace DradaTia.Vuforia
{
    public class VuforiaSensor : UnsuportedSensor<Quaternion>, IObservableRotationSensor
    {
    }
}
