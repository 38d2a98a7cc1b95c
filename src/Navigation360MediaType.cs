/*
 * Serializable 360 media kinds; IMAGE is zero, the default value.
 */
using System;

[Serializable]
public enum Navigation360MediaType
{
    IMAGE = 0,
    VIDEO = 1
}
