/*
 * A toggle that displays the term of the item being dragged. On(term) sets the Localize term
 * before switching on, so the label is already updated when it appears.
 */
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

using TMPro;

using Telletia.Common;
using Telletia.Unity.Common;

#pragma warning disable 0649

//==============================================
// Class
//==============================================
public class MarketSelection : StandardToggleObject {
	
	//==============================================
	// Private/Protected AttributesPrivate Methods
	//==============================================
	[SerializeField] private Localize locSelectedItem = null;

	public void On(string term) {
		locSelectedItem.SetTerm(term);
		On();
	}
}
