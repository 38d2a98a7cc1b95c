/*
 * Lays out spot buttons over a background texture by GPS coordinates and tracks the player's
 * position on it. SetData must run first: it rebuilds the buttons, unlocks druid items and
 * counters, computes the box enclosing all spots and places, then calls CropMap, which stretches
 * the background so that box fills the view. CropMap runs again on resize and orientation change.
 * SetLocation moves the indicator and switches buttons and audio on within 20 meters of a spot;
 * clicks and GoToSpot/GoToBonus raise SpotWanted/BonusWanted.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

using DradaTia;
using GeographicLib;

using Newtonsoft.Json;

using Telletia.Network;
using Telletia.Unity.UI;

//==============================================
// Class
//==============================================
public class UIMap : AdaptiveUserInterface, IUserInterfaceMap {
	
	//==============================================
	// Private/Protected AttributesPrivate Methods
	//==============================================
	[SerializeField] private GameObject poiPrefab = null;
	[SerializeField] private RawImage backgroundMap = null;
	[SerializeField] private Transform poiLayout = null;
	[SerializeField] private RectTransform locationIndicator = null;
	[SerializeField] private float paddingLeft = 0f;
	[SerializeField] private float paddingRight = 0f;
	[SerializeField] private float paddingTop = 0f;
	[SerializeField] private float paddingBottom = 0f;
	[SerializeField] private List<DruidItems> druidItems = null;
	[SerializeField] private List<MapDruidCounter> druidCounters = null;
	[SerializeField] private AudioSource audioSource = null;
	/// <summary>
	/// In meters, compared with the WGS84 geodesic distance from the player to each spot.
	/// </summary>
	private const float DISTANCE_SPOT_ACTIVATION = 20f;
	/// <summary>
	/// Whole map area, built top-left first so its height is negative and normalized y grows
	/// downward; every position is normalized against it.
	/// </summary>
	private Rect rectMap;
	private Rect rectCrop;
	/// <summary>
	/// CropMap does nothing until SetData has set rectMap and rectCrop.
	/// </summary>
	private bool isInitialized = false;
	private float mapAspectRatio;
	private MapSettings mapSettings = null;
	private List<MapButton> spotButtons = null;

	public event Action<int> SpotWanted;
	public event Action BonusWanted;
	//==============================================
	// AbstractUISection INHERITANCE
	//===
	public void OnRectTransformDimensionsChange() {
		Debug.Log(" OnRectTransformDimensionsChange()");

		// Unity sends this message when the RectTransform's size changes, so the crop is
		// recomputed for the new size.
		CropMap();
		UpdateDruidCount();
	}

	//==============================================
	// Private/Protected Methods
	//==============================================
	protected virtual void OnSpotWanted(int idSpot) {
		if (SpotWanted != null)
			SpotWanted(idSpot);
	}

	protected virtual void OnBonusWanted() {
		if (BonusWanted != null)
			BonusWanted();
	}

	//==============================================
	// Public Methods
	//==============================================
	public void GoToSpot(int idSpot) {
		OnSpotWanted(idSpot);
	}

	public void GoToBonus() {
		OnBonusWanted();
	}

	//==============================================
	// Private Methods
	//==============================================
	void Reset() {
		if (spotButtons != null) {
			spotButtons.Clear();
			spotButtons = null;
		}

		isInitialized = false;

		// Keeps the first child and removes all later ones; DestroyImmediate lowers childCount at
		// once, while a deferred Destroy would leave it unchanged and the loop would never end.
		while (poiLayout.childCount > 1)
			DestroyImmediate(poiLayout.GetChild(1).gameObject);
	}

	//==============================================
	// Public Methods
	//==============================================
	public void SetData(MapSettings mapSettings) {
		this.mapSettings = mapSettings;

		Reset();

		spotButtons = new List<MapButton>();

		backgroundMap.texture = mapSettings.BackgroundMap;
		mapAspectRatio = (float)mapSettings.BackgroundMap.width / mapSettings.BackgroundMap.height;

		rectMap = Rect.MinMaxRect(mapSettings.GpsLocationUpLeft.x, mapSettings.GpsLocationUpLeft.y, mapSettings.GpsLocationDownRight.x, mapSettings.GpsLocationDownRight.y);

		float minLongitude = float.MaxValue;
		float maxLongitude = float.MinValue;
		float maxLatitude = float.MinValue;
		float minLatitude = float.MaxValue;

		foreach (DruidItems item in druidItems) {
			item.Lock();
		}

		int countSpotUnlock = 0;

		foreach (MapSpotSettings spotSettings in mapSettings.Spots) {
			GameObject clone = Instantiate(poiPrefab, poiLayout);
			clone.transform.localEulerAngles = Vector3.zero;
			clone.transform.localPosition = Vector3.zero;

			// Druid items, all locked above, fill from index 0 in spot order: spots locked,
			// unlocked, unlocked use items 0, 0 and 1 and unlock items 0 and 1. The index never
			// passes the spot's position, so it stays below Spots.Count.
			DruidItems item = druidItems[countSpotUnlock];
			if (LRDApplication.IsDruidUnlocked(spotSettings.Id)) {
				item.Unlock();
				countSpotUnlock++;
			}

			MapButton mapButton = clone.GetComponent<MapButton>();

			mapButton.SetData(spotSettings.Id, spotSettings.Icon, spotSettings.GpsLocation, spotSettings.Pivot, spotSettings.MinWidth);
			mapButton.SetNormalizedPosition(GetNormalizedPositionInMap(spotSettings.GpsLocation));

			if (LRDApplication.IsDruidUnlocked(spotSettings.Id))
				mapButton.Press();

			// The id is copied into a local so the listener captures this spot's value.
			int idSpot = spotSettings.Id;
			mapButton.AddClickListener(delegate {
				OnSpotWanted(idSpot);
			});

			spotButtons.Add(mapButton);

			if (spotSettings.GpsLocation.x < minLongitude) minLongitude = spotSettings.GpsLocation.x;
			if (spotSettings.GpsLocation.x > maxLongitude) maxLongitude = spotSettings.GpsLocation.x;
			if (spotSettings.GpsLocation.y > maxLatitude) maxLatitude = spotSettings.GpsLocation.y;
			if (spotSettings.GpsLocation.y < minLatitude) minLatitude = spotSettings.GpsLocation.y;
		}

		// On parcourt les places
		foreach (Vector2 place in mapSettings.Places) {
			if (place.x < minLongitude) minLongitude = place.x;
			if (place.x > maxLongitude) maxLongitude = place.x;
			if (place.y > maxLatitude) maxLatitude = place.y;
			if (place.y < minLatitude) minLatitude = place.y;
		}

		foreach (MapDruidCounter druidCounter in druidCounters) {
			druidCounter.SetDruidCount(countSpotUnlock, mapSettings.Spots.Count);
		}

		// Top-left first, like rectMap, so both normalize with y growing downward.
		rectCrop = Rect.MinMaxRect(minLongitude, maxLatitude, maxLongitude, minLatitude);
		isInitialized = true;

		CropMap();
	}

	public override void On() {
		base.On();

		UpdateDruidCount();
		audioSource.volume = 0f;
	}

    public override void OnScreenOrientationChanged(ScreenOrientation screenOrientation) {
		base.OnScreenOrientationChanged(screenOrientation);

		CropMap();
		UpdateDruidCount();
	}

	protected virtual void Update() {   
	}

	private void UpdateDruidCount() {
		// Counters are shown only once every druid is unlocked, hidden otherwise.
		bool allDruidUnlocked = LRDApplication.IsAllDruidUnlocked();

		foreach (MapDruidCounter druidCounter in druidCounters) {
			if (allDruidUnlocked)
				druidCounter.On();
			else
				druidCounter.Off();
		}
	}

	private void CropMap() {
		if (!isInitialized)
			return;

		RectTransform backgroundRect = backgroundMap.GetComponent<RectTransform>();

		Rect mapRect = backgroundRect.rect;

		// Full stretch with zero offsets makes rect equal the parent's size, read below as width
		// and height; every anchor set afterwards is a fraction of it.
		backgroundRect.offsetMin = Vector2.zero;
		backgroundRect.offsetMax = Vector2.zero;
		backgroundRect.anchorMin = Vector2.zero;
		backgroundRect.anchorMax = Vector2.one;

		float width = backgroundRect.rect.width;
		float height = backgroundRect.rect.height;
		float aspectRatio = width / height;

		// Crop corners as fractions of the whole map: min is the top-left (lowest longitude,
		// highest latitude), max the bottom-right; after the flip y counts from the bottom.
		Vector2 normalizedMin = Rect.PointToNormalized(rectMap, rectCrop.min);
		Vector2 normalizedMax = Rect.PointToNormalized(rectMap, rectCrop.max);

		normalizedMin.y = 1 - normalizedMin.y;
		normalizedMax.y = 1 - normalizedMax.y;

		float width01 = Mathf.Abs(normalizedMin.x - normalizedMax.x);
		float height01 = Mathf.Abs(normalizedMin.y - normalizedMax.y);

		// Margins outside the crop box in crop widths or heights. Example: a crop from x 0.25 to
		// 0.75 gives width01 0.5 and leftRatio = rightRatio = 0.5, so anchors -0.5 to 1.5 make the
		// image twice the parent's width with the crop exactly filling it. width01 and height01
		// divide here, so the box needs nonzero width and height.
		float leftRatio = Mathf.Abs(normalizedMin.x) / width01;
		float bottomRatio = Mathf.Abs(normalizedMax.y) / height01;
		float rightRatio = Mathf.Abs(1 - normalizedMax.x) / width01;
		float topRatio = Mathf.Abs(1 - normalizedMin.y) / height01;

		backgroundRect.anchorMin = new Vector2(-leftRatio, -bottomRatio);
		backgroundRect.anchorMax = new Vector2(1 + rightRatio, 1 + topRatio);

		// Image size in parent widths and heights, and the parent's centre as a fraction of the
		// image; splitting the padding by these keeps that centre at the same fraction.
		float width_ratio = Mathf.Abs(leftRatio + rightRatio) + 1f;
		float height_ratio = Mathf.Abs(bottomRatio + topRatio) + 1f;

		float centreX = (leftRatio + 0.5f) / width_ratio;
		float centreInvX = 1 - centreX;
		float centreY = (bottomRatio + 0.5f) / height_ratio;
		float centreInvY = 1 - centreY;

		// Padding is scaled by the image size so the crop box ends up inset by the padding in
		// pixels. Example: parent 1000 px, width_ratio 2, left and right 50: paddingWidth 200,
		// split 100/100, anchors -0.4 to 1.4, crop spans 900 px.
		float paddingWidth = width_ratio * (paddingLeft + paddingRight);
		float paddingHeight = height_ratio * (paddingTop + paddingBottom);

		// Half of right minus left padding; it moves shrink from one side to the other so unequal
		// paddings give unequal insets.
		float paddingOffsetX = (paddingLeft + paddingRight) / 2f - paddingLeft;
		float paddingOffsetY = (paddingTop + paddingBottom) / 2f - paddingBottom;


		float paddingLeftRatio = paddingWidth * centreX - paddingOffsetX;
		float paddingRightRatio = paddingWidth * centreInvX + paddingOffsetX;
		float paddingBottomRatio = paddingHeight * centreY - paddingOffsetY;
		float paddingTopRatio = paddingHeight * centreInvY + paddingOffsetY;

		backgroundRect.anchorMin = new Vector2(backgroundRect.anchorMin.x + paddingLeftRatio / width, backgroundRect.anchorMin.y + paddingBottomRatio / height);
		backgroundRect.anchorMax = new Vector2(backgroundRect.anchorMax.x - paddingRightRatio / width, backgroundRect.anchorMax.y - paddingTopRatio / height);

		leftRatio = -backgroundRect.anchorMin.x;
		bottomRatio = -backgroundRect.anchorMin.y;
		rightRatio = backgroundRect.anchorMax.x;
		topRatio = backgroundRect.anchorMax.y;

		width_ratio = Mathf.Abs(leftRatio + rightRatio);
		height_ratio = Mathf.Abs(bottomRatio + topRatio);

		centreX = (leftRatio + 0.5f) / width_ratio;
		centreInvX = 1 - centreX;
		centreY = (bottomRatio + 0.5f) / height_ratio;
		centreInvY = 1 - centreY;

		float viewRectRatio = backgroundRect.rect.width / backgroundRect.rect.height;

		// Each branch rebuilds one axis so the image's pixel width equals its pixel height, spread
		// around centreX or centreY. Example: parent 2000 by 1000 with height_ratio 1.8 gives
		// changeAmount -0.1, width 0.9 parent widths, 1800 px, equal to the 1800 px height.
		if (viewRectRatio > mapAspectRatio) {
			float changeAmount = height_ratio / aspectRatio - 1;

			backgroundRect.anchorMin = new Vector2(-centreX * changeAmount, backgroundRect.anchorMin.y);
			backgroundRect.anchorMax = new Vector2(1 + centreInvX * changeAmount, backgroundRect.anchorMax.y);
		}
		else {
			float changeAmount = width_ratio * aspectRatio - 1;

			backgroundRect.anchorMin = new Vector2(backgroundRect.anchorMin.x, -centreY * changeAmount);
			backgroundRect.anchorMax = new Vector2(backgroundRect.anchorMax.x, 1 + centreInvY * changeAmount);
		}
	}

	public void SetLocation(Location location) {
		// Longitude goes in x and latitude in y to match rectMap; SetData must come first, since
		// spotButtons is null before it.
		SetTransformLocation(locationIndicator, new Vector2(location.Longitude, location.Latitude));
		
		bool isHearable = false;
		foreach (MapButton mapButton in spotButtons) {
			int flags = GeodesicMask.DISTANCE;
			// GeographicLib's inverse problem with only the distance requested; s12 is meters on
			// the WGS84 ellipsoid. Latitude comes first, so the button's y is passed before its x.
			GeodesicData g = Geodesic.WGS84.Inverse(mapButton.Location.y, mapButton.Location.x, location.Latitude, location.Longitude, flags);
			if (g.s12 < DISTANCE_SPOT_ACTIVATION) { 
				isHearable = true;
				// On and Off run only when IsOn/IsOff report a different state, so repeated fixes
				// don't retrigger them.
				if (!mapButton.IsOn(true))
					mapButton.On();
			} else {
				if (!mapButton.IsOff(true))
					mapButton.Off();
			}
		}

		audioSource.volume = isHearable ? 1f : 0f;
	}

	//==============================================
	// Private Methods
	//==============================================
	private Vector2 GetNormalizedPositionInMap(Vector2 gpsPosition) {
		// Unity clamps each coordinate to 0..1, so points outside the map land on its border.
		// Example: the up-left corner gives (0, 0), flipped to (0, 1), the top-left in UI anchors.
		Vector2 normalizedPosition = Rect.PointToNormalized(rectMap, gpsPosition);

		return new Vector2(normalizedPosition.x, 1 - normalizedPosition.y);
	}

	private void SetTransformLocation(RectTransform rectTransform, Vector2 location) {
		Vector2 normalizedPosition = GetNormalizedPositionInMap(location);

		rectTransform.anchorMin = normalizedPosition;
		rectTransform.anchorMax = normalizedPosition;
		rectTransform.anchoredPosition = new Vector3(0, 0);
	}
}
