/*
 * Keeps the top bar in step with Vars: Update rewrites the heart, heart timer, skull, gold and key
 * labels every frame. Shop buttons play sounds and the press animation, then after 0.1 seconds
 * send manager the message that opens the matching shop.
 */
using UnityEngine;
using System;

/// <summary>
/// Panel_TopUI.
/// </summary>
public class Panel_TopUI : MonoBehaviour {

	public GameObject manager;

	public GameObject bg;
	
	public GameObject heartObj;
	public GameObject skullObj;
	public GameObject goldObj;
	public GameObject keyobj;

	public GameObject pororoTVObj;

	public UILabel heartTxt;	
	public UILabel heartTimeTxt;
	public UILabel skullTxt;
	public UILabel goldTxt;
	public UILabel keyTxt;
	public UILabel giftKeyTxt;
	
	// Use this for initialization
	void Start () {
		Util.reposition(heartObj);
		Util.reposition(skullObj);
		Util.reposition(goldObj);
		Util.reposition(keyobj);
		Util.reposition(pororoTVObj);
		
		// For any language other than Korean, the TV button uses another sprite sized 150 by 103.
		if(!Vars.language.Equals("Korean"))
		{
			pororoTVObj.GetComponent<UISprite>().spriteName="main_tayotv";
			pororoTVObj.GetComponent<UISprite>().width = 150;
			pororoTVObj.GetComponent<UISprite>().height = 103;
		}
	}

	void heartShop(GameObject btn){
		Singleton<AudioManager>.Instance.Play (Vars.sound.getSnd ("snd_btn"), 0.5f);
		Singleton<AudioManager>.Instance.Play (Vars.sound.getSnd ("snd_char_heart"));
		btn.GetComponent<Animation>().Play ("btnAnim");
		Invoke ("openHeartShop", 0.1f);
	}
	
	// 하트샵 팝업 열기
	void openHeartShop(){
		manager.SendMessage ("heartShop");
	}

	void goldShop(GameObject btn){
		Singleton<AudioManager>.Instance.Play (Vars.sound.getSnd ("snd_btn"), 0.5f);
		Singleton<AudioManager>.Instance.Play (Vars.sound.getSnd ("snd_char_gold_crong"),1.5f);
		Singleton<AudioManager>.Instance.Play (Vars.sound.getSnd ("snd_char_gold_harry"),1.5f);
		btn.GetComponent<Animation>().Play ("btnAnim");
		Invoke ("openGoldShop", 0.1f);
	}
	
	// 골드샵 팝업 열기
	void openGoldShop(){
		manager.SendMessage ("goldShop");
	}

	void skullShop(GameObject btn){
		Singleton<AudioManager>.Instance.Play (Vars.sound.getSnd ("snd_btn"), 0.5f);
		Singleton<AudioManager>.Instance.Play (Vars.sound.getSnd ("snd_char_ingameitem"));
		btn.GetComponent<Animation>().Play ("btnAnim");
		Invoke ("openSkullShop", 0.1f);
	}
	
	// 스컬샵 팝업 열기
	void openSkullShop(){
		manager.SendMessage ("skullShop");
	}

	void Update(){
		checkHeart ();
		checkSkull ();
		checkGold ();
		checkKey ();
	}

	// 하트 갱신
	void checkHeart(){
		heartTxt.text = Vars.myHeart.ToString ();
		heartTimeTxt.text = Util.Heart_TimeText ();
	}

	// 스컬 갱신
	void checkSkull(){
		skullTxt.text = Vars.mySkull.ToString ();
	}

	// 골드 갱신
	void checkGold(){
		goldTxt.text = Vars.myGold.ToString ();
	}

	// 열쇠 갱신
	void checkKey(){

		// Active state changes only when it disagrees with the key count, so SetActive is not
		// called every frame; zero or fewer keys hides the key display.
		if (Vars.myKey <= 0 && keyobj.activeSelf) {
			keyobj.SetActive(false);
		} else if(Vars.myKey > 0 && !keyobj.activeSelf) {
			keyobj.SetActive(true);
		}

		// Both labels show the same count, and they are updated even while the key display is
		// hidden.
		keyTxt.text = Vars.myKey.ToString ();
		giftKeyTxt.text = Vars.myKey.ToString ();
	}

	void PororoTV()
	{
		// Hands off to the Android plugin's application check.
		AndroidPluginManager.GetInstance().CheckApplication();
	}
}
