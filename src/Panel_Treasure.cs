/*
 * Runs the treasure-box screen, where a key in Vars.myKey lets the player pick one of three
 * TreasureBoxShake boxes. A click on an enabled, unopened box stores it in box and spawns
 * keyEffect under panelTailEffect, handing it keyUI and that box. endKeyEffect later destroys the
 * effect, and 0.5 s after that openBox sends shakeBox to the stored box. isClick keeps a second
 * box from being picked until closeTreasure or setClickState clears it, and manager hears of
 * closing and gift popups through SendMessage.
 */
using UnityEngine;

public class Panel_Treasure : MonoBehaviour {

	public GameObject manager;
	public GameObject box;
	public GameObject effectCamera;
	public GameObject bg;
	public GameObject keyEffect;
	public GameObject panelTailEffect;
	public GameObject topUI;
	public GameObject keyUI;
	public GameObject messageBox;
	private UILabel keyLabel;
	public UISprite giftItemimg;

	/// <summary>
	/// boxsPosition[i] holds the start position of boxs[i]; Start records it so closeTreasure can
	/// move every box back after it has moved.
	/// </summary>
	public TreasureBoxShake[] boxs = new TreasureBoxShake[3];
	private Vector3[] boxsPosition = new Vector3[3];

	public GameObject[] head;

	private bool isClick;

	void Start()
	{
		Util.resizeWid (bg);
		for (int i = 0; i < head.Length; i++) {
			Util.reposition( head[i] );
		}
		keyLabel = keyUI.transform.FindChild("keyTxt").GetComponent<UILabel>();
		effectCamera.SetActive(false);
		for (int i = 0; i < boxs.Length; i++) {
			boxsPosition[i] = boxs[i].transform.localPosition;
		}
	}

	void init()
	{
		effectCamera.SetActive(true);
		topUI.SetActive(false);
		messageBox.SetActive(false);
		// With no keys (Vars.myKey of 0 or less) the message box is shown, and onClickBox ignores
		// clicks in the same case.
		if(Vars.myKey <= 0){
			messageBox.SetActive(true);
		}
		for (int i = 0; i < boxs.Length; i++) {
			boxs[i].showBox();
			boxs[i].enabled = true;
		}
	}

	void close()
	{
		effectCamera.SetActive(false);
		Singleton<AudioManager>.Instance.Play(Vars.sound.getSnd("snd_btn"), 0.5f);
		Invoke ("closeTreasure", 0.3f);
	}

	void closeTreasure(){
		for (int i = 0; i < boxs.Length; i++) {
			boxs[i].closeBox();
		}
		for (int i = 0; i < boxs.Length; i++) {
			boxs[i].transform.localPosition = boxsPosition[i];
			boxs[i].transform.FindChild("cover").localPosition = new Vector3(0,53);
		}
		isClick = false;
		manager.SendMessage("closeTreasure");
		topUI.SetActive(true);
	}

	void onClickBox(GameObject obj)
	{
		if(Vars.myKey < 1){
			return;
		}
		// isClick stays true from this pick until a reset, so further clicks do nothing while the
		// key effect and shake run.
		if (!isClick && obj.GetComponent<TreasureBoxShake>().enabled && !obj.GetComponent<TreasureBoxShake>().getOpenBox() ) {
			box = obj;
			NGUITools.AddChild(panelTailEffect, keyEffect).GetComponent<TailEffet>().setTailEffect(keyUI, box);
			isClick = true;
		}
	}

	public void setClickState(bool state)
	{
		isClick = state;
	}

	public void endKeyEffect(GameObject obj)
	{
		Destroy(obj.gameObject);
		// The 0.5 s wait comes between the end of the key effect and the box shake.
		Invoke ("openBox", 0.5f);
	}

	void openBox()
	{
		box.SendMessage ("shakeBox", gameObject);
	}

	void Update()
	{
		keyLabel.text = Vars.myKey.ToString ();
	}

	void closeGiftPopUp(){
		manager.SendMessage ("closeGiftPopup");
	}

	public void onGiftPopup(int itemno){
		giftItemimg.width = 338;
		giftItemimg.height = 340;
		giftItemimg.spriteName = "ingame_note_item_"+itemno;
		Singleton<AudioManager>.Instance.Play(Vars.sound.getSnd("snd_char_gift_present"));
		manager.SendMessage ("giftPopup");
	}

}
