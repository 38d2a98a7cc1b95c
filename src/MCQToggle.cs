/*
 * Quiz answer toggle that adds a localized label, set from the answer's localization term.
 */
using UnityEngine;
using UnityEngine.UI;
using Telletia.Unity.Common;
using I2.Loc;

public class MCQToggle : MarkedToogleButton {

    [SerializeField]
    private Localize localizedAnswer;

    public void SetData(string data) {
        localizedAnswer.SetTerm(data);
    }
}
