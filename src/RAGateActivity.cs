/*
 * Runs the AR gate scene. Once its scenes load it looks up the knight controller, the gate object,
 * the capture component and the screenshot screen, and it reacts to their events only between
 * OnStateRunBegin and OnStateRunEnd. Playing the animation makes the knights fight and hides the
 * gate, and calibration undoes both. A screenshot request hides the canvases, captures the screen
 * and opens the preview. Sending moves a small state graph into the sending state, which mails the
 * capture as a PNG and leaves that state when the mail controller reports the end.
 */
using UnityEngine;
using Telletia.Unity.Common;
using Telletia.Unity.Activity;
using Telletia.Unity.Utils;
using UnityEngine.Networking;
using System;

public class RAGateActivity : AbstractRAActivity<IUserInterfaceRAGate>
{
    /// <summary>
    /// The name.
    /// </summary>
    private const string Name = "RAGateActivity";

    /// <summary>
    /// The name of the model scene.
    /// </summary>
    private const string ModelName = "GateModel";

    /// <summary>
    /// The name of the term of the calibration instructions.
    /// </summary>
    private const string TermCalibration = "ra_calibration_tutorial";

    /// <summary>
    /// The name of the term of the AR instructions.
    /// </summary>
    private const string TermRA = "raGate_tutorial";

    /// <summary>
    /// Instruction term shown in place of the AR instructions once the fight animation has been
    /// asked for.
    /// </summary>
    private const string TermPhoto = "raGate_photo_tutorial";

    /// <summary>
    /// La référence du controlleur
    /// </summary>
    private RAGateKnightController knightsController;

    /// <summary>
    /// La références des références des gates
    /// </summary>
    private StandardToggleObject gate;

    /// <summary>
    /// Ref vers le controlleur de screenshot
    /// </summary>
    private CaptureAndSave screenshotController;

    /// <summary>
    /// Screenshot preview and mail screen; it is only assigned in OnScenesLoaded.
    /// </summary>
    private IUserInterfaceRAGateScreenshot uiScreenshot;

    /// <summary>
    /// Holds at most the sending state; it is advanced every run frame and stopped at run end or
    /// when the mail controller reports the end.
    /// </summary>
    private StateGraph graphSendingScreenshot;
    private State stateSendingScreenshot;
    /// <summary>
    /// Last captured texture, kept for sending and cleared on unload.
    /// </summary>
    private Texture2D currentScreenshot;

    private const string SendingMailUrl = "https://photos.example/services/sendPhoto.php";

    private UnityWebRequest sendingWebRequest;
    /// <summary>
    /// StateSendingBegin subscribes to its SendingEnd event and StateSendingEnd removes that
    /// subscription.
    /// </summary>
    private MailController mailController;

	/// <summary>
	/// Gets the name of the model scene.
	/// </summary>
	/// <value>The name of the model scene.</value>
	protected override string ModelSceneName {
		get {
			return ModelName;
		}
	}

	/// <summary>
	/// Gets the name of the scene.
	/// </summary>
	/// <value>The name of the scene.</value>
	protected override string SceneName {
		get {
			return Name;
		}
	}

	/// <summary>
	/// Gets the term of the instructions calibration.
	/// </summary>
	/// <value>The term instructions calibration.</value>
	protected override string TermInstructionsCalibration {
		get {
			return TermCalibration;
		}
	}

	/// <summary>
	/// Gets the term of the instructions A.
	/// </summary>
	/// <value>The term instructions RA.</value>
	protected override string TermInstructionsRA {
		get {
			return TermRA;
		}
	}

    #region Constructors

    /// <summary>
    /// The sending state is built once here and reused for every send request, with begin, update
    /// and end callbacks.
    /// </summary>
    public RAGateActivity(MailController mailController)
    {
        this.mailController = mailController;

        graphSendingScreenshot = new StateGraph();

        stateSendingScreenshot = new State(string.Empty,
            StateSendingBegin,
            StateSendingUpdate,
            StateSendingEnd,
            null);
    }

    #endregion

    #region Overriden Methods

    /// <summary>
    /// Resolves the knights, the gate, the capture component and the screenshot interface by their
    /// reference ids, then lets the base finish.
    /// </summary>
    protected override void OnScenesLoaded()
    {
        knightsController = GetComponent<RAGateKnightController>(UIReferencedObjectIds.REF_4);

        gate = GetComponent<StandardToggleObject>(UIReferencedObjectIds.REF_5);

        screenshotController = GetComponent<CaptureAndSave>(UIReferencedObjectIds.REF_9);

        uiScreenshot = GetInterface<IUserInterfaceRAGateScreenshot>(UIReferencedObjectIds.UI_1);

        base.OnScenesLoaded();
    }

    /// <summary>
    /// Drops the reference to the last capture so the texture is not held after the scenes unload.
    /// </summary>
    protected override void OnScenesUnloaded()
    {
        currentScreenshot = null;
        base.OnScenesUnloaded();
    }

    /// <summary>
    /// Each subscription here has a matching removal in OnStateRunEnd; the capture listener events
    /// are static, so without that removal this instance would keep receiving captures.
    /// </summary>
    protected override void OnStateRunBegin()
    {
        uiGeneric.AnimationWanted += OnAnimationWanted;
        uiGeneric.ScreenshotWanted += OnScreenshotWanted;

        CaptureAndSaveEventListener.onError += OnScreenshotError;
        CaptureAndSaveEventListener.onSuccess += OnScreenshotSuccess;
        CaptureAndSaveEventListener.onScreenShotInvoker += OnScreenShotGenerated;

        uiScreenshot.BackWanted += OnScreenshotCloseWanted;
        uiScreenshot.SendWanted += OnScreenshotSendWanted;
        uiScreenshot.SaveWanted += OnScreenshotSaveWanted;
        uiScreenshot.RetryWanted += OnScreenshotRetryWanted;

        base.OnStateRunBegin();
    }

