/*
 * A toggle object that collects every CanvasGroup beneath it on Awake, inactive ones included.
 * Pause(true) stops them all from blocking raycasts, and Pause(false) makes them block again.
 * Groups added after Awake are not affected.
 */
using Telletia.Unity.Common;
using UnityEngine;

namespace Telletia.Unity.UI
{
    public class UserInterface : StandardToggleObject, IUserInterfaceBase
    {
        protected CanvasGroup[] canvasGroups;

        protected override void Awake()
        {
            base.Awake();
            canvasGroups = GetComponentsInChildren<CanvasGroup>(true);
        }

        #region IUserInterfaceBase
        public virtual void Pause(bool bPause)
        {
            foreach (var group in canvasGroups)
            {
                group.blocksRaycasts = !bPause;
            }
        }
        #endregion IUserInterfaceBase
    }
}
