/*
 * Plays the stage intro before play starts. onStart puts the hole markers at a hidden position and
 * hands their real positions to GameStartHoleEffet. If the bubble field's end line sits high, the
 * camera starts raised and scrolls down. setMode then fills the mission card from the JSON in
 * Levels.mission. The card slides away after a delay or on a tap. Some stages then get an image or
 * item tutorial. The panel finally destroys itself and calls manager.gemeStart. Timing is chained
 * through Invoke calls and tween callbacks.
 */
using UnityEngine;
using System.Collections;
using LitJson;

public class Panel_showMode : MonoBehaviour {
	
	public GameManager manager;
	
	public GameObject[] repos;
	public GameObject[] resize;
	
	public GameObject holePoint;
	public Vector3[] holeTrans;
	
	GameObject moveCamera;
	
	public GameObject modePanel;
	public GameObject moveObj;
	public GameObject bugObj;
	public GameObject bgBtn;
	
	public UILabel moveCount;
	public UILabel bugCount;
	public UILabel missionName1;
	public UILabel missionName2;
	public UILabel levelNO;
	public UISprite modeImg;
	
	public TweenPosition tpMode;
	
	bool isShowModeAnim;
	float delayShowModeTime = 3.5f;
	
	public GameObject tutorial_modePanel;
	bool isTuto;
	public Texture[] tutoImg;
	public UITexture img1;
	public UITexture img2;
	
	public GameObject tutorial_itemPanel;
	public GameObject itemBox;
	public UISprite itemImg;
	public UILabel itemName;
	public UILabel itemScript;
	
	void onStart () {
		transform.localPosition = new Vector3(0, 0, 0);
		
		// The real child positions are saved, and then each marker moves to y = -600, keeping its
		// x, until GameStartHoleEffet is enabled in hideModeAnimEnd.
		holeTrans = new Vector3[holePoint.transform.childCount];
		
		for(int i=0; i<holePoint.transform.childCount; i++)
		{
			holeTrans[i] = holePoint.transform.GetChild(i).localPosition;
			holePoint.transform.GetChild(i).transform.localPosition = new Vector3(holePoint.transform.GetChild(i).transform.localPosition.x, -600);
		}
		
		holePoint.GetComponent<GameStartHoleEffet>().SetHoleTrans(holeTrans);
		
		for(int i=0; i<repos.Length; i++)
		{
			Util.reposition(repos[i]);
			repos[i].SetActive(false);
		}
		
		for(int i=0; i<resize.Length; i++)
		{
			Util.resizeWid(resize[i]);
		}
		
		// limit is the height visible above the centre. For example, if limit were 400 and the end
		// line were at 900, the camera would start at 500 and scroll down to 0. This happens only
		// when the line is more than three bubble heights beyond limit.
		float limit = G.height / 2 - G.radius;
		float limit2 = manager.bubblePrefab.GetComponent<UISprite>().height * 3;
		
		if(manager.endLine.transform.localPosition.y > limit + limit2)
		{	
			moveCamera = GameObject.Find("Camera").transform.FindChild("MoveCamera").gameObject;
			moveCamera.transform.localPosition = new Vector2(moveCamera.transform.localPosition.x, manager.endLine.transform.localPosition.y - limit);
			
			StartCoroutine(CameraMove());
			
			// The background starts transparent on the camera path, and GameModeFade fades it to
			// 0.7 after the scroll.
			bgBtn.GetComponent<UISprite>().alpha = 0;
		}
		else
		{
			setMode();
		}
	}
	
	bool isMoveCamera;
	
	IEnumerator CameraMove () {
		yield return new WaitForSeconds(1);
		isMoveCamera = true;
	}
	
	void FixedUpdate () {
		if(isMoveCamera)
		{
			// Once the camera reaches or passes 0, it is clamped to 0 and the fade is queued.
			// Clearing isMoveCamera makes this happen only once.
			if(moveCamera.transform.localPosition.y <= 0)
			{
				moveCamera.transform.localPosition = 
						new Vector3(moveCamera.transform.localPosition.x, 0, moveCamera.transform.localPosition.z);
				Invoke("GameModeFade", 0.5f);
				
				isMoveCamera = false;
				
				return;
			}
				
			moveCamera.transform.Translate(Vector2.down * Time.deltaTime * Time.deltaTime * 35);
		}
	}
	
