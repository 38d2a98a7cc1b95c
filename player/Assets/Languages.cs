// Asset stand-in for the game's language source: the three languages IntroSettings names and the terms the
// screens ask for, in French, English and Breton.
using I2.Loc;
using UnityEngine;

public static class Languages
{
    /// <summary>
    /// Builds the application's language source as a child of parent (ApplicationScene passes the
    /// application object) and fills it with the terms the screens use. Each term's translations
    /// are given in the French, English, Breton order that Source sets up.
    /// </summary>
    public static LanguageSource Build(Transform parent)
    {
        var go = new GameObject("I2Languages");
        // Passing false keeps the new object's local transform as it is instead of preserving its
        // world position.
        go.transform.SetParent(parent, false);
        var source = Source(go);
        // spot_00 to spot_07 line up with the eight entries of MapAssets.SpotLocations and the
        // spot ids 0..7 that ApplicationSettings gets.
        source.AddTerm("spot_00_name", "Le panorama", "The panorama", "Ar gwel-dro");
        source.AddTerm("spot_01_name", "La place", "The square", "Ar blasenn");
        source.AddTerm("spot_02_name", "La fontaine", "The fountain", "Ar feunteun");
        source.AddTerm("spot_03_name", "Le marché", "The market", "Ar marc'had");
        source.AddTerm("spot_04_name", "L'église", "The church", "An iliz");
        source.AddTerm("spot_05_name", "Le château", "The castle", "Ar c'hastell");
        source.AddTerm("spot_06_name", "Les remparts", "The ramparts", "Ar mogerioù");
        source.AddTerm("spot_07_name", "La porte", "The gate", "An nor");
        // #count# and #total# stay literal in all three languages, so whatever fills them finds
        // the same marks whichever language is chosen.
        source.AddTerm("uiMap_druid_count", "#count# druides sur #total#", "#count# druids of #total#", "#count# drouiz war #total#");
        // Tutorial and congratulation texts for the activities and mini-games follow, one key per
        // screen message.
        source.AddTerm("church_tutorial", "Écoutez l'histoire de l'église.", "Listen to the story of the church.", "Selaouit istor an iliz.");
        source.AddTerm("castle_tutorial", "Tournez autour du château et touchez ses points.", "Turn around the castle and touch its points.", "Treiit en-dro d'ar c'hastell ha stokit e boentoù.");
        source.AddTerm("common_confirm", "Valider", "Confirm", "Kadarnaat");
        source.AddTerm("common_next", "Suivant", "Next", "War-lerc'h");
        source.AddTerm("mcq_congratulation", "Bravo, le quiz est fini !", "Well done, the quiz is over!", "Brav, echu eo ar c'hwis !");
        source.AddTerm("puzzle_tutorial", "Glisse chaque pièce à sa place.", "Drag each piece to its place.", "Ristl pep pezh d'e lec'h.");
        source.AddTerm("puzzle_congratulation", "Bravo, le puzzle est fini !", "Well done, the puzzle is done!", "Brav, echu eo ar puzzle !");
        source.AddTerm("marketGame_tutorial", "Range chaque produit dans son panier.", "Put each product in its basket.", "Laka pep produ en e baner.");
        source.AddTerm("marketGame_congratulation", "Bravo, tout est rangé !", "Well done, all is sorted!", "Brav, renket eo pep tra !");
        source.AddTerm("ra_calibration_tutorial", "Fais glisser le curseur pour aligner le modèle sur le lieu.", "Slide to line the model up with the place.", "Ruzit evit lakaat ar patrom war al lec'h.");
        source.AddTerm("raCastle_tutorial", "Regarde autour de toi : le château revit.", "Look around you: the castle lives again.", "Sell tro-dro dit : adc'hoari a ra ar c'hastell.");
        source.AddTerm("raGate_tutorial", "Lance le combat des chevaliers devant la porte.", "Start the knights' fight at the gate.", "Loc'h emgann ar varc'hegerien dirak an nor.");
        source.AddTerm("raGate_photo_tutorial", "Prends une photo et reçois-la par mail.", "Take a photo and get it by mail.", "Tenn ur poltred ha resev anezhañ dre bostel.");
        return source;
    }

    // A language source on the object, with the three languages; its terms are given in that order.
    public static LanguageSource Source(GameObject go)
    {
        // Every call adds another LanguageSource component; the callers here pass a fresh object
        // or prefab each time.
        var source = go.AddComponent<LanguageSource>();
        // The order of these AddLanguage calls fixes the order of the translations AddTerm takes
        // after the key.
        source.AddLanguage("French", "fr");
        source.AddLanguage("English", "en");
        source.AddLanguage("Breton", "br");
        return source;
    }
}
