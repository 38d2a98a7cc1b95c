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
        source.AddTerm("common_confirm", "Valider", "Confirm", "Kadarnaat");
        source.AddTerm("common_next", "Suivant", "Next", "War-lerc'h");
        source.AddTerm("mcq_congratulation", "Bravo, le quiz est fini !", "Well done, the quiz is over!", "Brav, echu eo ar c'hwis !");
        source.AddTerm("puzzle_tutorial", "Glisse chaque pièce à sa place.", "Drag each piece to its place.", "Ristl pep pezh d'e lec'h.");
        source.AddTerm("puzzle_congratulation", "Bravo, le puzzle est fini !", "Well done, the puzzle is done!", "Brav, echu eo ar puzzle !");
        source.AddTerm("marketGame_tutorial", "Range chaque produit dans son panier.", "Put each product in its basket.", "Laka pep produ en e baner.");
        source.AddTerm("marketGame_congratulation", "Bravo, tout est rangé !", "Well done, all is sorted!", "Brav, renket eo pep tra !");
        return source;
    }
}
