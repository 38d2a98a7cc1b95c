/*
 * Menu screen driven by Animator triggers, with open/close, help and credits each on its own
 * layer, whose current states decide what Open, Close and the Go calls do. Map, language, mail and
 * spot choices are only raised as events for a controller. The mail count is read from
 * MailsStackUtils each time the menu opens. SetSpots rebuilds a portrait list and a landscape
 * layout split into left, right and center columns.
 */
using System;
using System.Collections.Generic;
using Telletia.Unity.UI;
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UIMenu : AdaptiveUserInterface, IUserInterfaceMenu
{
    #region Animator

    /// <summary>
    /// Trigger and state names must match the parameters and states of this screen's Animator
    /// controller.
    /// </summary>
    private const string TriggerOpen = "triggerOpen";
    private const string TriggerClose = "triggerClose";
    private const string TriggerHelpOn = "triggerHelpOn";
    private const string TriggerHelpOff = "triggerHelpOff";
    private const string TriggerCreditsOn = "triggerCreditsOn";
    private const string TriggerCreditsOff = "triggerCreditsOff";

    private const string StateOpened = "stateOpened";
    private const string StateClosed = "stateClosed";
    private const string StateHelpOn = "stateHelpOn";
    private const string StateHelpOff = "stateHelpOff";
    private const string StateCreditsOn = "stateCreditsOn";
    private const string StateCreditsOff = "stateCreditsOff";

    /// <summary>
    /// Animator layer indices used by the state queries below; each overlay is tested on its own
    /// layer.
    /// </summary>
    private const int LayerOpenClose = 1;
    private const int LayerHelp = 3;
    private const int LayerCredits = 4;

    #endregion

    #region Fields

    [SerializeField]
    private GameObject spotButtonPrefab;

    [SerializeField]
    private GameObject spotButtonPrefabSmartphoneLandscapeRight;

    [SerializeField]
    private GameObject spotButtonPrefabSmartphoneLandscapeLeft;

    [SerializeField]
    private GameObject spotButtonPrefabSmartphoneLandscapeCenter;

    [SerializeField]
    private Transform spotsLayout;

    [SerializeField]
    private Transform spotsLayoutSmartphoneLandscapeRight;

    [SerializeField]
    private Transform spotsLayoutSmartphoneLandscapeLeft;

    [SerializeField]
    private Transform spotsLayoutSmartphoneLandscapeCenter;

    [SerializeField]
    private TextMeshProUGUI textMailCount;

    [SerializeField]
    private GameObject btSendingMail;

    #endregion

    public event Action MapWanted;
    public event Action LanguageWanted;
    public event Action HelpWanted;
    public event Action CreditsWanted;
    public event Action SendingMailWanted;
    public event Action<int> SpotWanted;

    protected virtual void OnMapWanted()
    {
        var handler = this.MapWanted;
        if (handler != null)
        {
            handler();
        }
    }

    protected virtual void OnLanguageWanted()
    {
        var handler = this.LanguageWanted;
        if (handler != null)
        {
            handler();
        }
    }

    protected virtual void OnHelpWanted()
    {
        var handler = this.HelpWanted;
        if (handler != null)
        {
            handler();
        }
    }

    protected virtual void OnCreditsWanted()
    {
        var handler = this.CreditsWanted;
        if (handler != null)
        {
            handler();
        }
    }

    protected virtual void OnSendingMailWanted()
    {
        var handler = this.SendingMailWanted;
        if (handler != null)
        {
            handler();
        }
    }

    protected virtual void OnSpotWanted(int id)
    {
        var handler = this.SpotWanted;
        if (handler != null)
        {
            handler(id);
        }
    }

    public void GoToMap()
    {
        OnMapWanted();
    }

    public void GoToLanguage()
    {
        OnLanguageWanted();
    }

    /// <summary>
    /// Skipped while the help layer is already in its on state, so a repeated tap sets no extra
    /// trigger.
    /// </summary>
    public void GoToHelp()
    {
        if (!IsInHelp())
        {
            SetTrigger(TriggerHelpOn, true, true);
        }
    }

    public void GoToCredits()
    {
        if (!IsInCredits())
        {
            SetTrigger(TriggerCreditsOn, true, true);
        }
    }

    public void SendMail()
    {
        OnSendingMailWanted();
    }

    public void UpdateSendingMail()
    {
        // The mail button is shown only while at least one mail is queued.
        btSendingMail.SetActive(MailsStackUtils.GetMailsCount() > 0);
    }

    /// <summary>
    /// Opening also sends the help-off and credits-off triggers, so the menu always appears with
    /// both overlays closed, and it refreshes the mail count text and the mail button.
    /// </summary>
    public void Open()
    {
        SetTrigger(TriggerOpen, true, true);
        SetTrigger(TriggerHelpOff, true, true);
        SetTrigger(TriggerCreditsOff, true, true);

        textMailCount.text = string.Empty + MailsStackUtils.GetMailsCount();

        UpdateSendingMail();
    }   

    /// <summary>
    /// Closes the innermost layer first: from help or credits only that overlay closes and the menu
    /// stays open, so a second call is needed to close the menu itself.
    /// </summary>
    public void Close()
    {
        if (IsInHelp())
        {
            SetTrigger(TriggerHelpOff, true, true);
        }
        else if (IsInCredits())
        {
            SetTrigger(TriggerCreditsOff, true, true);
        }
        else
        {
            SetTrigger(TriggerClose, true, true);
        }
    }

    public void ToggleOpenClose()
    {
        // Because Close may shut only an overlay, toggling while help is shown leaves the menu
        // opened.
        if (IsOpened())
        {
            Close();
        }
        else
        {
            Open();
        }
    }

    private bool IsOpened()
    {
        return IsCurrentState(StateOpened, true, LayerOpenClose);
    }

    private bool IsInHelp()
    {
        return IsCurrentState(StateHelpOn, true, LayerHelp);
    }

    private bool IsInCredits()
    {
        return IsCurrentState(StateCreditsOn, true, LayerCredits);
    }

    /// <summary>
    /// An empty list leaves all four layouts empty; a null list throws once the clearing is done.
    /// </summary>
    public void SetSpots(List<SpotData> spots)
    {
        // DestroyImmediate is needed because Destroy is deferred to the end of the frame, so
        // childCount would never drop and these loops would never end.
        while (spotsLayout.childCount > 0)
        {
            DestroyImmediate(spotsLayout.GetChild(0).gameObject);
        }

        while (spotsLayoutSmartphoneLandscapeRight.childCount > 0)
        {
            DestroyImmediate(spotsLayoutSmartphoneLandscapeRight.GetChild(0).gameObject);
        }

        while (spotsLayoutSmartphoneLandscapeLeft.childCount > 0)
        {
            DestroyImmediate(spotsLayoutSmartphoneLandscapeLeft.GetChild(0).gameObject);
        }

        while (spotsLayoutSmartphoneLandscapeCenter.childCount > 0)
        {
            DestroyImmediate(spotsLayoutSmartphoneLandscapeCenter.GetChild(0).gameObject);
        }

        // Landscape buttons alternate between the left and right columns, starting on the left.
        var isLeft = true;

        foreach (var spot in spots)
        {
            // Copying the id into a local lets each click handler keep the id of its own spot.
            var idSpot = spot.Id;
            // Ids below 10 get a leading zero: id 7 gives "spot_07_name", id 12 gives
            // "spot_12_name".
            var term = (spot.Id < 10 ? "spot_0" : "spot_") + spot.Id + "_name";

            {
                // The portrait layout gets one button per spot, in list order.
                GameObject go = GameObject.Instantiate(spotButtonPrefab, spotsLayout, false);
                // Each new button is reset to no rotation, the parent's origin and unit scale.
                go.transform.localEulerAngles = Vector3.zero;
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = Vector3.one;

                go.GetComponentInChildren<Localize>().SetTerm(term);
                go.GetComponentInChildren<Button>().onClick.AddListener(() => { OnSpotWanted(idSpot); });
            }

            {
                GameObject go =
                    isLeft
                        ? GameObject.Instantiate(spotButtonPrefabSmartphoneLandscapeLeft, spotsLayoutSmartphoneLandscapeLeft, false)
                        : GameObject.Instantiate(spotButtonPrefabSmartphoneLandscapeRight, spotsLayoutSmartphoneLandscapeRight, false);
                go.transform.localEulerAngles = Vector3.zero;
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = Vector3.one;

                go.GetComponentInChildren<Localize>().SetTerm(term);
                go.GetComponentInChildren<Button>().onClick.AddListener(() => { OnSpotWanted(idSpot); });

                // Every left button also adds a center entry that has no term and no click
                // listener; with five spots, left holds the first, third and fifth, right holds
                // the second and fourth, and center holds three entries.
                if (isLeft)
                {
                    GameObject goCenter = GameObject.Instantiate(spotButtonPrefabSmartphoneLandscapeCenter, spotsLayoutSmartphoneLandscapeCenter, false);
                    goCenter.transform.localEulerAngles = Vector3.zero;
                    goCenter.transform.localPosition = Vector3.zero;
                    goCenter.transform.localScale = Vector3.one;
                }
            }

            isLeft = !isLeft;
        }
    }
}
