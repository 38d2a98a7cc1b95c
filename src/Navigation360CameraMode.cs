/*
 * Serializable 360 camera modes; NONE is zero, the default value.
 */
using System;

[Serializable]
public enum Navigation360CameraMode
{
    NONE = 0,
    GYRO = 1,
    TOUCH = 2
}
