using Telletia.Unity.Common;

/// <summary>
/// Manage all 360 navigation activity referenced objects
/// </summary>
public class Navigation360ReferencedObject : ReferencedObject<Navigation360ReferencedObjectIds>
{ }