    /// <summary>
    /// Advances the sending graph, then, outside calibration, drives the play button from the
    /// knights: it is off while no knight is in an idle state and on otherwise.
    /// </summary>
    protected override void OnStateRunUpdate()
    {
        base.OnStateRunUpdate();

        graphSendingScreenshot.Update();

        if (!isCalibrationActive)
        {
            uiGeneric.SetPlayingState(!knightsController.IsIdle());
        }
    }

    /// <summary>
    /// Stops the sending graph before removing the handlers added in OnStateRunBegin.
    /// </summary>
    protected override void OnStateRunEnd()
    {
        graphSendingScreenshot.StopState();

        uiGeneric.AnimationWanted -= OnAnimationWanted;
        uiGeneric.ScreenshotWanted -= OnScreenshotWanted;

        CaptureAndSaveEventListener.onError -= OnScreenshotError;
        CaptureAndSaveEventListener.onSuccess -= OnScreenshotSuccess;
        CaptureAndSaveEventListener.onScreenShotInvoker -= OnScreenShotGenerated;

        uiScreenshot.BackWanted -= OnScreenshotCloseWanted;
        uiScreenshot.SendWanted -= OnScreenshotSendWanted;
        uiScreenshot.SaveWanted -= OnScreenshotSaveWanted;
        uiScreenshot.RetryWanted -= OnScreenshotRetryWanted;

        base.OnStateRunEnd();
    }

    /// <summary>
    /// Appelé quand on necessite de jouer les animations
    /// </summary>
    private void OnAnimationWanted()
    {
        // Starts the fight on all knights, hides the gate and switches to the photo instructions.
        knightsController.Fight();
        gate.Off();

        uiInstructions.On(TermPhoto);
    }

    /// <summary>
    /// Appelé lors de l'écran de calibration
    /// </summary>
    protected override void UpdateCalibrationState()
    {
        // Calibration shows the gate again and puts the knights back to idle, undoing
        // OnAnimationWanted.
        base.UpdateCalibrationState();
        gate.On();
        knightsController.Idle();
    }

    #endregion

    #region ScreenShot Methods

    /// <summary>
    /// Affects every canvas except camera-space ones, so the capture shows the scene without the
    /// overlay UI; hide = false enables all of those canvases, including any that were off before.
    /// </summary>
    private void HideAllUIs(bool hide)
    {
        foreach (var canvas in FindObjectsOfType<Canvas>())
        {
            if (canvas.renderMode != RenderMode.ScreenSpaceCamera)
            {
                canvas.enabled = !hide;
            }
        }
    }
    


    /// <summary>
    /// The canvases hidden here come back in the error, success or generated handler.
    /// </summary>
    private void OnScreenshotWanted()
    {
        HideAllUIs(true);
        screenshotController.GetFullScreenShot();
    }

    private void OnScreenshotRetryWanted()
    {
        uiScreenshot.GoToMail();
    }
    

	/// <summary>
	/// Both capture outcomes restore the canvases hidden by OnScreenshotWanted.
	/// </summary>
	private void OnScreenshotError (string error)
	{
        Debug.Log("Error : " + error);
        HideAllUIs(false);
    }

	private void OnScreenshotSuccess (string msg)
	{
        Debug.Log("Success : " + msg);
        HideAllUIs(false);
    }

    /// <summary>
    /// Keeps the texture for sending, restores the UI, opens the screenshot screen on the preview,
    /// then releases unused assets.
    /// </summary>
    private void OnScreenShotGenerated (Texture2D tex2D)
	{
        currentScreenshot = tex2D;

        HideAllUIs(false);

		uiScreenshot.On ();
        uiScreenshot.GoToPreview(tex2D);

        Resources.UnloadUnusedAssets();
	}

	private void OnScreenshotCloseWanted()
	{
        uiScreenshot.Off();
    }

    /// <summary>
    /// Packs name and mail into the two-element array that StateSendingBegin reads back by index.
    /// </summary>
    private void OnScreenshotSendWanted(string name, string mail)
    {
        graphSendingScreenshot.ChangeState(stateSendingScreenshot, new string[] { name, mail });
    }

    private void OnScreenshotSaveWanted()
	{
        uiScreenshot.GoToMail();
    }

    /// <summary>
    /// Encodes the kept capture as PNG, then Base64, and starts one mail with it; a capture must
    /// exist, as currentScreenshot is dereferenced here.
    /// </summary>
    private void StateSendingBegin(object param)
    {
        string [] nameAndMail = param as string[];

        mailController.Start(new Mail[] { new Mail(nameAndMail[0], nameAndMail[1], Convert.ToBase64String(currentScreenshot.EncodeToPNG())) });
        mailController.SendingEnd += OnSendingMailEnd;
    }

    
	private void StateSendingUpdate()
    {
    }
    

    /// <summary>
    /// Leaves the sending state, then shows the error page on failure or closes the screenshot
    /// screen on success.
    /// </summary>
    private void OnSendingMailEnd(bool error)
    {
        graphSendingScreenshot.StopState();
        if (error)
            uiScreenshot.GoToError();
        else
            OnScreenshotCloseWanted();
    }

    /// <summary>
    /// Removes the subscription added in StateSendingBegin, so a later send does not call
    /// OnSendingMailEnd twice.
    /// </summary>
    private void StateSendingEnd()
    {
        mailController.SendingEnd -= OnSendingMailEnd;
    }

    #endregion
}
