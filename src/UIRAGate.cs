using UnityEngine;
using Telletia.Unity.UI;

public class UIRAGate : UIRAActivity, IUserInterfaceRAGate
{
    #region Events

    /// <summary>
    /// Quand l'utilisateur demande l'animation
    /// </summary>
    public event System.Action AnimationWanted;

    public event System.Action ScreenshotWanted;

    #endregion

    #region Serialized Fields

    [SerializeField]
    private ToggleButton animationButton;

    #endregion

    #region Public Methods

    /// <summary>
    /// Demande l'animation
    /// </summary>
    public void PlayAnimation()
    {
        OnAnimationWanted();
    }

    /// <summary>
    /// Lance l'evenement 'AnimationWanted'
    /// </summary>
    private void OnAnimationWanted()
    {
        if (AnimationWanted != null)
            AnimationWanted();
    }

    /// <summary>
    /// Demande un screenshot
    /// </summary>
    public void Screenshot()
    {
        OnScreenshotWanted();
    }

    /// <summary>
    /// Lance l'evenement 'ScreenshotWanted'
    /// </summary>
    private void OnScreenshotWanted()
    {
        if (ScreenshotWanted != null)
            ScreenshotWanted();
    }

    /// <summary>
    /// Informe l'interface que l'animation joue
    /// </summary>
    /// <param name="isPlaying">Vrai si l'animation joue</param>
    public void SetPlayingState(bool isPlaying)
    {
        if(isPlaying)
        {
            if (animationButton.IsOn())
                animationButton.Off();
        }
        else
        {
            if (animationButton.IsOff())
                animationButton.On();
        }
    }

    #endregion
}
