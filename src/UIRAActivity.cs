/*
 * Camera-view screen that exposes the video stream observer and the camera image's size, and turns
 * slider and button input into events for a controller. The slider listener exists only between On
 * and Off. Each change of calibration state flips two groups of toggle objects in opposite
 * directions.
 */
using System;
using Telletia.Unity.Common;
using Telletia.Unity.UI;
using Telletia.VideoStream.Observers;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.UI;

public class UIRAActivity : UserInterface, IUserInterfaceRAActivity
{
    [SerializeField]
    private RawImage webCamTextureContainer;

    [SerializeField]
    private BaseVideoStreamObserverMB videoStreamObserver;

    [SerializeField]
    private Slider slider;

    [SerializeField]
    private GameObject[] objectsOnInCalibration;

    [SerializeField]
    private GameObject[] objectsOffInCalibration;

    public BaseVideoStreamObserverMB VideoStreamObserver
    {
        get { return this.videoStreamObserver; }
    }

    /// <summary>
    /// Size of the camera image's rect in its own local units, read fresh on each access so it
    /// follows layout changes.
    /// </summary>
    public Vector2 VideoContainerSize
    {
        get
        {
            return webCamTextureContainer.rectTransform.rect.size;
        }
    }

    public event Action BackWanted;
    public event Action ToggleCalibrationWanted;
    public event Action<float> CalibrationForceChanged;

    public void Back()
    {
        this.OnBack();
    }

    private void OnBack()
    {
        var handler = this.BackWanted;
        if (handler != null)
        {
            handler();
        }
    }

    private void OnCalibrationForceChanged(float normalizedForce)
    {
        var handler = this.CalibrationForceChanged;
        if (handler != null)
        {
            handler(normalizedForce);
        }
    }

    private void OnToggleCalibration()
    {
        var handler = this.ToggleCalibrationWanted;
        if (handler != null)
        {
            handler();
        }
    }

    public override void On()
    {
        base.On();
        slider.onValueChanged.AddListener(OnSliderValueChanged);
        // The value is set after the listener is attached, so a change to 0.5 reaches
        // CalibrationForceChanged and subscribers start from the midpoint; if the slider is
        // already at 0.5 no event fires.
        slider.value = 0.5f;
    }

    public override void Off()
    {
        // Removing the listener first keeps slider changes made while the screen is hidden from
        // reaching subscribers.
        slider.onValueChanged.RemoveListener(OnSliderValueChanged);
        base.Off();
    }

    private void OnSliderValueChanged(float value)
    {
        OnCalibrationForceChanged(value);
    }

    public void ToggleCalibration()
    {
        this.OnToggleCalibration();
    }

    /// <summary>
    /// Objects in the first array follow isActive and those in the second get the opposite, so true
    /// shows the calibration controls and hides the rest; objects without an IMecanimedToggleObject
    /// are skipped.
    /// </summary>
    public virtual void SetCalibrationActive(bool isActive)
    {
        foreach (var go in objectsOnInCalibration)
        {
            var toggle = InterfaceHelper.GetInterface<IMecanimedToggleObject>(go);
            if (toggle != null)
            {
                if (isActive)
                {
                    toggle.On();
                }
                else
                {
                    toggle.Off();
                }
            }
        }

        foreach (var go in objectsOffInCalibration)
        {
            var toggle = InterfaceHelper.GetInterface<IMecanimedToggleObject>(go);
            if (toggle != null)
            {
                if (isActive)
                {
                    toggle.Off();
                }
                else
                {
                    toggle.On();
                }
            }
        }
    }
}
