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
        source.AddTerm("church_tutorial", "Écoutez l'histoire de l'église.", "Listen to the story of the church.", "Selaouit istor an iliz.");
        source.AddTerm("castle_tutorial", "Tournez autour du château et touchez ses points.", "Turn around the castle and touch its points.", "Treiit en-dro d'ar c'hastell ha stokit e boentoù.");
        return source;
    }
}
