/*
 * Extends the user-interface activity so screen orientation changes also reach its
 * IAdaptiveUserInterface. The base handler runs first, then uiGeneric is notified only when it is
 * not null.
 */
using Telletia.Unity.Activity;
using UnityEngine;
using Telletia.Unity.UI;

namespace Telletia.Unity.Activity
{
    public abstract class AbstractAdaptiveUserInterfaceActivity<T> : AbstractUserInterfaceActivity<T> where T : class, IAdaptiveUserInterface
    {
        #region Constructor
        protected AbstractAdaptiveUserInterfaceActivity()
        {
        }
        #endregion Constructor

        public override void OnScreenOrientationChanged(ScreenOrientation screenOrientation)
        {
            base.OnScreenOrientationChanged(screenOrientation);

            if (uiGeneric != null)
            {
                uiGeneric.OnScreenOrientationChanged(screenOrientation);
            }
        }
    }
}
