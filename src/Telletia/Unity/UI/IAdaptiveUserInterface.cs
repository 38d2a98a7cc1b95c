/*
 * Extends the base UI contract with a screen orientation change callback.
 */
using UnityEngine;

using Telletia.Unity.Common;
using Telletia.Unity.UI;

namespace Telletia.Unity.UI
{
	public interface IAdaptiveUserInterface : IUserInterfaceBase
	{
		void OnScreenOrientationChanged(ScreenOrientation screenOrientation);
	}
}
