/*
 * Runs a bonus flow as a small state machine inside the activity's run phase. It starts on a place
 * choice. From there it goes to a device choice when the cardboard camera is supported and the
 * device is not a tablet, or straight to a 360 view otherwise. The device choice leads either to a
 * tutorial and then the cardboard view, or to the 360 view. Each sub-state's begin callback
 * subscribes one UI event and turns that interface on, and its end callback undoes both, so each
 * handler is live only while its state runs. The cardboard and 360 states share oldSleepTimeout to
 * restore the screen sleep setting when they end.
 */
using System;
using Telletia.Unity.Activity;
using Telletia.Unity.Common;

public class BonusActivity : AbstractScenesActivity<UIReferencedObject, UIReferencedObjectIds>, ILRDActivity
{
    private const string Name = "BonusActivity";
    private IUserInterfaceBonus uiBackground;
    private IUserInterfaceBonusPlace uiPlaces;
    private IUserInterfaceBonusDevices uiDevices;
    private IUserInterfaceBonusTutorial uiTutorial;
    private IUserInterfaceBonusCardboard uiCardboard;
    private IUserInterfaceNavigation360Camera ui360;
    private CardboardCamera cameraCardboard;
    private Navigation360Camera camera360;
    private UnityEngine.Video.VideoPlayer videoPlayer;
    private StateGraph specificStateGraph;
    private State statePlace;
    private State stateDevice;
    private State stateTutorial;
    private State stateCardboard;
    private State state360;
    private LRDApplication application;
    /// <summary>
    /// Written at the start of the cardboard or 360 state and written back to Screen.sleepTimeout
    /// at its end; it holds -1 until one of those states first begins.
    /// </summary>
    private int oldSleepTimeout = -1;

    public BonusActivity(LRDApplication application)
    {
        this.application = application;
      
        // Each sub-state gets only begin and end callbacks; its name is empty and the other two
        // slots are null.
        specificStateGraph = new StateGraph();
        statePlace = new State(String.Empty, StatePlaceBegin, null, StatePlaceEnd, null);
        stateDevice = new State(String.Empty, StateDeviceBegin, null, StateDeviceEnd, null);
        stateTutorial = new State(String.Empty, StateTutorialBegin, null, StateTutorialEnd, null);
        stateCardboard = new State(String.Empty, StateCardboardBegin, null, StateCardboardEnd, null);
        state360 = new State(String.Empty, State360Begin, null, State360End, null);
    }

    protected override string[] GetScenesName()
    {
        return new string[] { Name };
    }

    public bool HasBack()
    {
        return true;
    }

    protected override void OnScenesLoaded()
    {
        // The interface and component fields stay null until the scenes load, so no sub-state
        // callback can work before this method has run.
        uiBackground = GetInterface<IUserInterfaceBonus>(UIReferencedObjectIds.UI_ACTIVITY);
        uiPlaces = GetInterface<IUserInterfaceBonusPlace>(UIReferencedObjectIds.UI_5);
        uiDevices = GetInterface<IUserInterfaceBonusDevices>(UIReferencedObjectIds.UI_1);
        uiTutorial = GetInterface<IUserInterfaceBonusTutorial>(UIReferencedObjectIds.UI_2);
        uiCardboard = GetInterface<IUserInterfaceBonusCardboard>(UIReferencedObjectIds.UI_3);
        ui360 = GetInterface<IUserInterfaceNavigation360Camera>(UIReferencedObjectIds.UI_4);
        camera360 = this.GetComponent<Navigation360Camera>(UIReferencedObjectIds.REF_2);
        cameraCardboard = this.GetComponent<CardboardCamera>(UIReferencedObjectIds.REF_1);
        videoPlayer = GetComponent<UnityEngine.Video.VideoPlayer>(UIReferencedObjectIds.REF_3);

        // Both cameras start inactive; the cardboard and 360 states switch their camera on only
        // while that state runs.
        camera360.gameObject.SetActive(false);
        cameraCardboard.gameObject.SetActive(false);
    }

	protected override void OnScenesUnloaded()
    {

    }

    protected override void OnStateLoadingBegin()
    {
        base.OnStateLoadingBegin();
        // Loading and loading end both pass (false, true), and unloading end passes (true, true),
        // so the orientation setting used here is switched back once the activity unloads.
        ApplicationUtils.SetScreenOrientation(false, true);
    }

    protected override void OnStateLoadingEnd()
    {
        base.OnStateLoadingEnd();
        ApplicationUtils.SetScreenOrientation(false, true);
    }

    protected override void OnStateUnloadingEnd()
    {
        base.OnStateUnloadingEnd();
        ApplicationUtils.SetScreenOrientation(true, true);
    }

    protected override void OnStateRunBegin()
    {
        // The run phase always opens on the place choice; later states are reached only through
        // the UI handlers below.
        specificStateGraph.ChangeState(statePlace);
    }

    protected override void OnStateRunUpdate()
    {

    }

    protected override void OnStateRunEnd()
    {
        // Stops whichever sub-state is active when the run phase ends, before the exit phase turns
        // the interfaces off.
        specificStateGraph.StopState();
    }

    protected override void OnStateExitBegin()
    {
        // All six interfaces are turned off, whichever ones the last sub-state had turned on.
        uiBackground.Off();
        ui360.Off();
        uiCardboard.Off();
        uiTutorial.Off();
        uiDevices.Off();
        uiPlaces.Off();
    }

    protected override void OnStateExitUpdate()
    {
        // Polled on every exit update, so OnExitEnd is reached only once every interface reports
        // off, letting them finish turning off first.
        if (uiBackground.IsOff() && ui360.IsOff() && uiCardboard.IsOff() && uiTutorial.IsOff() && uiDevices.IsOff() && uiPlaces.IsOff())
        {
            OnExitEnd();
        }
    }

