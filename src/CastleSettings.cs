/*
 * Asset-based settings that expose one GameObject, assigned in the inspector, through the
 * read-only Dictionary property.
 */
using UnityEngine;

public class CastleSettings : ScriptableObject 
{
    #region Attributes
    [SerializeField]
    private GameObject dictionnary;
    #endregion

    #region Properties
    public GameObject Dictionary
    {
        get
        {
            return dictionnary;
        }
    }
    #endregion
}
