/*
 * Map object ids; NONE is zero, and the settings container is 100.
 */
using UnityEngine;
using UnityEngine.UI;

using Telletia.Unity.UI;
using Telletia.Unity.Common;

namespace Telletia.Unity.Activity
{
	public enum MapReferencedObjectIds
	{
		NONE = 0,
		UI_MAP = 1,
		MAP_SETTINGS_CONTAINER = 100,
	}
}
