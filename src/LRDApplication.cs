using System.Collections.Generic;
using Telletia.Unity.Activity;
using UnityEngine;

public class LRDApplication : AbstractActivitiesApplication<ILRDActivity>
{
    #region Fields

    private const string DruidPrefKey = "druid_";

    [SerializeField]
    private UIBack uiBack;

    [SerializeField]
    private UILoading uiLoading;

    [SerializeField]
    private ApplicationSettings applicationSettings;

    [SerializeField]
    private bool connectToProductionServer;

    private static ApplicationSettings settings;

    private List<ILRDActivity> lrdActivities;

    #endregion

    public static int CurrentSpotId;

    #region AbstractActivitiesApplication

    protected override List<ILRDActivity> GetActivites()
    {
        lrdActivities = new List<ILRDActivity>
        {
            new LanguageActivity(),
            new SaveActivity(),
            new IntroActivity(),
            new ChurchActivity(),
            new CastleActivity()
        };
        return lrdActivities;
    }

    protected override int GetHomeActivityIndex()
    {
        return 0;
    }

    protected override void Initialize()
    {
        settings = applicationSettings;
        uiBack.BackWanted += OnBackWanted;
    }

    protected override void StateLoadingActivityBegin(object param)
    {
        uiLoading.On();
        base.StateLoadingActivityBegin(param);
    }

    protected override void StateLoadingActivityEnd()
    {
        base.StateLoadingActivityEnd();
        uiLoading.Off();
    }

    protected override void StateActivityBegin(object param)
    {
        ShowBack(lrdActivities[currentActivityIndex].HasBack());
        base.StateActivityBegin(param);
    }

    #endregion

    #region Overlays

    public void ShowBack(bool show)
    {
        if (show)
        {
            uiBack.On();
        }
        else
        {
            uiBack.Off();
        }
    }

    private void OnBackWanted()
    {
        if (lrdActivities[currentActivityIndex].HasBack())
        {
            GoToHomeActivity();
        }
    }

    public void OnDimensionsChange()
    {
        OnScreenOrientationChanged(Screen.orientation);
    }

    #endregion

    #region Progress

    public static bool IsDruidUnlocked(int spotId)
    {
        return PlayerPrefs.GetInt(DruidPrefKey + spotId, 0) == 1;
    }

    public static bool IsAllDruidUnlocked()
    {
        return settings.Spots.TrueForAll(spot => IsDruidUnlocked(spot.Id));
    }

    public static void ResetPrefs()
    {
        foreach (var spot in settings.Spots)
        {
            PlayerPrefs.DeleteKey(DruidPrefKey + spot.Id);
        }
        PlayerPrefs.Save();
    }

    #endregion
}
