using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Navigation360 settings
/// </summary>
public class Navigation360Settings : ScriptableObject
{
    #region Attributes

    /// <summary>
    /// Base texture name
    /// </summary>
    [SerializeField]
    private string name;

    /// <summary>
    /// Interested point list
    /// </summary>
    [SerializeField]
    private List<Navigation360PoiSettings> pois;

    /// <summary>
    /// Label of 360 naviagtion settings
    /// </summary>
    [SerializeField]
    private string label;

    /// <summary>
    /// Mapping method
    /// </summary>
    [SerializeField]
    private Navigation360MappingMethod mappingMethod;

    /// <summary>
    /// Media type
    /// </summary>
    [SerializeField]
    private Navigation360MediaType mediaType;

    /// <summary>
    /// Define is texture is stereoscopic
    /// </summary>
    [SerializeField]
    private bool isStereoscopic;

    /// <summary>
    /// Audio clip
    /// </summary>
    [SerializeField]
    private AudioClip audioClip;

    /// <summary>
    /// Dictionary
    /// </summary>
    [SerializeField]
    private GameObject dictionnary;
    #endregion

    #region Accessor

    /// <summary>
    /// Accessor on base texture name
    /// </summary>
    public string Name { get { return name; } }

    /// <summary>
    /// Accessor on 360 navigation settings label
    /// </summary>
    public string Label { get { return label; } }

    /// <summary>
    /// Accessor on Interested point list
    /// </summary>
    public List<Navigation360PoiSettings> Pois { get { return pois; } }

    /// <summary>
    /// Accessor on mapping method
    /// </summary>
    public Navigation360MappingMethod MappingMethod { get { return mappingMethod; } }

    /// <summary>
    /// Accessor on media type
    /// </summary>
    public Navigation360MediaType MediaType { get { return mediaType; } }

    /// <summary>
    /// Accessor on texture's stereoscopy
    /// </summary>
    public bool IsStereoscopic { get { return isStereoscopic; } }

    /// <summary>
    /// Accessor on Audio clip
    /// </summary>
    public AudioClip AudioClip { get { return audioClip; } }

    /// <summary>
    /// Accessor on Dictionary
    /// </summary>
    public GameObject Dictionary { get { return dictionnary; } }
    #endregion
}

/// <summary>
/// Ipoi for navigation360 poi Object
/// </summary>
[System.Serializable]
public class Navigation360PoiSettings
{
    #region Attributes
    /// <summary>
    /// Poi Name
    /// </summary>
    [SerializeField]
    private string name;

    /// <summary>
    /// Poi position
    /// </summary>
    [SerializeField]
    private Vector2 position;
    #endregion

    #region Accessors
    /// <summary>
    /// Accessor on Poi name
    /// </summary>
    public string Name { get { return name; } }

    /// <summary>
    /// Accessor on Poi position
    /// </summary>
    public Vector2 Position { get { return position; } }
    #endregion
}
