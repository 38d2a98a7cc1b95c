/*
 * Market item categories; NONE equals zero, the enum's default value.
 */
using UnityEngine;

public enum MarketItemType
{
	NONE = 0,
	FRUIT_AND_VEGETABLE = 1,
	MEET_AND_FISH = 2,
	DRINK = 3
}
