/*
 * Scene component holding the MapSettings asset that MapActivity looks up by reference id, plus a
 * serializable group that turns a set of druid indicators on or off together.
 */
using System;
using UnityEngine;

public class MapSettingsContainer : MonoBehaviour {

    [SerializeField]
    private MapSettings mapSettings;

    public MapSettings MapSettings {
        get {
            return mapSettings;
        }
    }
}



[Serializable]
public class DruidItems {

    [SerializeField]
    private MapDruid[] druidItems;

    public void Unlock() {
        foreach (MapDruid item in druidItems) {
            item.On();
        }
    }

    public void Lock() {
        foreach (MapDruid item in druidItems) {
            item.Off();
        }
    }
}
