/*
 * Base UI contract: the on/off toggle members plus a pause switch.
 */
using UnityEngine;

using Telletia.Unity.Common;
using Telletia.Unity.UI;

using TMPro;

namespace Telletia.Unity.UI
{
	public interface IUserInterfaceBase : IMecanimedToggleObject
	{
		void Pause(bool bPause);
	}
}
