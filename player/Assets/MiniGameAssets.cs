// Asset stand-ins for the mini-games: MCQSettings (two questions of two answers) and MarketGameSettings, each with
// the dictionary (language source prefab) of its own terms.
using System.Collections.Generic;
using UnityEngine;

public static class MiniGameAssets
{
    // Terms in French, English and Breton.
    static GameObject Dictionary(string name, params string[][] terms)
    {
        // Each row is key, French, English, Breton; a row shorter than four entries throws
        // IndexOutOfRangeException when it is read.
        var source = Languages.Source(Stage.Prefab(name).gameObject);
        foreach (var term in terms)
        {
            source.AddTerm(term[0], term[1], term[2], term[3]);
        }
        return source.gameObject;
    }

    /// <summary>
    /// Every key of an item derives from term. For example, "mcq_q1" gives mcq_q1_info, mcq_q1_a1
    /// and mcq_q1_a2, which match the dictionary rows. goodAnswerIndex counts the answers from 0.
    /// </summary>
    static MCQItem Question(string term, int goodAnswerIndex)
    {
        var item = new MCQItem();
        // A blank 1x1 texture fills the question's image.
        Stage.Set(item, "image", new Texture2D(1, 1));
        Stage.Set(item, "question", term);
        Stage.Set(item, "information", term + "_info");
        Stage.Set(item, "goodAnswerIndex", goodAnswerIndex);
        // There are exactly two answers, so goodAnswerIndex must be 0 or 1.
        Stage.Set(item, "answers", new List<string> { term + "_a1", term + "_a2" });
        return item;
    }

    [AssetStandIn("MCQSettings")]
    static Object MCQSettings()
    {
        var settings = ScriptableObject.CreateInstance<MCQSettings>();
        Stage.Set(settings, "dictionnary", Dictionary("MCQDictionary",
            new[] { "mcq_q1", "Combien de tours a le château ?", "How many towers has the castle?", "Pet tour en deus ar c'hastell ?" },
            new[] { "mcq_q1_info", "Le château a quatre tours.", "The castle has four towers.", "Pevar zour en deus ar c'hastell." },
            new[] { "mcq_q1_a1", "Deux", "Two", "Div" },
            new[] { "mcq_q1_a2", "Quatre", "Four", "Pevar" },
            new[] { "mcq_q2", "L'église est-elle plus ancienne que le château ?", "Is the church older than the castle?", "Koshoc'h eo an iliz eget ar c'hastell ?" },
            new[] { "mcq_q2_info", "L'église est la plus ancienne.", "The church is the oldest.", "An iliz eo ar c'hoshañ." },
            new[] { "mcq_q2_a1", "Oui", "Yes", "Ya" },
            new[] { "mcq_q2_a2", "Non", "No", "Nann" }));
        // The items are appended to the list already on the new settings rather than set, so that
        // list must exist on a fresh MCQSettings. Index 1 is "Four" for q1, and index 0 is "Yes"
        // for q2, matching each info text.
        Stage.Get<List<MCQItem>>(settings, "items").AddRange(new[] { Question("mcq_q1", 1), Question("mcq_q2", 0) });
        return settings;
    }

    [AssetStandIn("MarketGameSettings")]
    static Object MarketGameSettings()
    {
        var settings = ScriptableObject.CreateInstance<MarketGameSettings>();
        // Only three product names are given, plus singular and plural labels for the found count.
        Stage.Set(settings, "dictionnary", Dictionary("MarketGameDictionary",
            new[] { "marketGame_apple", "Pomme", "Apple", "Aval" },
            new[] { "marketGame_cider", "Cidre", "Cider", "Chistr" },
            new[] { "marketGame_carrot", "Carotte", "Carrot", "Karotez" },
            new[] { "marketGame_itemFound", "objet trouvé", "item found", "tra kavet" },
            new[] { "marketGame_itemsFound", "objets trouvés", "items found", "traoù kavet" }));
        return settings;
    }
}
