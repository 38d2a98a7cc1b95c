using UnityEngine;
using Telletia.Unity.UI;
using Telletia.Unity.Common;
using System.Collections.Generic;
using UnityEngine.EventSystems;

public class UIPuzzle : AdaptiveUserInterface, IUserInterfacePuzzle
{
	/// <summary>
	/// Référence a la caméra UI
	/// </summary>
	[SerializeField]
	private Camera camera;

	/// <summary>
	/// Référence vers la collection de pîeces du puzzle (en réusltats remplacée par le clone)
	/// </summary>
	[SerializeField]
	private List<PuzzleItem> pieces;

	/// <summary>
	/// Référence vers la zone de pièces de gauche
	/// </summary>
	[SerializeField]
	private RectTransform piecesAreaLeft;

	/// <summary>
	/// Référence vers la zone de pièces de droite
	/// </summary>
	[SerializeField]
	private RectTransform piecesAreaRight;

	/// <summary>
	/// Référence vers la zone de puzzle
	/// </summary>
	[SerializeField]
	private RectTransform puzzleArea;

	/// <summary>
	/// Référence
	/// </summary>
	[SerializeField]
	private float scaleFactor;

	/// <summary>
	/// Référence de la solution du puzzle.
	/// </summary>
	[SerializeField]
	private PuzzleSolution puzzleSolution;

	/// <summary>
	/// Référence à un prefab de particule désigant une place de pièce trouvée/
	/// </summary>
	[SerializeField]
	private List<ParticleSystem> particles;

	/// <summary>
	/// Référence à un prefab dont on se sert pour designer l'emplacement des pièces.
	/// </summary>
	[SerializeField]
	private GameObject prefab;

	/// <summary>
	/// Compte le nombre de pièces trouvées.
	/// </summary>
	private int foundItemCount;

	/// <summary>
	/// Références des places de pioces.
	/// </summary>
	private List<RectTransform> spots;

	/// <summary>
	/// Événement de fin d'interface.
	/// </summary>
	public event System.Action End;

	/// <summary>
	/// Éffectue les opérations nécessaire pour passer en mode On
	/// </summary>
	public override void On ()
	{
		// Appel de la classe de base
		base.On ();

		float spacing = (GetComponent<RectTransform> ().rect.width - puzzleArea.rect.width) / 2f;

		piecesAreaLeft.SetSizeWithCurrentAnchors (RectTransform.Axis.Horizontal, spacing);
		piecesAreaRight.SetSizeWithCurrentAnchors (RectTransform.Axis.Horizontal, spacing);

		// Les emplacements ne sont créés qu'au premier affichage : un nouvel affichage garde la partie en cours
		if (spots != null)
			return;

		List<int> sequence = new List<int> ();

		spots = new List<RectTransform> ();

		bool isLeft = true;

		foreach (PuzzleItem piece in pieces) {

			// Création de l'emplacement
			GameObject spot = Instantiate (prefab);
			spot.name = piece.name + "_spot";
			spot.transform.parent = piece.transform.parent;
			RectTransform spotRectTransform = spot.GetComponent<RectTransform> ();
			RectTransform pieceRectTransform = piece.GetComponent<RectTransform> ();
			spotRectTransform.localRotation = pieceRectTransform.localRotation;
			spotRectTransform.localScale = pieceRectTransform.localScale;
			spotRectTransform.localPosition = pieceRectTransform.localPosition;
			spotRectTransform.localScale = pieceRectTransform.localScale;
			spotRectTransform.anchorMax = pieceRectTransform.anchorMax;
			spotRectTransform.anchorMin = pieceRectTransform.anchorMin;
			spotRectTransform.pivot = pieceRectTransform.pivot;
			spotRectTransform.anchoredPosition = pieceRectTransform.anchoredPosition;
			spotRectTransform.offsetMax = pieceRectTransform.offsetMax;
			spotRectTransform.offsetMin = pieceRectTransform.offsetMin;

			// Ajout de la pièce
			piece.transform.SetParent ((isLeft) ? piecesAreaLeft.transform : piecesAreaRight.transform, true);
			piece.transform.localPosition = Vector3.zero;
			isLeft = !isLeft;

			spots.Add (spotRectTransform);
		}

		FillArea (piecesAreaLeft);
		FillArea (piecesAreaRight);
	}

