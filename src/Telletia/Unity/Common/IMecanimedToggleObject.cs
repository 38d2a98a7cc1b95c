/*
 * On/off contract: setters, a flip, state queries with an optional flag defaulting to false, and
 * change events.
 */
using UnityEngine;
using System;

namespace Telletia.Unity.Common
{
	public interface IMecanimedToggleObject
	{
		void On();
		void Off();
		void Toggle();
		bool IsOn(bool bIncludeInTransistion = false);
		bool IsOff(bool bIncludeInTransistion = false);

		event Action TurningOff;
		event Action TurningOn;
	}
}
