/*
 * Shows a popup for a currency the player lacks and sends them to its shop. init picks the case
 * from a substring of state, sets the image, English text and localization keys, then localizes
 * and plays popup_in. stateNum remembers the case so goPanel can message the matching shop.
 */
using UnityEngine;

public class Panel_notEnough : MonoBehaviour {

	public GameObject manager;
	public GameObject panel;
	public UILabel titleTxt;
	public UILabel scriptTxt;
	public UILabel btnTxt;
	public UISprite[] img;

	private int stateNum;

	void Start()
	{
	}

	void init(string state)
	{
		for (int i = 0; i < img.Length; i++) {
			img[i].enabled = false;
		}

		// The checks run in the order gold, heart, skull, so a state containing several words
		// takes the first match. If none match, stateNum and the labels keep their previous values
		// and every image stays hidden.
		if (state.Contains ("gold")) {
			stateNum = 1;
			img[2].enabled = true;
			titleTxt.text = "YOU NEED MORE GOLDS!";
			scriptTxt.text = "Oh Darn! You don't have enough Golds!";
			btnTxt.text = "BUY GOLDS";
			titleTxt.GetComponent<UILocalize>().key = "notEnough";
			scriptTxt.GetComponent<UILocalize>().key = "notScript";
			btnTxt.GetComponent<UILocalize>().key = "notbuygold";
		}else if(state.Contains("heart")){
			stateNum = 2;
			img[1].enabled = true;
			titleTxt.text = "YOU NEED MORE STRAWBERRY!";
			scriptTxt.text = "Oh Darn! You don't have enough Strawberry!";
			btnTxt.text = "FILL STRAWBERRY";
			titleTxt.GetComponent<UILocalize>().key = "notEnoughstrawberry";
			scriptTxt.GetComponent<UILocalize>().key = "notScriptstrawberry";
			btnTxt.GetComponent<UILocalize>().key = "notbuystrawberry";
		}else if(state.Contains("skull")){
			stateNum = 3;
			img[0].enabled = true;
			titleTxt.text = "YOU NEED MORE SKULLS!";
			scriptTxt.text = "Oh Darn! You don't have enough Skulls!";
			btnTxt.text = "BUY SKULLS";
			titleTxt.GetComponent<UILocalize>().key = "notEnoughSkull";
			scriptTxt.GetComponent<UILocalize>().key = "notScriptSkull";
			btnTxt.GetComponent<UILocalize>().key = "buySkull";
		}
		// Localize runs after the new keys are assigned, so each label is refreshed for the chosen
		// case.
		titleTxt.GetComponent<UILocalize>().Localize();
		scriptTxt.GetComponent<UILocalize>().Localize();
		btnTxt.GetComponent<UILocalize>().Localize();
		panel.GetComponent<Animation>().Play ("popup_in");
	}

	void goBuy()
	{
		Singleton<AudioManager>.Instance.Play(Vars.sound.getSnd("snd_btn"), 0.5f);
		// goPanel and closeNotEnough are both scheduled 0.3 s out, so the shop message and the
		// close message reach manager at about the same moment. close also plays a second button
		// sound.
		Invoke ("goPanel", 0.3f);
		close ();
	}

	void goPanel()
	{
		if (stateNum == 1) {
			manager.SendMessage("goldShop");
		} else if (stateNum == 2) {
			manager.SendMessage("heartShop");
		} else if (stateNum == 3) {
			manager.SendMessage("skullShop");
		}
	}

	void close()
	{
		Singleton<AudioManager>.Instance.Play(Vars.sound.getSnd("snd_btn"), 0.5f);
		panel.GetComponent<Animation>().Play("popup_out");
		Invoke ("closeNotEnough", 0.3f);
	}

	void closeNotEnough()
	{
		manager.SendMessage("closeNotEnough");
	}
}
