using System;
using DradaTia;
using Telletia.Unity.Common;
using Lean.Touch;
using UniRx;
using UnityEngine;

/// <summary>
/// Handle the rotation of the camera, either from the device rotation sensor or from touch.<br/>
/// Falls into an automatic standby rotation when touch is left idle.
/// </summary>
public class Navigation360Camera : StandardToggleObject
{
    #region Const

    // Reference dpi for Lean Touch
    private const float referenceDpi = 200.0f;

    #endregion

    #region Attributes

    [SerializeField]
    private float standbyTransitionDuration = 10f;
    [SerializeField]
    private float standbySpeed = 5f;
    [SerializeField]
    private float standbyActivation = 30f;

    [SerializeField]
    private bool useOrientation = true;

    #endregion

    #region Events

    /// <summary>
    /// Event called when standby has changed
    /// </summary>
    public event System.Action<bool> standbyChanged;

    /// <summary>
    /// Called when standby has changed
    /// </summary>
    private void OnStandbyChanged(bool bStandby)
    {
        if (standbyChanged != null)
        {
            standbyChanged(bStandby);
        }
    }

    #endregion

    #region Gyro attributes

    private IObservableRotationSensor rotationSensor;
    private System.IDisposable rotationSensorSubscription;

    #endregion

    #region Gestion of activation

    private bool isPaused = false;

    private float lastTouchUserInteractionTime;

    #endregion

    #region Gestion of states and sequence

    /// <summary>
    /// Gestion of activity sequence
    /// </summary>
    private StateGraph<Navigation360CameraState> graphRun;

    // Camera states
    private Navigation360CameraState stateGyro;
    private Navigation360CameraState stateTouch;
    private Navigation360CameraState stateTransitionToGyro;
    private Navigation360CameraState stateTransitionToTouch;

    #endregion

    #region Public (UI) Methods

    /// <summary>
    /// Read current camera mode
    /// </summary>
    /// <returns>Current camera mode</returns>
    public Navigation360CameraMode GetMode()
    {
        return graphRun.GetState() == null ? Navigation360CameraMode.GYRO : graphRun.GetState().Mode;
    }

    /// <summary>
    /// Set camera mode
    /// </summary>
    /// <param name="mode"></param>
    public void SetMode(Navigation360CameraMode mode)
    {
        if (graphRun.GetState() != null && graphRun.GetState().Mode == mode)
        {
            return;
        }

        if (mode == Navigation360CameraMode.GYRO)
        {
            graphRun.ChangeState(stateTransitionToGyro);
        }
        else
        {
            graphRun.ChangeState(stateTransitionToTouch);
        }
    }

    /// <summary>
    /// Swith camera mode
    /// </summary>
    /// <returns></returns>
    public void ToggleMode()
    {
        if (graphRun.GetState() == null)
        {
            SetMode(Navigation360CameraMode.TOUCH);
            return;
        }

        if (graphRun.GetState().Mode == Navigation360CameraMode.TOUCH)
        {
            graphRun.ChangeState(stateTransitionToGyro);
        }
        else if (graphRun.GetState().Mode == Navigation360CameraMode.GYRO)
        {
            graphRun.ChangeState(stateTransitionToTouch);
        }

    }

    /// <summary>
    /// Pause camera movement
    /// </summary>
    /// <param name="isPaused">true if camera is paused, false else</param>
    public void Pause(bool isPaused)
    {
        UpdateLastTouchUserInteraction();

        this.isPaused = isPaused;
    }

    /// <summary>
    /// Stop camera movement.<br/>
    /// Should be called when leaving a scene to avoid errors.
    /// </summary>
    public void Stop()
    {
        graphRun.StopState();
    }

    /// <summary>
    /// Current rotation
    /// </summary>
    /// <returns>Rotation value</returns>
    public Quaternion Rotation
    {
        get { return transform.localRotation; }
    }

    /// <summary>
    /// Check if device support camera movement
    /// </summary>
    /// <returns>true if check is successfull, false else</returns>
    public bool IsSupported()
    {
        return rotationSensor != null && rotationSensor.IsSupported;
    }

    #endregion

    #region Private methods

    /// <summary>
    /// Called when we need to update the camera position due to a change of mode
    /// </summary>
    /// <param name="d"></param>
    private Vector3 OnPan(Vector2 d)
    {
        // rotate by the pan delta
        Vector3 euler = transform.localEulerAngles;

        euler.y -= d.x / 10;

        euler.x += d.y / 10;

        euler.x = Modulo(euler.x, -180, 180);
        euler.x = Mathf.Clamp(euler.x, -90f, 90f);

        return euler;
    }

