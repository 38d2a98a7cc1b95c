using UnityEngine;
using Telletia.Unity.Common;

/// <summary>
/// Classe pour gerer l'animation des chevaliers dans le jeux RA Gate
/// </summary>
public class RAGateKnight : StandardToggleObject
{
    /// <summary>
    /// Nom du trigger pour l'etat de combat
    /// </summary>
    private const string TRIGGER_FIGHT = "triggerFight";

    /// <summary>
    /// Nom du trigger pour l'etat de neutre
    /// </summary>
    private const string TRIGGER_IDLE = "triggerIdle";

    public void Fight()
    {
        SetTrigger(TRIGGER_FIGHT, false, true);

        if (IsOff())
            On();
    }

    public void Idle()
    {
        SetTrigger(TRIGGER_IDLE, false, true);

        if (IsOff())
            On();
    }
}