	/// <summary>
	/// Calls when user interface begins to appear.
	/// </summary>
	protected override void OnTurningOn ()
	{
		base.OnTurningOn ();
	}

	/// <summary>
	/// Ends the user interface.
	/// </summary>
	private void OnEnd()
	{
		if (End != null)
			End ();
	}

	/// <summary>
	/// Distributes the pieces held by the specified area.
	/// </summary>
	/// <param name="area">Référence de la zone qui contient les place ou seront ajoutées les pièces trouvées.</param>
	private void FillArea(RectTransform area)
	{
		float rectHeight = 0;
		float rectWidth = 0;
		for (int i = 0; i < area.transform.childCount; ++i) {
			var rectTransform = area.transform.GetChild (i).GetComponent<RectTransform> ();
			float itemWidth = rectTransform.rect.width;
			float itemHeight = rectTransform.rect.height;
			if (itemWidth > rectWidth) {
				rectWidth = itemWidth;
			}
			if (itemHeight > rectHeight) {
				rectHeight = itemHeight;
			}
		}

		float minX = 0;
		float maxX = area.rect.width - rectWidth * scaleFactor;
		float minY = 0;
		float maxY = area.rect.height - rectHeight * scaleFactor;
		float deltaY = (maxY - minY) / Mathf.Max (1, area.transform.childCount - 1);

		for (int i = 0; i < area.transform.childCount; ++i)
			area.transform.GetChild (i).GetComponent<PuzzleItem> ().SetUnfoundPosition (new Vector2 (Random.Range (minX, maxX), minY + deltaY * i), scaleFactor);

	}

	/// <summary>
	/// Sert à gérer les évenements du drag and drop des pièces aui composent le puzzle.
	/// </summary>
	protected override void Awake()
	{
		base.Awake ();
		RectTransform dragArea = GetComponent<RectTransform> ();
		foreach (PuzzleItem piece in pieces) {
			piece.DragArea = dragArea;
			piece.DragBegin += OnDragItem;
			piece.DragEnd += OnDropItem;
		}

		foundItemCount = 0;
	}

	/// <summary>
	/// Appelée lorsqu'on essaie de trouver une pièce.
	/// </summary>
	/// <param name="item">Référence vers la pièce.</param>
	/// <param name="eventData">Position.</param>
	private void OnDragItem(PuzzleItem item, PointerEventData eventData)
	{
	}

	/// <summary>
	/// Appelé lorsque l'on a trouvé la bonne pièce ou non.
	/// </summary>
	/// <param name="item">Référence vers la pièce trouvée.</param>
	/// <param name="eventData">Position de la pièce.</param>
	private void OnDropItem(PuzzleItem item, PointerEventData eventData)
	{
		RectTransform foundSpot = null;
		foreach (var spot in spots) {
			if (RectTransformUtility.RectangleContainsScreenPoint (spot, eventData.position, camera)) {
				foundSpot = spot;
				break;
			}
		}

		if (foundSpot == null) {
			item.ResetPosition ();
		} else {
			
			int foundSpotIndex = spots.IndexOf (foundSpot);
			int pieceIndex = pieces.IndexOf (item);

			if (foundSpotIndex == pieceIndex) {
				Debug.Log ("Found");
				item.SetAsFound (foundSpot);
				if (IsWin ()) {
					EmitParticles ();
					puzzleSolution.On ();
				}
			} else {
				item.ResetPosition ();
				Handheld.Vibrate ();
			}
		}
	}

	private bool IsWin()
	{
		return piecesAreaLeft.childCount + piecesAreaRight.childCount == 0;
	}

	/// <summary>
	/// Demarre les particules qui indiquent qu'une pièce a été trouvée.
	/// </summary>
	private void EmitParticles()
	{
		foreach (var particle in particles)
			particle.Play ();
	}

	public void OnPuzzleSolutionEnd()
	{
		OnEnd ();
	}
}