    protected override void OnStateExitEnd()
    {

    }

    /// <summary>
    /// For example, here = true on a phone with cardboard support goes to the device choice, the
    /// same on a tablet goes to the 360 view, and here = false ends the activity with GOTO_MAP.
    /// </summary>
    private void OnPlaceWanted(bool here)
    {
        if (here)
        {
            if (cameraCardboard.IsSupported() && !ApplicationUtils.IsTablet())
            {
                specificStateGraph.ChangeState(stateDevice);
            }
            else
            {
                specificStateGraph.ChangeState(state360);
            }
        }
        else
        {
            ReachResult(ActivityResultCode.GOTO_MAP);
        }
    }

    private void OnDeviceWanted(bool cardboard)
    {
        // true leads to the tutorial, whose next event then opens the cardboard view; false goes
        // straight to the 360 view.
        specificStateGraph.ChangeState(cardboard ? stateTutorial : state360);
    }

    private void OnTutorialNextWanted()
    {
        specificStateGraph.ChangeState(stateCardboard);
    }

    private void OnCardboardNextWanted()
    {
        ReachResult(ActivityResultCode.GOTO_NEXT);
    }

    private void OnToggleMode360Wanted()
    {
        Navigation360CameraMode newMode;
        // Swaps GYRO and TOUCH; any other mode returns without changes, so the camera and the UI
        // indicator are only ever updated together.
        switch (camera360.GetMode())
        {
            case Navigation360CameraMode.GYRO:
                newMode = Navigation360CameraMode.TOUCH;
                break;
            case Navigation360CameraMode.TOUCH:
                newMode = Navigation360CameraMode.GYRO;
                break;
            default:
                return;
        }
        // The camera mode and the UI indicator are set one after the other so they stay in step.
        camera360.SetMode(newMode);
        ui360.SetCameraMode(newMode);
    }

    private void StatePlaceBegin(object param)
    {
        uiBackground.On();
        // The handler is added here and removed in StatePlaceEnd; if begin ran twice without end,
        // it would be added twice and fire twice per event.
        uiPlaces.PlaceWanted += OnPlaceWanted;
        uiPlaces.On();
    }

    private void StatePlaceEnd()
    {
        uiBackground.Off();
        uiPlaces.PlaceWanted -= OnPlaceWanted;
        uiPlaces.Off();
    }

    private void StateDeviceBegin(object param)
    {
        uiBackground.On();
        uiDevices.DeviceWanted += OnDeviceWanted;
        uiDevices.On();
    }

    private void StateDeviceEnd()
    {
        uiBackground.Off();
        uiDevices.DeviceWanted -= OnDeviceWanted;
        uiDevices.Off();
    }

    private void StateTutorialBegin(object param)
    {
        uiBackground.On();
        uiTutorial.NextWanted += OnTutorialNextWanted;
        uiTutorial.On();
    }

    private void StateTutorialEnd()
    {
        uiBackground.Off();
        uiTutorial.NextWanted -= OnTutorialNextWanted;
        uiTutorial.Off();
    }

    private void StateCardboardBegin(object param)
    {
        // The menu and back button are hidden only for the cardboard view.
        application.ShowMenu(false);
        application.ShowBack(false);

        // The current setting is saved before NeverSleep is forced, so StateCardboardEnd can put
        // it back.
        oldSleepTimeout = UnityEngine.Screen.sleepTimeout;
        UnityEngine.Screen.sleepTimeout = UnityEngine.SleepTimeout.NeverSleep;
        // The camera object is made active before its run starts, and StateCardboardEnd stops it
        // before deactivating it, in the reverse order.
        cameraCardboard.gameObject.SetActive(true);
        cameraCardboard.StartRunning();
        uiCardboard.NextWanted += OnCardboardNextWanted;
        uiCardboard.On();
        videoPlayer.Play();
    }

    private void StateCardboardEnd()
    {
        cameraCardboard.StopRunning();
        cameraCardboard.gameObject.SetActive(false);
        uiCardboard.NextWanted -= OnCardboardNextWanted;
        uiCardboard.Off();
        videoPlayer.Stop();
        UnityEngine.Screen.sleepTimeout = oldSleepTimeout;
    }

    private void State360Begin(object param)
    {
        oldSleepTimeout = UnityEngine.Screen.sleepTimeout;
        UnityEngine.Screen.sleepTimeout = UnityEngine.SleepTimeout.NeverSleep;
        camera360.gameObject.SetActive(true);
        // With sensor support the view starts in GYRO mode; without it, it uses TOUCH, and ui360
        // is not turned on, so the mode toggle is not shown.
        bool isSupported = camera360.IsSupported();
        Navigation360CameraMode mode = isSupported ? Navigation360CameraMode.GYRO : Navigation360CameraMode.TOUCH;
        camera360.SetMode(mode);
        // Subscribed even when ui360 stays off; State360End removes it in either case.
        ui360.ToggleCameraModeWanted += OnToggleMode360Wanted;
        if (isSupported)
        {
            ui360.On();
            ui360.SetCameraMode(mode);
        }
        videoPlayer.Play();
    }

    private void State360End()
    {
        camera360.Stop();
        camera360.gameObject.SetActive(false);
        ui360.ToggleCameraModeWanted -= OnToggleMode360Wanted;
        // Called whether or not State360Begin turned ui360 on.
        ui360.Off();
        videoPlayer.Stop();
        UnityEngine.Screen.sleepTimeout = oldSleepTimeout;
    }
}
