/*
 * Map screen. After its scenes load, it takes MapSettings from a referenced container and chooses
 * the GPS sensor. While running, it streams location updates to the UI and listens for spot and
 * bonus requests. Run end disposes the location subscription and detaches both handlers, so
 * updates stop once the screen leaves the run state.
 */
using DradaTia;
using Telletia.Unity.Activity;
using System;
using UniRx;
using UnityEngine;

public class MapActivity : AbstractAdaptiveUserInterfaceActivity<IUserInterfaceMap>, ILRDActivity {

    private const string Name = "MapActivity";

    #region implemented abstract members of AbstractActivity
    protected override string GetSceneName() {
        return Name;
    }

    protected virtual void OnSpotWanted(int id) {
        // The chosen spot id is stored application-wide before GOTO_NEXT, so the next activity can
        // read it.
        LRDApplication.CurrentSpotId = id;
        OnUIResult(ActivityResultCode.GOTO_NEXT);
    }
    protected virtual void OnBonusWanted() {
        // Bonus requests are ignored until every druid is unlocked.
        if (LRDApplication.IsAllDruidUnlocked())
            OnUIResult(ActivityResultCode.GOTO_BONUS);
    }

    private IObservableLocationSensor locationSensors;
    private IDisposable locationSensorSubscription;

    private MapSettings mapSettings;
    private LRDApplication application;

    #endregion
    #region implemented abstract members of AbstractMiniGameActivity
    protected override void OnScenesLoaded() {
        base.OnScenesLoaded();
        mapSettings = GetComponent<MapSettingsContainer>(UIReferencedObjectIds.REF_1).MapSettings;
        locationSensors = BestSensors.GPS;
    }

    protected override void OnScenesUnloaded() {
        base.OnScenesUnloaded();
    }

    protected override void OnStateRunBegin() {
        base.OnStateRunBegin();
        // Subscribe sends each new Location to OnLocationUpdate; keeping the IDisposable is what
        // allows the stream to be stopped at run end.
        locationSensorSubscription = locationSensors.Subscribe(OnLocationUpdate);
        uiGeneric.SpotWanted += OnSpotWanted;
        uiGeneric.BonusWanted += OnBonusWanted;
        uiGeneric.SetData(mapSettings);
    }

    
    protected override void OnStateRunEnd() {
        base.OnStateRunEnd();
        locationSensorSubscription.Dispose();
        uiGeneric.BonusWanted -= OnBonusWanted;
        uiGeneric.SpotWanted -= OnSpotWanted;
    }

    private void OnLocationUpdate(Location location) {
        uiGeneric.SetLocation(location);
    }

    public bool HasBack() {
        return false;
    }
    #endregion
}
