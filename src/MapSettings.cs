/*
 * Map configuration asset with two GPS corner points, a background texture, spot settings and a
 * list of places, exposed through read-only getters. MapActivity fetches it from a
 * MapSettingsContainer and passes the whole asset to the map UI.
 */
using System.Collections.Generic;
using UnityEngine;

//==============================================
// Class
//==============================================
public class MapSettings : ScriptableObject {

	//==============================================
	// Private/Protected AttributesPrivate Methods
	//==============================================
	[SerializeField] private Vector2 gpsLocationUpLeft = Vector2.zero;
	[SerializeField] private Vector2 gpsLocationDownRight = Vector2.zero;
	[SerializeField] private Texture backgroundMap = null;
	/// <summary>
	/// The lists default to null until they are set in the asset, so an unset list reads as null,
	/// not as empty.
	/// </summary>
	[SerializeField] private List<MapSpotSettings> spots = null;
	[SerializeField] private List<Vector2> places = null;

	//==============================================
	// Get/Set Variables
	//==============================================
	public Vector2 GpsLocationUpLeft { get { return gpsLocationUpLeft; } }
	public Vector2 GpsLocationDownRight { get { return gpsLocationDownRight; } }
	public Texture BackgroundMap { get { return backgroundMap; } }
	public List<MapSpotSettings> Spots { get { return spots; } }
	public List<Vector2> Places { get { return places; } }
}
