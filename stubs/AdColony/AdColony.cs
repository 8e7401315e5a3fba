// Stand-in for the AdColony plug-in: Ads, InterstitialAd, AdOptions. A requested ad is ready a second of game time later.
using System;
using UnityEngine;

namespace AdColony
{
	public class AdOptions { }

	public class InterstitialAd
	{
		internal readonly string zoneId;
		internal InterstitialAd(string zoneId) { this.zoneId = zoneId; }
	}

	public static class Ads
	{
		public static event Action<InterstitialAd> OnRequestInterstitial;
		public static event Action<string> OnRequestInterstitialFailedWithZone;
		public static event Action<string, bool, string, int> OnRewardGranted;

		static bool pending;
		static float requestTime;
		static string pendingZone;
		static Driver driver;

		public static void RequestInterstitialAd(string zoneId, AdOptions adOptions)
		{
			if (!pending) {
				pending = true;
				requestTime = Time.time;
				pendingZone = zoneId;
			}
			if (driver == null) {
				// The SDK keeps a GameObject named AdColony across scenes.
				GameObject go = new GameObject("AdColony");
				UnityEngine.Object.DontDestroyOnLoad(go);
				driver = go.AddComponent<Driver>();
			}
		}

		public static void ShowAd(InterstitialAd ad)
		{
			Engine.Log("ad: adcolony " + ad.zoneId);
			if (OnRewardGranted != null) OnRewardGranted(ad.zoneId, true, "reward", 1);
		}

		internal class Driver : MonoBehaviour
		{
			void Update()
			{
				if (!pending || Time.time < requestTime + 1f) return;
				pending = false;
				if (OnRequestInterstitial != null) OnRequestInterstitial(new InterstitialAd(pendingZone));
			}
		}
	}
}
