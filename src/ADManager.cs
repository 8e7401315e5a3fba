/*
 * Shows rewarded video ads from AdColony and Unity Ads, and builds an AdMob interstitial and a
 * banner that loads hidden. In the AdColony cycle, DelayReadyAD requests an ad, the request event
 * stores it in _ad, and CheckBtn matches the video button to it 0.3 s later. A granted reward runs
 * AdcoloySuccess, which pays one gold and requests the next ad. A finished Unity ad pays one heart
 * and tells manager to close the shop.
 */
using UnityEngine;
using GoogleMobileAds;
using GoogleMobileAds.Api;
using System;
using CodeStage.AntiCheat.ObscuredTypes;

using CodeStage.AntiCheat.Storage;
using Stores.Billing;
using UnityEngine.Purchasing;


using UnityEngine.Advertisements;

public class ADManager : MonoBehaviour {

	public string admobAOSId;
	public string admobIOSId;

	private InterstitialAd interstitial;
	
	private AdRequest requestAdmob;
	public BannerView bannerView;

	public string adcoloyAOSId;
	public string adcoloyAOSAppId;
	public string adcoloyIOSId;
	public string adcoloyIOSAppId;


	public AdColony.InterstitialAd _ad;

	public UISprite giftItemimg;

	public GameObject manager;


	public GameObject videoBtn;

	static System.Action<string,bool,string,int> pl;
	string appId = string.Empty;
	string zoneIds = string.Empty;

	ShowOptions _ShowOpt = new ShowOptions();

	private static ADManager instance = null;
	/// <summary>
	/// Caches the scene's ADManager and returns null when there is none. Unity's overloaded ==
	/// treats a destroyed instance as null, so after a scene change the lookup runs again.
	/// </summary>
	public static ADManager GetInstance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType(typeof(ADManager)) as ADManager;
				if (instance == null)
				{
					return null;
				}
			}
			return instance;
		}
	}

	// Use this for initialization
	void Start () {

		appId = adcoloyAOSAppId;
		zoneIds = adcoloyAOSId;


		//AdColony Config Setting
		AdColony.Ads.OnRequestInterstitial += (AdColony.InterstitialAd ad) => {
			_ad = ad;
			// These handlers call GetInstance rather than this, so events raised after a scene
			// change reach the live manager.
			GetInstance.Invoke ("CheckBtn", 0.3f);
		};
		AdColony.Ads.OnRequestInterstitialFailedWithZone += zoneId => {
			// A failed request clears the cached ad, so CheckBtn hides the button.
			_ad = null;
			GetInstance.Invoke ("CheckBtn", 0.3f);
		};

		AdColony.Ads.OnRewardGranted += (zoneId,success,name,amount) => {
			
			
			if(success && this != null){

				// Only a successful reward grants gold, once: the SDK keeps the handlers of the ADManagers
				// of earlier scenes, which are destroyed. A failed or skipped view leaves the button
				// state to the next request.
				GetInstance.Invoke ("AdcoloySuccess",0.3f);
			}
			
			
			
		};
		
		Invoke("DelayReadyAD",1f);

		//Unity Setting
		this._ShowOpt.resultCallback = this.OnAdsShowResultCallBack;
		Advertisement.Initialize (string.Empty);

		//AdMod Setting
		this.interstitial = new InterstitialAd(admobAOSId);
	
		// The banner loads at once but stays hidden until other code shows it through the public
		// field.
		this.bannerView = new BannerView(admobAOSId, AdSize.SmartBanner, AdPosition.Bottom);
		this.requestAdmob = new AdRequest.Builder().Build();
		bannerView.LoadAd (this.requestAdmob);
		bannerView.Hide ();
	}
	
	// Update is called once per frame
	void Update () {
		
	}


	public void ShowAD(ADMode admode){
		
		if (admode.Equals(ADMode.Adcoloy)) {


			if (_ad != null) {
				AdColony.Ads.ShowAd (_ad);
			}

		} else {
			
			if (Advertisement.IsReady ()) {
				Advertisement.Show (null, _ShowOpt);
			}
			
		}

	
	}


	/// <summary>
	/// Each call starts a new AdColony request but reports only whether an ad was already cached.
	/// The request's answer arrives later through the events set in Start. For Unity Ads, readiness
	/// is returned directly.
	/// </summary>
	public bool IsReadyAD(ADMode admode){


		if (admode == ADMode.Adcoloy) {
		
			AdColony.Ads.RequestInterstitialAd(zoneIds, null);
			
			if(_ad == null){
				return false;
			}
			
			return true;

		
		} else {
		

			return Advertisement.IsReady();
		
		}
	}


	/// <summary>
	/// Only Finished pays; skipped or failed views grant nothing.
	/// </summary>
	void OnAdsShowResultCallBack (ShowResult result)
	{
		if (result == ShowResult.Finished) {
			
			onGiftPopup(ADMode.UnityAD);
			manager.SendMessage("closeShop");
		}
	}



	/// <summary>
	/// AdColony rewards one gold and every other mode one heart, saved at once to PlayerPrefs; the
	/// first child label reads "X1".
	/// </summary>
	public void onGiftPopup(ADMode admode){
		giftItemimg.width = 116;
		giftItemimg.height = 110;
		
		if (admode == ADMode.Adcoloy) {
			
			//gold
			giftItemimg.spriteName = "main_gold_large";
			Vars.myGold ++;
			PlayerPrefs.SetInt("myGold",Vars.myGold);
		} else {
			
			//buy heart
			giftItemimg.spriteName = "shop_strawberry_large";
			Vars.myHeart ++;
			PlayerPrefs.SetInt("myHeart",Vars.myHeart);
		}
		
		giftItemimg.transform.GetChild(0).GetComponent<UILabel>().text = "X" + 1;
		
		Singleton<AudioManager>.Instance.Play (Vars.sound.getSnd ("snd_char_gift_present"));
		manager.SendMessage("giftPopup");
	}


	/// <summary>
	/// Pays first, then clears _ad and hides the button so the used ad can't be shown again before
	/// the next request answers.
	/// </summary>
	void AdcoloySuccess(){

		onGiftPopup (ADMode.Adcoloy);
		_ad = null;
		videoBtn.SetActive (false);
		Invoke ("DelayReadyAD", 1);
	}


	void CheckBtn(){

		if (_ad != null) {
			videoBtn.SetActive(true);
		} else {
			videoBtn.SetActive(false);
		}
	}

	void DelayReadyAD(){
		IsReadyAD (ADMode.Adcoloy);
	}


	void OnDisable(){
	
	}

}
