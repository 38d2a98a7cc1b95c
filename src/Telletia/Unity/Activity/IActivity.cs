/*
 * Members for loading, starting, updating, stopping and unloading an activity, plus screen
 * orientation changes, with events for load, unload, work begin and end, and ResultReached
 * carrying an ActivityResultCode.
 */
using UnityEngine;
using System;

namespace Telletia.Unity.Activity
{
	public interface IActivity
	{
		event Action IsLoaded;
		event Action IsUnloaded;
		event Action WorkingBegin;
		event Action WorkingEnd;
		event Action<ActivityResultCode> ResultReached;

		void Load();
		void Start();
		bool IsStopped();
		void Stop(bool bImmediatly = false);
		void Unload();
		void Update();
		void OnScreenOrientationChanged(ScreenOrientation screenOrientation);
	}
}
