using Telletia.Unity.Common;
using UnityEngine;

/// <summary>
/// Handle 360 navigation pictures
/// </summary>
public class Navigation360Sky : StandardToggleObject
{
    #region Attributes

    /// <summary>
    /// Maps
    /// </summary>
    [SerializeField]
    private Navigation360Map[] maps;

    #endregion

    #region Properities

    /// <summary>
    /// Accessor on maps
    /// </summary>
    public Navigation360Map[] Maps { get { return maps; } }

    #endregion
}

/// <summary>
/// Serializable map
/// </summary>
[System.Serializable]
public class Navigation360Map
{
    #region Attributes

    [SerializeField]
    private string textureName;

    [SerializeField]
    private Renderer renderer;

    [SerializeField]
    private int materialIndex;

    #endregion

    #region Accessors

    /// <summary>
    /// Accessor on texture name
    /// </summary>
    public string TextureName { get { return textureName; } }

    /// <summary>
    /// Accessor on renderer
    /// </summary>
    public Renderer Renderer { get { return renderer; } }

    /// <summary>
    /// Accessor on material index in renderer
    /// </summary>
    public int MaterialIndex { get { return materialIndex; } }
    #endregion
}
