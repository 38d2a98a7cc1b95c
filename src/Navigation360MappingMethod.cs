/*
 * Serializable 360 mapping shapes; SPHERE is zero, the default value.
 */
using System;
using UnityEngine;

[Serializable]
public enum Navigation360MappingMethod
{
    SPHERE = 0,
    HALFSPHERE = 1,
    CUBE = 2
}
