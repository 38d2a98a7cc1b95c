/*
 * Caches the current Unity player activity once, on the first use of Get, after attaching the
 * calling thread to JNI.
 */
using UnityEngine;

public static class AndroidActivity {
		static readonly AndroidJavaObject	ms_JO_Activity;

		static AndroidActivity ()
		{
			AndroidJNI.AttachCurrentThread ();
			using (var clazz = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
				ms_JO_Activity = clazz.GetStatic<AndroidJavaObject>("currentActivity");
				if(ms_JO_Activity == null)
				{
					// After this error, Get returns null for the rest of the run, since the static
					// constructor runs only once.
					Debug.LogError("AndroidActivity :: Cannot get activity");
				}
			}
		}

		public static AndroidJavaObject Get ()
		{
			return ms_JO_Activity;
		}
	}
