// Stand-in for the Unity Ads plug-in: Advertisement, ShowOptions, ShowResult.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		static float initTime;

		public static bool isInitialized { get; private set; }

		public static void Initialize(string gameId)
		{
			if (isInitialized) return;
			isInitialized = true;
			initTime = Time.time;
		}

		// A test ad is ready once a second of game time has passed since Initialize.
		public static bool IsReady()
		{
			return isInitialized && Time.time >= initTime + 1f;
		}

		public static void Show(string zoneId, ShowOptions options)
		{
			Engine.Log("ad: unity " + (zoneId ?? "default"));
			if (options != null && options.resultCallback != null) options.resultCallback(ShowResult.Finished);
		}
	}
}
