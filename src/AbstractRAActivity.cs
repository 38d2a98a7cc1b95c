/*
 * Base for the augmented reality activities, loading a model scene together with the activity
 * scene. When the scenes load it keeps the instructions UI (UI_8) and the sensor frame at REF_2
 * with its starting rotation. Each run subscribes to the UI's calibration toggle and slider,
 * starts in calibration, and feeds the phone camera stream to the UI when supported. The slider
 * turns the frame around the vertical, measured from the starting rotation. Run end removes the
 * stream subscription and the handlers.
 */
using System;
using Telletia.Unity.Activity;
using Telletia.VideoStream;
using Telletia.VideoStream.Unity;
using UnityEngine;

public abstract class AbstractRAActivity<T> : AbstractUserInterfaceActivity<T>, ILRDActivity
    where T : class, IUserInterfaceRAActivity
{
    #region Fields

    /// <summary>
    /// Rotation (en degres) du referentiel entre les deux bouts du curseur de calibration.
    /// </summary>
    private const float CalibrationAngle = 180f;

    /// <summary>
    /// True at each run start; flipped by the UI's toggle, it picks both the UI's calibration mode
    /// and which instructions term is shown.
    /// </summary>
    protected bool isCalibrationActive;

    protected IUserInterfaceInstructions uiInstructions;

    // Le referentiel des capteurs (REF_2) que la calibration tourne autour de la verticale :
    private Transform referentiel;
    /// <summary>
    /// The frame's rotation as loaded; each slider move rebuilds the rotation from this value, so
    /// moves never add up.
    /// </summary>
    private Quaternion referentielRotation;

    /// <summary>
    /// One stream per activity instance, subscribed again at each run when the device supports it.
    /// </summary>
    private readonly WebCamStream videoStream = new WebCamStream();
    private IDisposable videoSubscription;

    #endregion

    #region Abstract Properties

    protected abstract string ModelSceneName { get; }

    protected abstract string SceneName { get; }

    protected abstract string TermInstructionsCalibration { get; }

    protected abstract string TermInstructionsRA { get; }

    #endregion

    #region ILRDActivity

    public bool HasBack()
    {
        return true;
    }

    #endregion

    #region Overriden Methods

    protected override string GetSceneName()
    {
        return SceneName;
    }

    /// <summary>
    /// Both scenes load together; the model scene's name comes first.
    /// </summary>
    protected override string[] GetScenesName()
    {
        return new string[] { ModelSceneName, SceneName };
    }

    protected override void OnScenesLoaded()
    {
        base.OnScenesLoaded();

        uiInstructions = GetInterface<IUserInterfaceInstructions>(UIReferencedObjectIds.UI_8);
        // The REF_2 object's transform is kept, and its rotation at load time is the base for
        // calibration.
        referentiel = GetObject(UIReferencedObjectIds.REF_2).transform;
        referentielRotation = referentiel.rotation;
    }

    protected override void OnScenesUnloaded()
    {
        base.OnScenesUnloaded();

        uiInstructions = null;
        referentiel = null;
    }

    protected override void OnStateRunBegin()
    {
        // The handlers are attached before the base run begin and removed before the base run end.
        uiGeneric.ToggleCalibrationWanted += OnToggleCalibrationWanted;
        uiGeneric.CalibrationForceChanged += OnCalibrationForceChanged;

        base.OnStateRunBegin();

        // On commence par la calibration :
        isCalibrationActive = true;
        // Each run opens in calibration, showing the calibration instructions.
        UpdateCalibrationState();

        // Le flux de la camera du telephone s'affiche dans l'interface :
        if (videoStream.IsSupported)
        {
            // The subscription is kept so that run end can remove it from the same observer; when
            // unsupported it stays null and removal is skipped.
            videoSubscription = videoStream.SubscribeAuto(uiGeneric.VideoStreamObserver);
        }
    }

    protected override void OnStateRunEnd()
    {
        if (videoSubscription != null)
        {
            uiGeneric.VideoStreamObserver.Remove(videoSubscription);
            videoSubscription = null;
        }

        uiGeneric.ToggleCalibrationWanted -= OnToggleCalibrationWanted;
        uiGeneric.CalibrationForceChanged -= OnCalibrationForceChanged;

        base.OnStateRunEnd();
    }

    #endregion

    #region Calibration

    private void OnToggleCalibrationWanted()
    {
        isCalibrationActive = !isCalibrationActive;
        UpdateCalibrationState();
    }

    /// <summary>
    /// Le milieu du curseur (0.5) laisse le referentiel tel que dans la scene.
    /// </summary>
    private void OnCalibrationForceChanged(float force)
    {
        // Slider 0 turns the frame -90 degrees, 0.5 leaves it as loaded, 1 turns it +90; for
        // example 0.75 gives (0.25) x 180 = 45 degrees. Multiplying on the left turns around the
        // world's up axis.
        referentiel.rotation = Quaternion.AngleAxis((force - 0.5f) * CalibrationAngle, Vector3.up) * referentielRotation;
    }

    protected virtual void UpdateCalibrationState()
    {
        uiGeneric.SetCalibrationActive(isCalibrationActive);
        // Switches the overlay text between the calibration term and the AR term to match the
        // mode.
        uiInstructions.On(isCalibrationActive ? TermInstructionsCalibration : TermInstructionsRA);
    }

    #endregion
}
