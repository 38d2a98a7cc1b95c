/*
 * Extends the on/off toggle contract with a second pair of states, pressed and released, with
 * matching setters, flip, queries and events.
 */
using UnityEngine;
using System;

namespace Telletia.Unity.Common
{
	public interface IMecanimedPressableToggleObject : IMecanimedToggleObject
	{
		void Press();
		void Release();
		void TogglePressedReleased();
		bool IsPressed(bool bIncludeInTransistion = false);
		bool IsReleased(bool bIncludeInTransistion = false);

		event Action TurningPressed;
		event Action TurningReleased;
	}
}
