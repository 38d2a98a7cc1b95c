using UnityEngine;

namespace Telletia.Unity.UI
{
    public class AdaptiveUserInterface : UserInterface, IAdaptiveUserInterface
    {
        #region IAdaptiveUserInterface
        // A redefinir pour adapter l'interface a l'orientation de l'ecran :
        public virtual void OnScreenOrientationChanged(ScreenOrientation screenOrientation)
        {
        }
        #endregion IAdaptiveUserInterface
    }
}
