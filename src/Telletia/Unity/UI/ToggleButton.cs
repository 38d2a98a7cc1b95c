using Telletia.Unity.Common;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace Telletia.Unity.UI
{
    // Bouton a deux etats : le clic est seulement signale, l'etat est change par le code qui l'ecoute.
    public class ToggleButton : StandardToggleObject, IPointerClickHandler
    {
        public event UnityAction Click;

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            OnClick();
        }

        protected virtual void OnClick()
        {
            if (Click != null) Click();
        }
    }
}
