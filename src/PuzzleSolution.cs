using UnityEngine;
using Telletia.Unity.Common;

public class PuzzleSolution : StandardToggleObject {
	
	/// <summary>
	/// Référence vers l'interface de puzzle.
	/// </summary>
	[SerializeField]
	private UIPuzzle uiPuzzle;

	public void End()
	{
		Debug.Log ("OnEnd");
		uiPuzzle.OnPuzzleSolutionEnd ();
	}
}
