/*
 * Download screen driven by animator triggers, with one label for both the percentage and error
 * text. SetProgress moves to the progress state and shows a percentage, ShowError returns to idle
 * and shows the message, HideError goes back to progress, and Retry raises RetryWanted.
 */
#region Using
using TMPro;
using UnityEngine;
using Telletia.Unity.Common;
using Telletia.Unity.UI;
#endregion

public class UIDownload : UserInterface, IUserInterfaceDownload
{
    #region Constantes
    private const string TriggerIdle = "triggerIdle";
    private const string TriggerProgress = "triggerProgress";

    private const string StateIdle = "stateIdle";
    private const string StateProgress = "stateProgress";
    #endregion

    #region Attributes
    [SerializeField]
    private TextMeshProUGUI textProgress;
    #endregion
    #region Methods
    #region IUserInterfaceDownload
    #region Events
    public event System.Action RetryWanted;
    #endregion
    #region Events raisers
    protected virtual void OnRetryWanted()
    {
        if(RetryWanted != null)
        {
            RetryWanted();
        }
    }
    #endregion
    #region Events triggers
    public void Retry()
    {
        OnRetryWanted();
    }
    #endregion
    #region Methods
    public void SetProgress(float progress)
    {
        // The trigger is fired only when the animator is not already in the progress state, so
        // repeated calls do not keep setting it.
        if(!IsCurrentState(StateProgress))
        {
            SetTrigger(TriggerProgress);
        }

        // Exactly 1 shows "100%"; other values are scaled and rounded to at least two digits, for
        // example 0.456 gives "46%" and 0.05 gives "05%".
        if(progress == 1)
        {
            textProgress.text = "100%";
        }
        else
        {
            textProgress.text = (progress * 100).ToString("00") + "%";
        }
    }

    public void ShowError(string error)
    {
        SetTrigger(TriggerIdle);
        // The error text replaces the percentage in the same label until SetProgress writes to it
        // again.
        textProgress.text = error;
    }

    public void HideError()
    {
        SetTrigger(TriggerProgress);
    }
    #endregion
    #endregion
    #endregion
}
