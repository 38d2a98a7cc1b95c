/*
 * Drives the screenshot screen through animator states on one layer: a capture preview, a mail
 * form and an error page. Each is reached by a trigger that is set only when that state is not
 * already current. Button methods raise events for the activity to handle. Send raises its event
 * only when name and mail both have more than one character, and Update keeps the send button's
 * interactability in step with that rule while the mail form is showing.
 */
using Telletia.Unity.UI;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UIRAGateScreenshot : AdaptiveUserInterface, IUserInterfaceRAGateScreenshot
{
    #region Fields

    private const string TriggerPreview = "triggerPreview";
    private const string TriggerMail = "triggerMail";

	private const string TriggerError = "triggerError";

    private const string StatePreviewName = "statePreview";
    private const string StateMailName = "stateMail";
	private const string StateErrorName = "stateError";

    [SerializeField]
    private TMP_InputField nameField;

    [SerializeField]
    private TMP_InputField mailField;

    [SerializeField]
    private RawImage previewContainer;

    [SerializeField]
    private Button sendButton;

    /// <summary>
    /// Animator layer holding the preview, mail and error states.
    /// </summary>
    private const int LayerMailPreview = 2;
    #endregion

    #region Events

    public event System.Action BackWanted;
    public event System.Action SaveWanted;
    public event System.Action<string, string> SendWanted;
    public event System.Action RetryWanted;

    #endregion

    #region Public Methods

    public void Back()
    {
        OnBackWanted();
    }

    public void Save()
    {
        OnSaveWanted();
    }

    public void Send()
    {
        if(IsFieldsValid())
            OnSendWanted(nameField.text, mailField.text);
    }

    public void Retry()
    {
        OnRetryWanted();
    }

    public void GoToPreview(Texture2D texture)
    {
        previewContainer.texture = texture;
        // Fits the preview to the capture's proportions; for example, a 1920 by 1080 capture gives
        // a ratio of about 1.78.
        previewContainer.GetComponent<AspectRatioFitter>().aspectRatio = (float)texture.width / (float)texture.height;
        
        if(!IsCurrentState(StatePreviewName, layer : LayerMailPreview))
            SetTrigger(TriggerPreview, true, true);
    }

    public void GoToMail()
    {
        if (!IsCurrentState(StateMailName, layer: LayerMailPreview))
            SetTrigger(TriggerMail, true, true);
    }

	public void GoToError()
	{
		if (!IsCurrentState (StateErrorName, layer: LayerMailPreview))
			SetTrigger (TriggerError, true, true);
	}

    #endregion

    #region Private Methods

    private void OnBackWanted()
    {
        if (BackWanted != null)
            BackWanted();
    }

    private void OnSaveWanted()
    {
        if (SaveWanted != null)
            SaveWanted();
    }

    private void OnRetryWanted()
    {
        if (RetryWanted != null)
            RetryWanted();
    }

    private void OnSendWanted(string name, string mail)
    {
        if (SendWanted != null)
            SendWanted(name, mail);
    }

    #endregion

    #region Private

    /// <summary>
    /// Requires at least two characters in each field: "ab" passes, while "a" or an empty field
    /// fails.
    /// </summary>
    private bool IsFieldsValid()
    {
        return ((nameField.text != null) && (nameField.text.Length > 1) &&
            (mailField.text != null) && (mailField.text.Length > 1));
    }

    protected virtual void Update()
    {
        if (IsCurrentState(StateMailName, layer: LayerMailPreview))
            sendButton.interactable = IsFieldsValid();
    }

    #endregion

    #region Overriden Methods

    /// <summary>
    /// Besides the base pause, blocks input on every canvas group while paused and restores it on
    /// resume.
    /// </summary>
    public override void Pause(bool bPause)
    {
        base.Pause(bPause);

        foreach(var group in canvasGroups)
        {
            group.interactable = !bPause;
        }
    }

    #endregion
}
