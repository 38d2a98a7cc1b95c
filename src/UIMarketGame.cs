/*
 * Drag-and-drop sorting screen where each item belongs in a basket of its type. Awake hooks every
 * item's drag events; dragging shows the item's term in the selection label, and dropping tests
 * the pointer against each basket, either sending the item back or counting it. When the found
 * count reaches the number of items not typed NONE, End is raised; the counter text refreshes on
 * On and after each correct drop.
 */
using System;

using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

using TMPro;

using I2.Loc;
using Telletia.Unity.UI;

//==============================================
// Class
//==============================================
public class UIMarketGame : AdaptiveUserInterface, IUserInterfaceMarketGame {
	
	//==============================================
	// Private/Protected AttributesPrivate Methods
	//==============================================
	[SerializeField] private Camera camera = null;
	[SerializeField] private List<MarketItem> items = null;
	[SerializeField] private List<MarketBasket> baskets = null;
	[SerializeField] private TextMeshProUGUI textItemFound = null;
	[SerializeField] private MarketSelection selection;
	[SerializeField] private RectTransform dragArea = null;

	private int foundItemCount = 0;

	private const string TERM_ITEM_FOUND = "marketGame_itemFound";
	private const string TERM_ITEMS_FOUND = "marketGame_itemsFound";

	public event Action End;
	//==============================================
	// AbstractUserInterface INHERITANCE
	//===
	protected override void Awake() {
		base.Awake();
		
		foreach (MarketItem item in items) {
			item.DragArea = dragArea;
			item.DragBegin += OnDragItem;
			item.DragEnd += OnDropItem;
		}
		
		foundItemCount = 0;
	}
	
	//==============================================
	// Private/Protected Methods
	//==============================================
	private void OnEnd() {
		if (End != null) End();
	}
	
	public override void On() {
    	base.On();
    	
    	UpdateItemsFound();
    }

    [SerializeField] private CanvasGroup[] customCanvasGroup;

	//==============================================
	// Private Methods
	//==============================================
	private void OnDragItem(MarketItem item, PointerEventData eventData) {
		selection.On(item.Term);
	}
	
	private void OnDropItem(MarketItem item, PointerEventData eventData) {
		selection.Off();
		
		// On parcourt les taniods pour savoir ou l'item est déposé
		MarketBasket foundBasket = null;
		foreach (MarketBasket basket in baskets) {
			// The first basket whose rectangle contains the release point wins; the camera
			// converts the screen point for that test.
			if (RectTransformUtility.RectangleContainsScreenPoint(basket.GetComponent<RectTransform>(), eventData.position, camera)) {
				foundBasket = basket;
				break;
			}
		}
		

		// Missing every basket only returns the item; a wrong basket also vibrates and shows the
		// bad mark.
		if (foundBasket == null || foundBasket.Type != item.Type) {
			item.ResetPosition();
			if (foundBasket != null) {
				Handheld.Vibrate();
				foundBasket.Mark(false);
			}
		}
		else {
			foundItemCount++;

			item.Hide();
			
			UpdateItemsFound();
			
			foundBasket.Mark(true);
			foundBasket.AddContent();


			// Items typed NONE are excluded from the target, so End fires once every other item is
			// placed.
			if (foundItemCount == items.FindAll(x => x.Type != MarketItemType.NONE).Count)
				OnEnd();
		}
	}
	
	private void UpdateItemsFound() {
		// Plural term only above one, so 0 and 1 use the singular; the text reads like "3/5 "
		// followed by the translation.
		string itemFoundMsg = LocalizationManager.GetTermTranslation(foundItemCount > 1 ? TERM_ITEMS_FOUND : TERM_ITEM_FOUND);
		textItemFound.text = foundItemCount + "/" + items.FindAll(x => x.Type != MarketItemType.NONE).Count + " " + itemFoundMsg;
	}
}
