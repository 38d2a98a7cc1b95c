/*
 * Names of the animator states and triggers that MarkedToogleButton uses: STATE values are checked
 * with IsCurrentState and TRIGGER values are fired with SetTrigger, covering on, off, good and
 * bad.
 */
using Telletia.Unity.Common;

public class MarkedToogleAnimatorController : AbstractBuildableAnimatorController {
    public static readonly string STATE_GOOD = "stateGood";
    public static readonly string STATE_BAD = "stateBad";
    public static readonly string STATE_OFF = "stateOff";
    public static readonly string STATE_ON = "stateOn";
    public static readonly string TRIGGER_GOOD = "triggerGood";
    public static readonly string TRIGGER_BAD = "triggerBad";
    public static readonly string TRIGGER_OFF = "triggerOff";
    public static readonly string TRIGGER_ON = "triggerOn";
    public static readonly string LAYER_0 = "0";
}
