// Asset stand-in for the game's language source: the three languages IntroSettings names and the terms the
// screens ask for, in French, English and Breton.
using I2.Loc;
using UnityEngine;

public static class Languages
{
    public static LanguageSource Build(Transform parent)
    {
        var go = new GameObject("I2Languages");
        go.transform.SetParent(parent, false);
        var source = go.AddComponent<LanguageSource>();
        source.AddLanguage("French", "fr");
        source.AddLanguage("English", "en");
        source.AddLanguage("Breton", "br");
        source.AddTerm("uiMap_druid_count", "{0} druides sur {1}", "{0} druids of {1}", "{0} drouiz war {1}");
        return source;
    }
}
