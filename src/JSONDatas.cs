/*
 * Parses a UTF-8 JSON document with Newtonsoft.Json into a base server URL and a list of spots
 * found under application.spots. Each spot carries an integer id, texts and audio entries in three
 * languages, and its own list of medias. The localized properties choose by the current I2
 * Localization language name: "Breton" and "French" select their own entries, and any other
 * language gets the English one.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Text;
using UnityEngine;

public class JSONDatas
{
    private const string LOCAL_WEB_FOLDER = "web";

    private List<JSONSpot> spots;
    private string baseServerUrl;

    public JSONDatas(byte[] bytes)
    {
        JObject obj = JObject.Parse(Encoding.UTF8.GetString(bytes));

        // A missing token yields a null URL, not an exception.
        baseServerUrl = (string)obj.SelectToken(".application.baseUrl");
        spots = new List<JSONSpot>();

        // Spots keep their array order; when the array is absent, the list is empty.
        foreach(JToken item in obj.SelectTokens("$.application.spots[*]"))
        {
            spots.Add(new JSONSpot(item));
        }
    }

    public string ServerUrl
    {
        get
        {
            return baseServerUrl;
        }
    }

    public List<JSONSpot> Spots
    {
        get
        {
            return spots;
        }
    }
}

public class JSONSpot
{
    #region Attributes
    private string descriptionFR;
    private string descriptionEN;
    private string descriptionBZH;

    private string audioFR;
    private string audioEN;
    private string audioBZH;

    private int id;

    private List<JSONMedia> medias;
    #endregion

    #region Methods
    public JSONSpot(JToken jsonObject)
    {
        // The id is read as a string and then parsed, so a missing or non-numeric id throws and
        // stops the whole parse.
        id = int.Parse((string)jsonObject.SelectToken("id"));
        // Text and audio fields use the keys text-xx and audio-xx, where xx is fr, en or bzh; any
        // missing key leaves its field null.
        descriptionFR = (string)jsonObject.SelectToken("text-fr");
        descriptionEN = (string)jsonObject.SelectToken("text-en");
        descriptionBZH = (string)jsonObject.SelectToken("text-bzh");

        audioFR = (string)jsonObject.SelectToken("audio-fr");
        audioEN = (string)jsonObject.SelectToken("audio-en");
        audioBZH = (string)jsonObject.SelectToken("audio-bzh");

        medias = new List<JSONMedia>();

        // The path is relative to the spot, so each spot collects only its own medias.
        foreach(JToken item in jsonObject.SelectTokens(".medias[*]"))
        {
            medias.Add(new JSONMedia(item));
        }
    }

    #region Properties
    public string Description
    {
        get
        {
            switch(I2.Loc.LocalizationManager.CurrentLanguage) 
            {
                case "Breton":
                    return descriptionBZH;
                case "French":
                    return descriptionFR;
                default:
                    return descriptionEN;
            }
        }
    }

    public string AudioClip
    {
        get
        {
            switch(I2.Loc.LocalizationManager.CurrentLanguage) 
            {
                case "Breton":
                    return audioBZH;
                case "French":
                    return audioFR;
                default:
                    return audioEN;
            }
        }
    }

    /// <summary>
    /// Returns a new array on every read, always ordered English, French, Breton; entries are null
    /// when their keys were absent.
    /// </summary>
    public string[] AudioClips
    {
        get
        {
            return new string[]{audioEN, audioFR, audioBZH};
        }
    }

    public int Id
    {
        get
        {
            return id;
        }
    }

    public List<JSONMedia> Medias
    {
        get
        {
            return medias;
        }
    }
    #endregion
    #endregion
}

public class JSONMedia
{
    #region Attributes
    private string path;
    private string descriptionFR;
    private string descriptionEN;
    private string descriptionBZH;
    #endregion

    #region Methods
    public JSONMedia(JToken jsonMedia)
    {
        path = (string)jsonMedia.SelectToken("path");
        descriptionFR = (string)jsonMedia.SelectToken("text-fr");
        descriptionEN = (string)jsonMedia.SelectToken("text-en");
        descriptionBZH = (string)jsonMedia.SelectToken("text-bzh");
    }

    /// <summary>
    /// Builds a media from a path alone; its descriptions are empty, so Description returns an
    /// empty string in every language.
    /// </summary>
    public JSONMedia(string path)
    {
        this.path = path;
        this.descriptionFR = string.Empty;
        this.descriptionEN = string.Empty;
        this.descriptionBZH = string.Empty;
    }

    #region Properties
    public string Path
    {
        get
        {
            return path;
        }
    }

    public string Description
    {
        get
        {
            switch(I2.Loc.LocalizationManager.CurrentLanguage) 
            {
                case "Breton":
                    return descriptionBZH;
                case "French":
                    return descriptionFR;
                default:
                    return descriptionEN;
            }
        }
    }
    #endregion
    #endregion
}
