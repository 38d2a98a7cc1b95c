using Telletia.Unity.Common;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Interface for navigation Poi
/// </summary>
public interface INavigation360PoiButton : IStandardToggleObject
{
    /// <summary>
    /// Set normalized screen poition
    /// </summary>
    /// <param name="v2Position">normalized screen position</param>
    void SetNormalizedPosition(Vector2 v2Position);

    /// <summary>
    /// Fill daat in button
    /// </summary>
    /// <param name="name">point name</param>
    void SetData(string name);

    /// <summary>
    /// Add method on click callback
    /// </summary>
    /// <param name="onClick">method reference</param>
    void AddClickListener(UnityAction onClick);

    /// <summary>
    /// Remove method on click callback
    /// </summary>
    /// <param name="onClick">method reference</param>
    void RemoveClickListener(UnityAction onClick);
}
