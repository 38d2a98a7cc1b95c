using UnityEngine;

/// <summary>
/// Class qui gerer une collection de chevalier en meme temps
/// </summary>
public class RAGateKnightController : MonoBehaviour
{
    #region Fields

    private static readonly string[] IdleStateNammes = { "Selfie", "Idle" };

    /// <summary>
    /// La liste des chevilier (2)
    /// </summary>
    [SerializeField]
    private RAGateKnight[] knights;

    #endregion

    #region Public Methods

    /// <summary>
    /// Envoi l'ordre FIGHT a tous les chevaliers de la liste
    /// </summary>
    public void Fight()
    {
        foreach (var knight in knights)
            knight.Fight();
    }

    /// <summary>
    /// Envoi l'ordre IDLE a tous les chevaliers de la liste
    /// </summary>
    public void Idle()
    {
        foreach (var knight in knights)
            knight.Idle();
    }

    public bool IsIdle()
    {
        foreach(var knight in knights)
        {
            foreach(string oneName in IdleStateNammes)
            {
                if (knight.IsCurrentState(oneName, layer: 1))
                    return true;
            }
        }
        return false;
    }

    #endregion
}