    private float Modulo(float value, float min, float max)
    {
        float deltaAngle = max - min;
        value %= deltaAngle;
        if (value < min)
        {
            value += deltaAngle;
        }
        if (value > max)
        {
            value -= deltaAngle;
        }

        return value;
    }

    #endregion

    #region Unity Methods

    protected override void Awake()
    {
        base.Awake();

        // Create camera states
        graphRun = new StateGraph<Navigation360CameraState>();
        stateGyro = new Navigation360CameraState("TouchGyroCamera:Gyro", Navigation360CameraMode.GYRO, StateGyroBegin, StateGyroUpdate, StateGyroEnd);
        stateTouch = new Navigation360CameraState("TouchTouchCamera:Touch", Navigation360CameraMode.TOUCH, StateTouchBegin, StateTouchUpdate, StateTouchEnd, StateTouchStandbyBegin, StateTouchStandbyUpdate, StateTouchStandbyEnd);
        stateTransitionToGyro = new Navigation360CameraState("TouchTransitionCamera:TransitionToGyro", Navigation360CameraMode.GYRO, StateTransitionToGyroBegin, StateTransitionToGyroUpdate, StateTransitionToGyroEnd);
        stateTransitionToTouch = new Navigation360CameraState("TouchTransitionCamera:TransitionToTouch", Navigation360CameraMode.TOUCH, StateTransitionToTouchBegin, StateTransitionToTouchUpdate, StateTransitionToTouchEnd);

        rotationSensor = useOrientation ? BestSensors.Orientation : BestSensors.Rotation;
    }

    // Update current state
    protected virtual void Update()
    {
        if (!isPaused)
        {
            graphRun.Update();
        }
    }

    #endregion

    #region Gyro state

    /// <summary>
    /// Enter into Gyro state
    /// </summary>
    /// <param name="param">[Unused]</param>
    private void StateGyroBegin(object param)
    {
        // Call updateOrientation method when a new orientation is wanted
        rotationSensorSubscription = rotationSensor.Subscribe(UpdateOrientation);
    }

    /// <summary>
    /// Update in Gyro state
    /// </summary>
    private void StateGyroUpdate()
    { }

    /// <summary>
    /// Update orientation of device
    /// </summary>
    /// <param name="quaternion"></param>
    private void UpdateOrientation(Quaternion quaternion)
    {
        transform.localRotation = quaternion;
    }

    /// <summary>
    /// Exiting Gyro state
    /// </summary>
    private void StateGyroEnd()
    {
        if (rotationSensorSubscription != null)
        {
            rotationSensorSubscription.Dispose();
        }
    }

    #endregion

    #region Touch state

    #region Touch state

    /// <summary>
    /// Begin touch state
    /// </summary>
    /// <param name="param">[Unused]</param>
    private void StateTouchBegin(object param)
    {
        UpdateLastTouchUserInteraction();
    }

    private void UpdateLastTouchPosition()
    { }

    /// <summary>
    /// Update in Touch state
    /// </summary>
    private void StateTouchUpdate()
    {
        // Moving by touch
        if (LeanTouch.Fingers.Count > 0)
        {
            UpdateLastTouchUserInteraction();
            transform.localEulerAngles = OnPan(LeanTouch.Fingers[0].ScaledDelta);
        }

        if (IsTouchStandbyWanted())
        {
            stateTouch.Standby(true);
        }
    }

    /// <summary>
    /// Exiting Touch state
    /// </summary>
    private void StateTouchEnd()
    { }

    #endregion

    #region Standby

    private bool IsTouchStandbyWanted()
    {
        return Time.time - lastTouchUserInteractionTime > standbyActivation;
    }

    protected virtual void UpdateLastTouchUserInteraction()
    {
        lastTouchUserInteractionTime = Time.time;
    }

    /// <summary>
    /// Enter into Touch standby state
    /// </summary>
    private void StateTouchStandbyBegin()
    {
        StartStandby();
    }

    /// <summary>
    /// Update in Touch standby state
    /// </summary>
    private void StateTouchStandbyUpdate()
    {
        UpdateStandby();

        LeanFinger leanFinger = LeanTouch.Fingers.Count > 0 ? LeanTouch.Fingers[0] : null;
        if (leanFinger != null)
        {
            stateTouch.Standby(false);
        }
    }

    /// <summary>
    /// Exiting Touch standby state
    /// </summary>
    private void StateTouchStandbyEnd()
    {
        StopStandby();

        UpdateLastTouchUserInteraction();
    }
    #endregion

