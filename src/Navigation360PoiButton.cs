using Telletia.Unity.UI;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Button to show 360 navigation interested point
/// </summary>
public class Navigation360PoiButton : PressableToggleButton, INavigation360PoiButton
{
    #region Private attributes

    /// <summary>
    /// Position pivot
    /// </summary>
    [SerializeField]
    private Transform pivot;

    #endregion

    #region INavigation360PoiButton

    /// <summary>
    /// Set normalized screen poition
    /// </summary>
    /// <param name="v2Position">normalized screen position</param>
    public virtual void SetNormalizedPosition(Vector2 v2Position)
    {
        pivot.localRotation = Quaternion.Euler(new Vector3(180 * v2Position.y, 360 * v2Position.x, pivot.localRotation.eulerAngles.z));
    }

    /// <summary>
    /// Fill daat in button
    /// </summary>
    /// <param name="name">point name</param>
    public void SetData(string name)
    {
    }

    /// <summary>
    /// Add method on click callback
    /// </summary>
    /// <param name="onClick">method reference</param>
    public void AddClickListener(UnityAction onClick)
    {
        Click += onClick;
    }

    /// <summary>
    /// Remove method on click callback
    /// </summary>
    /// <param name="onClick">method reference</param>
    public void RemoveClickListener(UnityAction onClick)
    {
        Click -= onClick;
    }

    #endregion

    #region StandardToggleObject

    public override void On()
    {
        base.On();
    }

    public bool IsOn()
    {
        return IsOn(true);
    }

    public bool IsOff()
    {
        return IsOff(true);
    }
    #endregion
}
