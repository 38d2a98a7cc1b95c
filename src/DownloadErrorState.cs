/*
 * Named progress state whose begin, update and end actions come from the caller and whose progress
 * always reads 0.
 */
using System;

public class DownloadErrorState : ProgressState
{
    #region Methods
    public DownloadErrorState(Action<object> actBegin, Action actUpdate, Action actEnd)
        : base("DownloadErrorState", actBegin, actUpdate, actEnd)
    {

    }
    #region Properties
    public override float Progress
    {
        get
        {
            return 0;
        }
    }
    #endregion
    #endregion
}
