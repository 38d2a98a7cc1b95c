/*
 * Church panel with a play toggle button. PlayPause raises PlayPauseWanted for listeners, and
 * SetPlayingState switches the button on or off to mirror the playing flag it is given.
 */
using UnityEngine;
using Telletia.Unity.Common;
using Telletia.Unity.UI;

public class UIChurch : AdaptiveUserInterface, IUserInterfaceChurch, IMecanimedToggleObject
{
    #region Attributes
    [SerializeField]
    private ToggleButton playButton;
    #endregion
    #region Methods
    #region IUI_Church
    #region Events
    public event System.Action PlayPauseWanted;
    #endregion
    #region Events raisers
    protected virtual void OnPlayPauseWanted()
    {
        if(PlayPauseWanted != null)
        {
            PlayPauseWanted();
        }
    }
    #endregion
    #region Events triggers
    /// <summary>
    /// Public entry point that raises PlayPauseWanted for whoever subscribed, for example
    /// ChurchActivity's toggle handler.
    /// </summary>
    public void PlayPause()
    {
        OnPlayPauseWanted();
    }
    #endregion
    #region Methods

    /// <summary>
    /// true switches the button on and false switches it off; nothing else in this class depends on
    /// that state.
    /// </summary>
    public void SetPlayingState(bool playing)
    {
        if(playing)
        {
            playButton.On();
        }
        else
        {
            playButton.Off();
        }
    }
    #endregion
    #endregion
    #endregion
}