    #endregion

    #region Transition to Gyro

    /// <summary>
    /// Enter into Transition to Gyro state
    /// </summary>
    /// <param name="param">[Unused]</param>
    private void StateTransitionToGyroBegin(object param)
    {
        // Call updateOrientation method when a new orientation is wanted
        rotationSensorSubscription = rotationSensor.Subscribe(UpdateOrientationTransition);

        // Stock rotation to use it later
        touchToGyroRotationBegin = transform.localRotation;
        touchToGyroTimeBegin = Time.time;
    }

    // Quaternion for gyro orientation
    private Quaternion touchToGyroRotationBegin;
    private Quaternion touchToGyroRotationEnd;
    private float touchToGyroTimeBegin;

    private void UpdateOrientationTransition(Quaternion quaternion)
    {
        touchToGyroRotationEnd = quaternion;
    }


    /// <summary>
    /// Update in Transition to Gyro state
    /// </summary>
    private void StateTransitionToGyroUpdate()
    {
        if (Time.time - touchToGyroTimeBegin < 1f)
        {
            Quaternion rotation = Quaternion.Lerp(touchToGyroRotationBegin, touchToGyroRotationEnd, Time.time - touchToGyroTimeBegin);

            transform.localEulerAngles = new Vector3(rotation.eulerAngles.x, rotation.eulerAngles.y, 0);
        }
        else
        {
            transform.localEulerAngles = new Vector3(touchToGyroRotationEnd.eulerAngles.x, touchToGyroRotationEnd.eulerAngles.y, 0);
            graphRun.ChangeState(stateGyro);
        }
    }

    /// <summary>
    /// Exiting Transition to Gyro state
    /// </summary>
    private void StateTransitionToGyroEnd()
    {
        if (rotationSensorSubscription != null)
        {
            rotationSensorSubscription.Dispose();
        }
    }

    #endregion

    #region Transition to Touch

    // Transition var
    private float gyroToTouchRotationZBegin;
    private float gyroToTouchTimeBegin;
    private float gyroToTouchTimeFactor;

    /// <summary>
    /// Enter into Transition to Touch state
    /// </summary>
    /// <param name="param">[Unused]</param>
    private void StateTransitionToTouchBegin(object param)
    {
        if (transform.localEulerAngles.z == 0f)
        {
            graphRun.ChangeState(stateTouch);
        }
        else
        {
            // Stock rotation and time used
            gyroToTouchRotationZBegin = transform.localEulerAngles.z;
            gyroToTouchTimeFactor = (4.0f * Mathf.Abs(Mathf.DeltaAngle(0.0f, gyroToTouchRotationZBegin))) / 360.0f;
            gyroToTouchTimeBegin = Time.time;
        }
    }

    /// <summary>
    /// Update in Transition to Touch state
    /// </summary>
    private void StateTransitionToTouchUpdate()
    {
        // Transition animation
        float time = (Time.time - gyroToTouchTimeBegin) / gyroToTouchTimeFactor;
        if (time < 1f)
        {
            transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, Mathf.LerpAngle(gyroToTouchRotationZBegin, 0, time));
        }
        else
        {
            transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, 0);
            graphRun.ChangeState(stateTouch);
        }
    }

    /// <summary>
    /// Exiting Transition to Touch state
    /// </summary>
    private void StateTransitionToTouchEnd()
    { }

    #endregion

    #region Standby

    // Standby attributes
    private Vector3 standByRotationBegin;
    private float standByTimeBegin;

    /// <summary>
    /// Start stand by camera movement
    /// </summary>
    private void StartStandby()
    {
        OnStandbyChanged(true);

        standByRotationBegin = transform.localEulerAngles;
        standByTimeBegin = Time.time;
    }

    /// <summary>
    /// Update stand by camera movement
    /// </summary>
    private void UpdateStandby()
    {
        float rotationX = 0;
        if (Time.time - standByTimeBegin < standbyTransitionDuration)
        {
            rotationX = Mathf.LerpAngle(standByRotationBegin.x, 0f, (Time.time - standByTimeBegin) / standbyTransitionDuration);
        }

        transform.localEulerAngles = new Vector3(rotationX, transform.localEulerAngles.y + Time.deltaTime * standbySpeed, 0);
    }

    /// <summary>
    /// Stop stand by camera movement
    /// </summary>
    private void StopStandby()
    {
        OnStandbyChanged(false);
    }

    #endregion
}
