/*
 * Instruction panel that shows a localized text and opens or closes through Animator triggers,
 * reading its state on layer 2.
 */
using Telletia.Unity.UI;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

public class UIInstructions : AdaptiveUserInterface, IUserInterfaceInstructions
{
    #region Animator

    private const string TriggerOpen = "triggerOpen";
    private const string TriggerClose = "triggerClose";    

    private const string StateOpened = "stateOpened";
    private const string StateClosed = "stateClosed";

    private const int LayerOpenClose = 2;

    #endregion

    #region Fields    

    [SerializeField]
    private Localize textInstruction;

    #endregion    

    public float scrollbarValue;


    public void On(string term)
    {
        // The text is set and the open trigger is fired before the base On, so each call reopens
        // the panel with the new instruction, even if it had been closed.
        textInstruction.SetTerm(term);
        SetTrigger(TriggerOpen, true, true);

        base.On();
    }

    public void ToogleOpenClose()
    {
        if (IsCurrentState(StateOpened, true, LayerOpenClose))
        {
            SetTrigger(TriggerClose, true, true);
        }
        else
        {
            SetTrigger(TriggerOpen, true, true);
        }
    }
}
