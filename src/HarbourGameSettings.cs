/*
 * Asset pairing string keys with icon sprites and holding a dictionary prefab; GetIcon searches
 * the serialized list, so each lookup is a linear scan.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HarbourGameSettings : ScriptableObject {

    [SerializeField]
    private GameObject dictionnary;

    [SerializeField]
    private List<HarbourGameIcon> icons;

    public GameObject Dictionary {
        get {
            return dictionnary;
        }
    }

    public Sprite GetIcon(string key) {
        // List.Find returns the first entry whose key matches, so with duplicate keys the earlier
        // one wins, and no match gives null.
        HarbourGameIcon icon = icons.Find(x => x.Key.Equals(key));
        return icon == null ? null : icon.Icon;
    }

}



[Serializable]
public class HarbourGameIcon {
    
    [SerializeField]
    private string key;
    [SerializeField]
    private Sprite icon;

    public string Key {
        get {
            return key;
        }
    }

    public Sprite Icon {
        get {
            return icon;
        }
    }
}
