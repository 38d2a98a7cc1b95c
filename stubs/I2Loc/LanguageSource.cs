// Stand-in for I2 Localization's LanguageSource (I2 Localization plug-in).
// Languages (name and code) and, per term, its translations in language order; the source registers
// itself with LocalizationManager from Awake to OnDestroy.
using System.Collections.Generic;
using UnityEngine;

namespace I2.Loc
{
    public partial class LanguageSource : MonoBehaviour
    {
        public List<string> Languages = new List<string>();
        public List<string> Codes = new List<string>();
        public Dictionary<string, string[]> Terms = new Dictionary<string, string[]>();

        void Awake() => LocalizationManager.AddSource(this);
        void OnDestroy() => LocalizationManager.RemoveSource(this);

        public void AddLanguage(string name, string code) { Languages.Add(name); Codes.Add(code); }
        public void AddTerm(string term, params string[] translations) => Terms[term] = translations;

        public int IndexOfLanguage(string nameOrCode)
        {
            var i = Languages.IndexOf(nameOrCode);
            return i >= 0 ? i : Codes.IndexOf(nameOrCode);
        }

        public bool TryGetTranslation(string term, string language, out string translation)
        {
            translation = null;
            var i = IndexOfLanguage(language);
            if (term == null || i < 0 || !Terms.TryGetValue(term, out var all) || i >= all.Length) return false;
            translation = all[i];
            return !string.IsNullOrEmpty(translation);
        }
    }
}
