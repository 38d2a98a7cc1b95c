/*
 * Spot object ids; the settings container shares the value 100 with the map ids.
 */
using UnityEngine;
using UnityEngine.UI;

using Telletia.Unity.UI;
using Telletia.Unity.Common;

namespace Telletia.Unity.Activity
{
	public enum SpotReferencedObjectIds
	{
		NONE = 0,
		UI_SPOT = 1,
		MAP_SETTINGS_CONTAINER = 100,
	}
}
