// Stand-in for the Google Mobile Ads (AdMob) plug-in: banner and interstitial.
namespace GoogleMobileAds.Api
{
	public enum AdPosition { Bottom }

	public class AdSize
	{
		public static readonly AdSize SmartBanner = new AdSize();
	}

	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class BannerView
	{
		public BannerView(string adUnitId, AdSize adSize, AdPosition position) { }

		/// <summary>
		/// Only logs here; the real plug-in requests an ad from the network.
		/// </summary>
		public void LoadAd(AdRequest request) { UnityEngine.Engine.Log("ad: banner load"); }
		public void Show() { UnityEngine.Engine.Log("ad: banner show"); }
		public void Hide() { UnityEngine.Engine.Log("ad: banner hide"); }
	}

	public class InterstitialAd
	{
		public InterstitialAd(string adUnitId) { }
	}
}
