using UnityEngine;
using Telletia.Localization;

#pragma warning disable 0649

//==============================================
// Class
//==============================================
public class MarketGameSettings : ScriptableObject {
	//==============================================
	// Private/Protected AttributesPrivate Methods
	//==============================================
	[SerializeField] private GameObject dictionnary = null;

	//==============================================
	// Get/Set Variables
	//==============================================
	public GameObject Dictionary { get { return dictionnary; } }
}
