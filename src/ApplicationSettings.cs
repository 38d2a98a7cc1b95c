/*
 * Asset holding a name, a connection flag and a list of spots, of which only the spots are
 * exposed, each reduced to a serialized integer id.
 */
using System.Collections.Generic;
using UnityEngine;

public class ApplicationSettings : ScriptableObject
{
    #region Fields
    
    [SerializeField]
    private string name;

    [SerializeField]
    private bool isConnected;

    [SerializeField]
    private List<SpotData> spots;
    
    #endregion

    public List<SpotData> Spots
    {
        // Callers receive the stored list itself, not a copy.
        get { return spots; }
    }
}

[System.Serializable]
public class SpotData
{
    #region Fields

    [SerializeField]
    private int id;

    #endregion

    public int Id
    {
        get { return id; }
    }
}
