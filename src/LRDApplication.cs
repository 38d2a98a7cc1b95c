/*
 * Runs the activities in a fixed list whose home is the Map, with each spot's activity placed
 * right after the Map in the order of the spots. It routes activity results, the menu and the back
 * button to activity changes, and shows the loading overlay during loads. Leaving a spot's
 * activity stores the spot's druid as unlocked in PlayerPrefs. The static progress helpers read
 * settings copied in Initialize, so they need Initialize to have run.
 */
using System.Collections.Generic;
using Telletia.Unity.Activity;
using Telletia.Unity.Utils;
using UnityEngine;

public class LRDApplication : AbstractActivitiesApplication<ILRDActivity>
{
    #region Fields

    /// <summary>
    /// The unlock key is this prefix followed by the spot id, stored as 1 when unlocked.
    /// </summary>
    private const string DruidPrefKey = "druid_";

    [SerializeField]
    private UIMenu uiMenu;

    [SerializeField]
    private UIBack uiBack;

    [SerializeField]
    private UILoading uiLoading;

    [SerializeField]
    private ApplicationSettings applicationSettings;

    [SerializeField]
    private bool connectToProductionServer;

    [SerializeField]
    private string mailServiceUrl;

    private MailController mailController;

    /// <summary>
    /// A static copy of the serialized settings, so the static progress methods can read the spots.
    /// </summary>
    private static ApplicationSettings settings;

    private List<ILRDActivity> lrdActivities;

    #endregion

    /// <summary>
    /// The spot chosen from the menu; the spot navigation looks up this id among the settings'
    /// spots.
    /// </summary>
    public static int CurrentSpotId;

    public static JSONDatas Data;

    #region AbstractActivitiesApplication

    /// <summary>
    /// The mail controller is built here, before the list, because RAGate takes it, and Initialize
    /// later subscribes to it.
    /// </summary>
    protected override List<ILRDActivity> GetActivites()
    {
        mailController = new MailController(mailServiceUrl);
        // The order matters: the activities after MapActivity line up with settings.Spots by
        // position, so the spot list and this list must agree.
        lrdActivities = new List<ILRDActivity>
        {
            new DownloadActivity(connectToProductionServer),
            new LanguageActivity(),
            new SaveActivity(),
            new IntroActivity(),
            new MapActivity(),
            new Navigation360Activity(),
            new MCQActivity(),
            new PuzzleActivity(),
            new MarketGameActivity(),
            new ChurchActivity(),
            new CastleActivity(),
            new RACastleActivity(),
            new RAGateActivity(mailController),
            new BonusActivity(this)
        };
        return lrdActivities;
    }

    protected override int GetHomeActivityIndex()
    {
        // The Map is home: index 4 in this list.
        return IndexOf<MapActivity>();
    }

    private int IndexOf<TActivity>() where TActivity : ILRDActivity
    {
        // The first activity of that type, or -1 when none is in the list.
        return lrdActivities.FindIndex(activity => activity is TActivity);
    }

    protected override void Initialize()
    {
        settings = applicationSettings;
        uiBack.BackWanted += OnBackWanted;
        uiMenu.MapWanted += OnMapWanted;
        uiMenu.LanguageWanted += OnLanguageWanted;
        uiMenu.SpotWanted += OnSpotWanted;
        uiMenu.SendingMailWanted += OnSendingMailWanted;
        mailController.SendingEnd += error => uiMenu.UpdateSendingMail();
        uiMenu.SetSpots(settings.Spots);
        uiMenu.UpdateSendingMail();
    }

    protected override void OnActivityResult(ActivityResultCode result)
    {
        switch (result)
        {
            case ActivityResultCode.GOTO_NEXT:
                // From the Map, next opens the current spot's activity; from anywhere else it
                // moves one step down the list.
                if (currentActivityIndex == GetHomeActivityIndex())
                {
                    GoToSpotActivity();
                }
                else
                {
                    GoToNextActivity();
                }
                break;
            case ActivityResultCode.GOTO_BONUS:
                GoToActivity(IndexOf<BonusActivity>());
                break;
            case ActivityResultCode.GOTO_MAP:
                GoToHomeActivity();
                break;
            default:
                base.OnActivityResult(result);
                break;
        }
    }

    // Leaving a spot's activity unlocks the spot's druid.
    protected override void OnActivityStop()
    {
        // For example, with the Map at 4, leaving index 5 gives position 0, the first spot;
        // indexes before the Map give a negative position and those past the spots fall outside,
        // so no druid changes.
        var position = currentActivityIndex - GetHomeActivityIndex() - 1;
        if (position >= 0 && position < settings.Spots.Count)
        {
            // Saved at once, so the unlock survives the application quitting.
            PlayerPrefs.SetInt(DruidPrefKey + settings.Spots[position].Id, 1);
            PlayerPrefs.Save();
        }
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
        // The menu shows from the Map onward and is hidden on the first screens (download,
        // language, save and intro), and hidden on Language too when it is opened from the menu.
        ShowMenu(currentActivityIndex >= GetHomeActivityIndex());
        ShowBack(lrdActivities[currentActivityIndex].HasBack());
        base.StateActivityBegin(param);
    }

    #endregion

    #region Overlays

    public void ShowMenu(bool show)
    {
        if (show)
        {
            uiMenu.On();
        }
        else
        {
            uiMenu.Off();
        }
    }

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
        // The back button does nothing in an activity without back.
        if (lrdActivities[currentActivityIndex].HasBack())
        {
            GoToHomeActivity();
        }
    }

    private void OnMapWanted()
    {
        uiMenu.Close();
        GoToHomeActivity();
    }

    private void OnLanguageWanted()
    {
        uiMenu.Close();
        GoToActivity(IndexOf<LanguageActivity>());
    }

    private void OnSpotWanted(int id)
    {
        uiMenu.Close();
        CurrentSpotId = id;
        GoToSpotActivity();
    }

    private void OnSendingMailWanted()
    {
        mailController.Start(MailsStackUtils.PopAll());
    }

    // The spot activities follow the Map in the order of the spots.
    private void GoToSpotActivity()
    {
        // For example, a spot at position 2 opens activity 4 + 1 + 2 = 7; an id missing from the
        // spots makes FindIndex -1, which lands on the Map itself.
        GoToActivity(GetHomeActivityIndex() + 1 + settings.Spots.FindIndex(spot => spot.Id == CurrentSpotId));
    }

    public void OnDimensionsChange()
    {
        OnScreenOrientationChanged(Screen.orientation);
    }

    #endregion

    #region Progress

    public static bool IsDruidUnlocked(int spotId)
    {
        // A missing key reads as 0, so a spot counts as locked until its activity has been left.
        return PlayerPrefs.GetInt(DruidPrefKey + spotId, 0) == 1;
    }

    public static bool IsAllDruidUnlocked()
    {
        // True only when every spot is unlocked; an empty spot list also gives true.
        return settings.Spots.TrueForAll(spot => IsDruidUnlocked(spot.Id));
    }

    public static void ResetPrefs()
    {
        foreach (var spot in settings.Spots)
        {
            // Only the keys of the spots in the current settings are removed.
            PlayerPrefs.DeleteKey(DruidPrefKey + spot.Id);
        }
        PlayerPrefs.Save();
    }

    #endregion
}
