/*
 * Activity result codes; NONE is -1, so the unset default value zero equals GOTO_HOME.
 */
using Telletia.Unity.Activity;

namespace Telletia.Unity.Activity
{
	public enum ActivityResultCode
	{
		NONE = -1,
		GOTO_HOME = 0,
		GOTO_PREVIOUS = 1,
		GOTO_NEXT = 2,

		GOTO_GAME_1 = 3,
		GOTO_GAME_2 = 4,

		GOTO_DRUID = 5,
		GOTO_BONUS = 6,
		GOTO_MAP = 7
	}
}
