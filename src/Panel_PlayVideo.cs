/*
 * Handles the video reward popup: SetSprite grants 2 gold, saves it and shows the gift popup
 * through manager, and each exit ends by sending closePlayVideo to manager.
 */
using UnityEngine;

/// <summary>
/// Panel_PlayVideo.
/// </summary>
public class Panel_PlayVideo : MonoBehaviour {

	public MenuManager manager;

	public UISprite spr;
	public UISprite giftItemimg;
	public UILabel itemCount;

	// 닫기
	void close(){
		Singleton<AudioManager>.Instance.Play (Vars.sound.getSnd ("snd_btn"), 0.5f);
		Invoke ("closeItem", 0.3f);
	}
	
	void closeItem(){
		manager.SendMessage ("closePlayVideo");
	}

	void playVideoOK(){
		Application.OpenURL ("market://details?id=kr.co.cyteren.bbpang");
		// Clears the manager's flag and hides this panel directly rather than through closeItem.
		manager.isPlayVideo = false;
		gameObject.SetActive(false);
	}
	
	void IsPlay(string answer)
	{
		// Both answers close the panel.
		if (answer.Equals("1")){//yes
			closeItem();
		}else{//NO
			closeItem();
		}
	}

	public void SetSprite()
	{
		itemCount.text = "X2";
		Vars.myGold += 2;
		PlayerPrefs.SetInt ("myGold", Vars.myGold);
		onGiftPopup();
	}

	public void onGiftPopup(){
		giftItemimg.width = 108;
		giftItemimg.height = 115;
		giftItemimg.spriteName = "main_gold_large";		
		manager.SendMessage ("giftPopup");
		closeItem();
	}
}
