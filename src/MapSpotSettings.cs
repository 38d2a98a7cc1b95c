/*
 * Inspector-set, read-only data for one map spot. UIMap turns each entry into a MapButton: Id ties
 * it to unlock state and clicks, GpsLocation places it, and Icon, Pivot and MinWidth pass straight
 * to MapButton.SetData.
 */
using System;

using UnityEngine;

#pragma warning disable 0649

//==============================================
// Class
//==============================================
[Serializable]
public class MapSpotSettings {
	
	//==============================================
	// Private/Protected AttributesPrivate Methods
	//==============================================
	[SerializeField] private int id = 0;
	/// <summary>
	/// x is longitude and y latitude, the order UIMap assumes.
	/// </summary>
	[SerializeField] private Vector2 gpsLocation = Vector2.zero;
	[SerializeField] private Vector2 pivot = Vector2.zero;
	[SerializeField] private float minWidth = 0;
	[SerializeField] private Sprite icon = null;

	//==============================================
	// Get/Set Variables
	//==============================================
	public Sprite Icon { get { return icon; } }
	public Vector2 GpsLocation { get { return gpsLocation; } }
	public Vector2 Pivot { get { return pivot; } }
	public float MinWidth { get { return minWidth; } }
	public int Id { get { return id; } }
}
