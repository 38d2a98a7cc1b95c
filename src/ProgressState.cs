/*
 * Base for states that expose a Progress value. Each Update first sends the current value to the
 * optional actProgress callback and then runs the base state update.
 */
using System;
using Telletia.Unity.Common;

public abstract class ProgressState : State
{
    #region Attributes
    private Action<float> actProgress;
    #endregion
    #region Methods
    public ProgressState(string name, Action<object> actBegin, Action actUpdate, Action actEnd, Action<float> actProgress = null)
        : base(name, actBegin, actUpdate, actEnd)
    {
        this.actProgress = actProgress;
    }

    /// <summary>
    /// With this constructor, subclasses assign actBegin, actUpdate and actEnd themselves, as
    /// DownloadState and DownloadToFileState do.
    /// </summary>
    public ProgressState(Action<float> actProgress = null)
    {
        this.actProgress = actProgress;
    }

    #region Properties
    public abstract float Progress
    {
        get;
    }
    #endregion

    public override void Update()
    {
        if(actProgress != null)
        {
            // Progress is reported before base.Update, so the value sent is the one from before
            // this frame's update action runs.
            actProgress(Progress);
        }

        base.Update();
    }
    #endregion
}
