/*
 * One quiz page. SetData fills the question, explanation and picture, rebuilds one toggle per
 * answer and forces the layouts to update. Clicks select at most one answer. ValidateAnswer works
 * in two presses: the first marks the right and wrong answers and shows the explanation, and the
 * second asks UIMCQ for the next question. UIMCQ owns two sheets and calls SetData on each as
 * items advance.
 */
using I2.Loc;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MCQSheet : MonoBehaviour {

    private const string TERM_NEXT = "common_next";
    private const string TERM_CONFIRM = "common_confirm";

    [SerializeField]
    private Transform layoutAnswer;
    [SerializeField]
    private RectTransform layoutContent;
    [SerializeField]
    private RectTransform layoutInfo;
    [SerializeField]
    private Localize localizedInfo;
    [SerializeField]
    private Localize localizedQuestion;
    [SerializeField]
    private RawImage image;
  
    [SerializeField]
    private GameObject answerSmartphonePrefab;
    [SerializeField]
    private GameObject answerTabletPrefab;

    [SerializeField]
    private Localize localizedValidationButton;

    /// <summary>
    /// True between the first and second press of the validation button; while it is set, answer
    /// clicks are ignored.
    /// </summary>
    private bool isValidated;
    /// <summary>
    /// -1 means no answer is selected.
    /// </summary>
    private int currentAnswerIndex = -1;
    private MCQItem currentItem;
    private List<MCQToggle> toggles;

    private UIMCQ uiMain;

    public void SetData(MCQItem item, UIMCQ uiMain) {
        this.uiMain = uiMain;
        currentItem = item;
        localizedQuestion.SetTerm(item.Question);
        localizedInfo.SetTerm(item.Information);
        image.texture = item.Image;
        Reset();
        var counter = 0;
        foreach (var answer in item.Answers) {
            // The prefab is chosen by device type and spawned under layoutAnswer without keeping
            // its world position; its rotation and position are then zeroed.
            var child = Instantiate(ApplicationUtils.IsTablet() ? answerTabletPrefab : answerSmartphonePrefab, layoutAnswer, false);
            child.transform.localEulerAngles = Vector3.zero;
            child.transform.localPosition = Vector3.zero;
            var toggle = child.GetComponent<MCQToggle>();
            toggle.SetData(answer);
            // Copied on each iteration so that each click handler reports its own answer index,
            // not the final counter value.
            var index = counter;
            toggle.Click += ()=> {
                OnAnswerClick(index);
            };
            toggles.Add(toggle);
            counter += 1;
        }
        LayoutRebuilder.ForceRebuildLayoutImmediate(layoutContent);
        LayoutRebuilder.ForceRebuildLayoutImmediate(layoutInfo);
    }

    private void Reset() {
        layoutInfo.gameObject.SetActive(false);
        currentAnswerIndex = -1;
        localizedValidationButton.SetTerm(TERM_CONFIRM);
        toggles = new List<MCQToggle>();
        for (int i = 0; i < layoutAnswer.childCount; i++) {
            // Destroy is deferred, so childCount stays fixed during the loop and indexing by i
            // still reaches every old answer.
            Destroy(layoutAnswer.GetChild(i).gameObject);
        }
    }

    private void OnAnswerClick(int index) {
        if (isValidated) return;
        // IsOn(true) also counts a toggle that is moving toward on, so clicking a selected answer
        // deselects it.
        if (toggles[index].IsOn(true)) {
            toggles[index].Off();
            currentAnswerIndex = -1;//No index
        }
        else {
            for (int i = 0; i < toggles.Count; i++) {
                if (i == index) {
                    toggles[index].On();
                }
                else {
                    toggles[i].Off();
                }
            }
            currentAnswerIndex = index;
        }
    }

    public void ValidateAnswer() {
        if (isValidated) {
            uiMain.NextQuestion();
            isValidated = false;
        }
        else {
            isValidated = true;
            localizedValidationButton.SetTerm(TERM_NEXT);
            layoutInfo.gameObject.SetActive(true);
            // Example: with good index 2 and chosen index 0, toggle 0 is marked bad and toggle 2
            // good; with no choice (-1), only toggle 2 is marked.
            if (currentAnswerIndex == currentItem.GoodAnswerIndex) {
                toggles[currentAnswerIndex].Mark(true);
            }
            else {
                if (currentAnswerIndex >= 0)
                    toggles[currentAnswerIndex].Mark(false);
                toggles[currentItem.GoodAnswerIndex].Mark(true);
            }
        }
    }
}
