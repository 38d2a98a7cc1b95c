// Scene stand-in for the Map: the MapSettingsContainer at REF_1 and the map UI with its spot button prefab, one
// druid per spot and a druid counter.
using System;
using System.Collections.Generic;
using Telletia.Unity.Activity;
using UnityEngine;

public static class MapScenes
{
    /// <summary>
    /// Each trigger is paired with layer 1 and the state it leads to, giving the spot button's
    /// Animator a pressed and a released state.
    /// </summary>
    public static RuntimeAnimatorController PressableController()
    {
        return new RuntimeAnimatorController { Triggers = { ["triggerPressed"] = (1, "statePressed"), ["triggerReleased"] = (1, "stateReleased") } };
    }

    [SceneBuilder("MapActivity")]
    static void Map()
    {
        // The same settings asset feeds both the container and the druid list below, so there is
        // one druid entry per spot.
        var settings = Resources.Load<MapSettings>("MapSettings");
        Stage.Build<MapSettingsContainer>(UIReferencedObjectIds.REF_1, container => Stage.Set(container, "mapSettings", settings));
        Stage.Build<UIMap>(UIReferencedObjectIds.UI_ACTIVITY, ui =>
        {
            var poi = Stage.Get<GameObject>(ui, "poiPrefab");
            // The spot prefab gets a RectTransform, a filled MapButton, a text under its label and
            // the pressable controller.
            poi.AddComponent<RectTransform>();
            var button = Stage.Add<MapButton>(poi);
            Stage.Fill(button);
            Stage.Add<TMPro.TextMeshProUGUI>(Stage.Get<I2.Loc.Localize>(button, "locLabel").gameObject);
            poi.GetComponent<Animator>().runtimeAnimatorController = PressableController();
            // ConvertAll keeps the spots' order, each spot getting one DruidItems that holds a
            // single MapDruid under the UI.
            Stage.Set(ui, "druidItems", settings.Spots.ConvertAll(spot =>
            {
                var items = new DruidItems();
                // The NONE id adds no ReferencedObject, so these druids cannot be looked up by id.
                Stage.Set(items, "druidItems", new[] { Stage.Build<MapDruid>(UIReferencedObjectIds.NONE, null, ui.transform) });
                return items;
            }));
            Stage.Set(ui, "druidCounters", new List<MapDruidCounter> { Stage.Build<MapDruidCounter>(UIReferencedObjectIds.NONE, null, ui.transform) });
            Stage.Button(ui.transform, "buttonBonus", ui.GoToBonus);
        });
    }
}
