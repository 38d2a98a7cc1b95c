/*
 * Binds the base sensor to the orientation type with three values, and adds no typed stream.
 */
using System;

namespace DradaTia.Android
{
    [Obsolete("Not working")]
    public class OrientationSensor : ANativeSensor
    {
        public OrientationSensor() : base(SENSOR_TYPE.TYPE_ORIENTATION, 3)
        {
        }
    }
}
