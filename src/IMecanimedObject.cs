/// <summary>
/// Animated object contract: fires named triggers and asks about the current state or transition on
/// an animator layer.
/// </summary>
public interface IMecanimedObject {
	
	void SetTrigger (string strTrigger, bool bResetAllTriggers = true, bool bImmediatly = true);
	bool IsCurrentState (string strStateName, bool bIncludeInTransistion = false, int iLayerIndex = 0);
	bool IsInTransition (int iLayerIndex = 0);
}