	void GameModeFade () {
		TweenAlpha tween = bgBtn.AddComponent<TweenAlpha>();
		
		tween.from = 0;
		tween.to = 0.7f;
		tween.duration = 0.3f;
		
		tween.eventReceiver = this.gameObject;
		// When the tween finishes it calls setMode by name, so setMode runs only after the fade.
		tween.callWhenFinished = "setMode";
	}
	
	void setMode () {
		// moveCamera is set only on the scrolling path, so the leftover tweens are removed only
		// there.
		if(moveCamera != null)
		{
			Destroy(moveCamera.GetComponent<TweenPosition>());
			Destroy(bgBtn.GetComponent<TweenAlpha>());
		}
			
		modePanel.SetActive(true);
		tutorial_modePanel.SetActive(false);
		tutorial_itemPanel.SetActive(false);
		
		levelNO.text = Vars.stage.ToString();
		
		// The mission is read as an array: [0] is the limit type (NONE, SHOOT or TIMER), [1] is
		// its value, and [2] is the goal (CLEAR or BUG). For CLEAR the ladybug row is hidden and
		// the move row is centred at y 40. A pair not listed here leaves the labels untouched.
		JsonData mission = LitJson.JsonMapper.ToObject(Levels.mission);
		if(mission[0].ToString() == "NONE" && mission[2].ToString() == "CLEAR")
		{
			moveCount.text = Levels.bubbleCount.ToString();
			missionName1.text = "BUBBLES";
			moveObj.transform.localPosition = new Vector3(0, 40, 0);
			bugObj.SetActive(false);
		}
		if(mission[0].ToString() == "NONE" && mission[2].ToString() == "BUG")
		{
			moveCount.text = Levels.bubbleCount.ToString();
			missionName1.text = "BUBBLES";
			bugCount.text = Levels.ladybugCount.ToString();
			missionName2.text = "SAVE";
		}
		if(mission[0].ToString() == "SHOOT" && mission[2].ToString() == "CLEAR")
		{
			moveCount.text = mission[1].ToString();
			missionName1.text = "MOVE";
			moveObj.transform.localPosition = new Vector3(0, 40, 0);
			bugObj.SetActive(false);
		}
		if(mission[0].ToString() == "SHOOT" && mission[2].ToString() == "BUG")
		{
			moveCount.text = mission[1].ToString();
			missionName1.text = "MOVE";
			bugCount.text = Levels.ladybugCount.ToString();
			missionName2.text = "SAVE";
		}
		if(mission[0].ToString() == "TIMER" && mission[2].ToString() == "CLEAR")
		{
			moveCount.text = mission[1].ToString();
			missionName1.text = "TIME";
			moveObj.transform.localPosition = new Vector3(0, 40, 0);
			bugObj.SetActive(false);
		}
		if(mission[0].ToString() == "TIMER" && mission[2].ToString() == "BUG")
		{
			moveCount.text = mission[1].ToString();
			missionName1.text = "TIME";
			bugCount.text = Levels.ladybugCount.ToString();
			missionName2.text = "SAVE";
		}
		
		isShowModeAnim = true;
		Singleton<AudioManager>.Instance.Play(Vars.sound.getSnd("snd_char_gamestart"));
		
		Invoke("showModeAnimEnd", 0.6f);
	}
	
	/// <summary>
	/// Taps are ignored for the first 0.6 s. After that, CancelInvoke drops the pending
	/// auto-dismiss and the card slides away at once. Clearing the function name stops later taps
	/// on the background from sending anything.
	/// </summary>
	void closeMode () {
		if(isShowModeAnim)
			return;
		
		CancelInvoke();
		deleyShowModeEnd();
		bgBtn.GetComponent<UIButtonMessage>().functionName = null;
	}
	
	void showModeAnimEnd () {
		isShowModeAnim = false;
		// If there is no tap, the card dismisses itself 3.5 s after the intro animation.
		Invoke("deleyShowModeEnd", delayShowModeTime);
	}
	
	void deleyShowModeEnd () {
		// The tween is reset to slide from y 0 to 750 with no delay, and hideModeAnimEnd follows 1
		// s later.
		tpMode.from.y = 0;
		tpMode.to.y = 750;
		tpMode.delay = 0;
		tpMode.ResetToBeginning();
		tpMode.Play();
		
		Singleton<AudioManager>.Instance.Play(Vars.sound.getSnd("snd_char_gamestart2"));
		
		Invoke("hideModeAnimEnd", 1);
	}
	
