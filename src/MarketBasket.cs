/*
 * Drop target for the market game that shows feedback by firing animator triggers through the
 * inherited SetTrigger. UIMarketGame compares Type with a dropped item's type, then calls Mark
 * and, on a match, AddContent.
 */
using UnityEngine;

using Telletia.Common;
using Telletia.Unity.Common;

//==============================================
// Class
//==============================================
public class MarketBasket : MecanimedObject {
	//==============================================
	// Private/Protected AttributesPrivate Methods
	//==============================================
	private const string TriggerGood = "triggerGood";
	private const string TriggerBad = "triggerBad";
	private const string TriggerAdd = "triggerAdd";
	private const string TriggerEmpty = "triggerEmpty";

	[SerializeField] private MarketItemType type = MarketItemType.NONE;

	//==============================================
	// Get/Set Variables
	//==============================================
	public MarketItemType Type { get { return type; } }

	//==============================================
	// Public Methods
	//==============================================
	public void Mark(bool bGood) {
		// true fires the good trigger and false the bad one; UIMarketGame passes false when the
		// dropped item's type differs.
		SetTrigger(bGood ? TriggerGood : TriggerBad);
	}

	public void AddContent() {
		SetTrigger(TriggerAdd);
	}

	public void ResetContent() {
		SetTrigger(TriggerEmpty);
	}
}
