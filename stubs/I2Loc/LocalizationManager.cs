// Stand-in for I2 Localization's LocalizationManager (I2 Localization plug-in).
// Terms are looked up in the registered LanguageSources, in order.
using System.Collections.Generic;
using UnityEngine;

namespace I2.Loc
{
    public static partial class LocalizationManager
    {
        public static List<LanguageSource> Sources = new List<LanguageSource>();
        static string mCurrentLanguage;

        public static void AddSource(LanguageSource source) { if (!Sources.Contains(source)) Sources.Add(source); }
        public static void RemoveSource(LanguageSource source) => Sources.Remove(source);

        // Drops the sources whose object was destroyed.
        public static void UpdateSources() => Sources.RemoveAll(s => s == null);

        // Unset, the current language is the first language of the first source.
        public static string CurrentLanguage
        {
            get
            {
                if (string.IsNullOrEmpty(mCurrentLanguage))
                    foreach (var s in Sources)
                        if (s != null && s.Languages.Count > 0) return s.Languages[0];
                return mCurrentLanguage ?? "";
            }
            set
            {
                foreach (var s in Sources)
                {
                    var i = s == null ? -1 : s.IndexOfLanguage(value);
                    if (i >= 0) { value = s.Languages[i]; break; }
                }
                if (mCurrentLanguage == value) return;
                mCurrentLanguage = value;
                LocalizeAll(true);
            }
        }

        public static List<string> GetAllLanguages(bool SkipDisabled = true)
        {
            var languages = new List<string>();
            foreach (var s in Sources)
                if (s != null)
                    foreach (var l in s.Languages)
                        if (!languages.Contains(l)) languages.Add(l);
            return languages;
        }

        public static bool TryGetTranslation(string Term, out string Translation)
        {
            foreach (var s in Sources)
                if (s != null && s.TryGetTranslation(Term, CurrentLanguage, out Translation)) return true;
            Translation = null;
            return false;
        }

        // A term with no translation for the current language gives null, as the plug-in does.
        public static string GetTranslation(string Term) => TryGetTranslation(Term, out var t) ? t : null;
        public static string GetTermTranslation(string Term) => GetTranslation(Term);

        public static void LocalizeAll(bool Force = false)
        {
            foreach (var localize in Object.FindObjectsOfType<Localize>()) localize.OnLocalize(Force);
        }
    }
}
