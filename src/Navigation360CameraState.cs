using Telletia.Unity.Activity;
using Telletia.Unity.Common;
using UnityEngine;

/// <summary>
/// State for Navigation360Camera
/// </summary>
public class Navigation360CameraState : State
{
    #region Attributes

    private Navigation360CameraMode mode;

    private bool isStandby;

    private System.Action standByBegin;
    private System.Action standByUpdate;
    private System.Action standByEnd;

    #endregion

    #region State

    /// <summary>
    /// Default ctor
    /// </summary>
    /// <param name="name">Human readable name</param>
    /// <param name="Begin">Callback on state begin</param>
    /// <param name="Update">Callback on state update</param>
    /// <param name="End">Callback on state end</param>
    public Navigation360CameraState(string name, Navigation360CameraMode mode, System.Action<object> Begin, System.Action Update, System.Action End,
        System.Action StandByBegin = null, System.Action StandByUpdate = null, System.Action StandByEnd = null)
        : base(name, Begin, Update, End)
    {
        this.mode = mode;

        standByBegin = StandByBegin;
        standByUpdate = StandByUpdate;
        standByEnd = StandByEnd;

        isStandby = false;

    }

    /// <summary>
    /// Wheter state is standby
    /// </summary>
    /// <returns></returns>
    public bool IsStandby()
    {
        return isStandby;
    }

    /// <summary>
    /// Update on Update is called
    /// </summary>
    public override void Update()
    {
        if (isStandby && standByUpdate != null)
        {
            standByUpdate();
        }
        else
        {
            base.Update();
        }
    }

    /// <summary>
    /// On state begin
    /// </summary>
    /// <param name="param">[Unused]</param>
    public override void Begin(object param)
    {
        base.Begin(param);
        if (isStandby && standByBegin != null)
        {
            standByBegin();
        }
    }

    /// <summary>
    /// On state end
    /// </summary>
    public override void End()
    {
        base.End();
        if (isStandby && standByEnd != null)
        {
            standByEnd();
        }
    }
    #endregion

    #region Public methods

    public Navigation360CameraMode Mode { get { return mode; } }

    /// <summary>
    /// Put state in/off standby
    /// </summary>
    /// <param name="bStandby">new activity standby</param>
    public void Standby(bool bStandby)
    {
        if (isStandby == bStandby)
        {
            return;
        }

        isStandby = bStandby;
        if (bStandby)
        {
            if (standByBegin != null)
            {
                standByBegin();
            }
        }
        else
        {
            if (standByEnd != null)
            {
                standByEnd();
            }
        }
    }
    #endregion
}
