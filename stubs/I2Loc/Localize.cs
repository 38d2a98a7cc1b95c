// Stand-in for I2 Localization's Localize component (I2 Localization plug-in).
// Shows its term's translation in the Text or TextMeshPro text of its own object.
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace I2.Loc
{
    public partial class Localize : MonoBehaviour
    {
        public string mTerm = "";

        public string Term { get => mTerm; set => SetTerm(value); }

        void OnEnable() => OnLocalize();

        public void SetTerm(string primary)
        {
            mTerm = primary;
            OnLocalize(true);
        }

        // Without a translation the text is left as it is.
        public void OnLocalize(bool Force = false)
        {
            var translation = LocalizationManager.GetTranslation(mTerm);
            if (translation == null) return;
            var tmp = GetComponent<TMP_Text>();
            if (tmp != null) tmp.text = translation;
            var text = GetComponent<Text>();
            if (text != null) text.text = translation;
        }
    }
}
