using UnityEngine;

/// <summary>
/// Puzzle position.
/// </summary>
public class PuzzlePosition : MonoBehaviour
{

    /// <summary>
    /// Numéro de la pièce de puzzle
    /// </summary>
    [SerializeField]
    private int position;

    /// <summary>
    /// Gets the position.
    /// </summary>
    /// <value>The position.</value>
    public int Position
    {
        get
        {
            return position;
        }
    }

}
