/*
 * Quiz content asset: a dictionary prefab that MCQActivity instantiates while the quiz is loaded,
 * and an ordered list of questions that UIMCQ shows one by one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MCQSettings : ScriptableObject {

    [SerializeField]
    private GameObject dictionnary;
    [SerializeField]
    private List<MCQItem> items;

    public List<MCQItem> Items {
        get {
            return items;
        }
    }

    public GameObject Dictionary {
        get {
            return dictionnary;
        }
    }
}


/// <summary>
/// One question. Question and information are localization terms given to Localize components, and
/// the image goes to a RawImage. goodAnswerIndex is a zero-based index into answers, whose order is
/// the order in which the answer toggles are built.
/// </summary>
[Serializable]
public class MCQItem {
    
    [SerializeField]
    private Texture2D image;
    [SerializeField]
    private string question;
    [SerializeField]
    private string information;
    [SerializeField]
    private int goodAnswerIndex;
    [SerializeField]
    private List<string> answers;

    public Texture2D Image {
        get {
            return image;
        }
    }

    public string Question {
        get {
            return question;
        }
    }

    public string Information {
        get {
            return information;
        }
    }

    public int GoodAnswerIndex {
        get {
            return goodAnswerIndex;
        }
    }

    public List<string> Answers {
        get {
            return answers;
        }
    }
}