	void hideModeAnimEnd () {
		holePoint.GetComponent<GameStartHoleEffet>().enabled = true;
		Destroy(modePanel);
		
		// Stages 3, 9 and 99 show an image tutorial, and stages 4, 10, 20 and 23 show an item
		// tutorial. Every other stage starts play after 0.2 s.
		if(Vars.stage == 3)
			tutorial_mode(1);
		else if(Vars.stage == 9)
		{
			isTuto = true;
			tutorial_mode(2);
		}
		else if(Vars.stage == 99)
		{
			isTuto = true;
			tutorial_mode(3);
		}
		else if(Vars.stage == 4)
		{
			isTuto = true;
			tutorial_Item(1);
		}
		else if(Vars.stage == 10)
		{
			isTuto = true;
			tutorial_Item(2);
		}
		else if(Vars.stage == 20)
		{
			isTuto = true;
			tutorial_Item(3);
		}
		else if(Vars.stage == 23)
		{
			isTuto = true;
			tutorial_Item(4);
		}
		else
			closeTuto();
	}
	
	void tutorial_mode (int num) {
		tutorial_modePanel.SetActive(true);
		isTuto = true;
		
		// Tutorial n shows textures 2n-2 and 2n-1, so tutoImg needs six entries. The background
		// button's message is switched off while it is shown.
		if(num == 1)
		{
			img1.mainTexture = tutoImg[0];
			img2.mainTexture = tutoImg[1];
		}
		else if(num == 2)
		{
			img1.mainTexture = tutoImg[2];
			img2.mainTexture = tutoImg[3];
		}
		else if(num == 3)
		{
			img1.mainTexture = tutoImg[4];
			img2.mainTexture = tutoImg[5];
		}
		
		bgBtn.GetComponent<UIButtonMessage>().enabled = false;
	}
	
	void closeTuto () {
		Invoke("gameStart", 0.2f);
	}
	
	void gameStart () {
		// Unity destroys the object at the end of the frame, so the gemeStart call after it still
		// runs.
		Destroy(this.gameObject);
		manager.gemeStart();
	}
	
	void tutorial_Item (int num) {
		tutorial_itemPanel.SetActive(true);
		
		itemBox.GetComponent<Animation>().Play("popup_in");
		isTuto = true;
		
		// Item tutorial n shows repos[n-1], so repos needs at least four entries. Each branch sets
		// the UILocalize key, and Localize is applied once after them.
		if(num == 1)
		{
			itemImg.spriteName = "ingame_note_item_3";
			repos[num-1].SetActive(true);
			
			itemName.text = "Long Aiming Line";
			itemScript.text = "Extends your aim guide, which helps your accuracy.";
		
			itemScript.GetComponent<UILocalize>().key = "itemScript_0";
		}
		if(num == 2)
		{
			itemImg.spriteName = "ingame_note_item_4";
			repos[num-1].SetActive(true);
			
			itemName.text = "Rainbow Bubble";
			itemScript.text = "Pops all same colored bubbles simultaneously.";
		
			itemScript.GetComponent<UILocalize>().key = "itemScript_1";
		}
		if(num == 3)
		{
			itemImg.spriteName = "ingame_note_item_1";
			repos[num-1].SetActive(true);
			
			itemName.text = "Fire Bubble";
			itemScript.text = "Pops all bubbles on the path of the fire bubble.";
		
			itemScript.GetComponent<UILocalize>().key = "itemScript_2";
		}
		if(num == 4)
		{
			itemImg.spriteName = "ingame_note_item_2";
			repos[num-1].SetActive(true);
			
			itemName.text = "Blue Thunder";
			itemScript.text = "Drops a whole line of bubbles wherever it sticks to.";
		
			itemScript.GetComponent<UILocalize>().key = "itemScript_3";
		}
		
		itemScript.GetComponent<UILocalize>().Localize();
	}
	
	void hideItemPanel () {
		itemBox.GetComponent<Animation>().Play("popup_out");
		
		Invoke("hideItemAnimEnd", 0.3f);
	}
	
	void hideItemAnimEnd () {
		// Every repositioned hint is hidden again before this panel is destroyed and play begins.
		for(int i=0; i<repos.Length; i++)
			repos[i].SetActive(false);
		
		Destroy(this.gameObject);
		manager.gemeStart();
	}
}
