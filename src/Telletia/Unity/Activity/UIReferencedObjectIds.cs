/*
 * UI object ids: UI_n equals 10 plus n (UI_3 is 13) and REF_n equals 100 plus n; NONE is -1 and no
 * member is zero, so the default value names nothing.
 */
using UnityEngine;
using UnityEngine.UI;

using Telletia.Unity.UI;
using Telletia.Unity.Common;

namespace Telletia.Unity.Activity
{
	public enum UIReferencedObjectIds
	{
		NONE = -1,
		UI_ACTIVITY = 1,
		UI_1 = 11,
		UI_2 = 12,
		UI_3 = 13,
		UI_4 = 14,
		UI_5 = 15,
		UI_6 = 16,
		UI_7 = 17,
		UI_8 = 18,
		UI_9 = 19,

		REF_1 = 101,
		REF_2 = 102,
		REF_3 = 103,
		REF_4 = 104,
		REF_5 = 105,
		REF_6 = 106,
		REF_7 = 107,
		REF_8 = 108,
		REF_9 = 109
	}
}
