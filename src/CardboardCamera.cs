/*
 * Drives this object's local rotation from a rotation sensor while it runs. Awake builds a
 * one-state graph and takes BestSensors.Rotation, so StartRunning and StopRunning need Awake to
 * have run first. Entering the gyro state subscribes to the sensor, leaving it disposes the
 * subscription, and Pause blocks both graph updates and incoming rotations without unsubscribing.
 */
using System;
using DradaTia;
using UniRx;
using UnityEngine;
using Telletia.Unity.Common;

public class CardboardCamera : StandardToggleObject
{
    private IObservableRotationSensor rotationSensor;
    private IDisposable rotationSensorSubscription;

    /// <summary>
    /// Checked in both Update and UpdateOrientation, so a pause stops rotation changes even while
    /// the sensor keeps publishing.
    /// </summary>
    private bool isPaused = false;

    private StateGraph<Navigation360CameraState> graphRun;
    private Navigation360CameraState stateGyro;

    public CardboardCamera()
    {

    }

    public void StartRunning()
    {
        graphRun.ChangeState(stateGyro);
    }

    public void Pause(bool isPaused)
    {
        this.isPaused = isPaused;
    }

    public void StopRunning()
    {
        graphRun.StopState();
    }

    public Quaternion Rotation
    {
        get { return transform.localRotation; }
    }

    public bool IsSupported()
    {
        // A missing sensor counts as unsupported instead of throwing.
        return rotationSensor != null && rotationSensor.IsSupported;
    }

    protected override void Awake()
    {
        base.Awake();

        graphRun = new StateGraph<Navigation360CameraState>();
        stateGyro = new Navigation360CameraState(
            "TouchGyroCamera:Gyro",
            mode: Navigation360CameraMode.GYRO,
            Begin: StateGyroBegin,
            Update: StateGyroUpdate,
            End: StateGyroEnd
        );

        rotationSensor = BestSensors.Rotation;
    }

    protected virtual void Update()
    {
        if (isPaused) {
            return;
        }
        graphRun.Update();
    }

    private void StateGyroBegin(object param)
    {
        // The subscription is kept so StateGyroEnd can dispose of it when the state is left.
        rotationSensorSubscription = rotationSensor.Subscribe(UpdateOrientation);
    }

    private void StateGyroUpdate()
    {
       
    }

    private void UpdateOrientation(Quaternion quaternion)
    {
        // Samples that arrive while paused are dropped, not queued; the rotation jumps to the next
        // sample after resuming.
        if (isPaused) {
            return;
        }
        transform.localRotation = quaternion;
    }

    private void StateGyroEnd()
    {
        rotationSensorSubscription.Dispose();
    }
}
