/*
 * Drives the lose screen and the paid continue offer. showLoseImg pops the lose image in and plays
 * popup_out two seconds later, and showLosePanel shows the retry and close panel. setContinue
 * picks one of three continue offers and starts a ten-second countdown. Accepting a continue
 * charges gold in continueGamePlay, while closing or letting the timer run out calls
 * manager.continueCancel. replay and close both go through manager.gotoMain, but replay first
 * stores the stage in Vars.repayStage.
 */
using UnityEngine;

public class Panel_lose : MonoBehaviour {

	public GameManager manager;
	public GameObject loseImg;
	public GameObject losePanel;
	public GameObject continuePanel;
	public GameObject charHead;
	public UILabel stageTxt;
	public UISprite bg;
	public UISprite continueBg;

	private int continueType;
	private AudioSource timer;
	public UILabel continueTitle;
	public UILabel continueScript;
	public UILabel continueTimerTxt;
	public UISprite continueImg;
	public UISprite continueTimerImg;
	private float time;
	private bool isTimer;

	void Start()
	{
		Util.resizeWid (bg.gameObject);
		Util.resizeWid (continueBg.gameObject);
		stageTxt.text = "LEVEL " + Vars.stage.ToString ();
		losePanel.SetActive (false);
	}

	void showLoseImg()
	{
		loseImg.SetActive (true);
		continuePanel.SetActive (false);
		// Putting the panel at the origin brings it into place; continueGamePlay moves it to
		// (500,-2000) to get it out of view.
		transform.localPosition = new Vector3(0,0);
		loseImg.transform.localPosition = new Vector3(0,0);
		loseImg.GetComponent<Animation> ().Play ("popup_in");
		Singleton<AudioManager>.Instance.Play(Vars.sound.getSnd("snd_fail2"));
		Invoke("targetEndCheck", 2.0f );
	}

	void targetEndCheck()
	{
		loseImg.GetComponent<Animation> ().Play ("popup_out");
	}

	void showLosePanel()
	{
		bg.alpha = 0.8f;
		losePanel.SetActive (true);
		losePanel.GetComponent<Animation> ().Play ("popup_in");
		Singleton<AudioManager>.Instance.Play(Vars.sound.getSnd("snd_fail"));
	}

	void bookAnim(){
		charHead.GetComponent<Animation> ().Play ("loseBookAni");
	}

	void replay()
	{
		Singleton<AudioManager>.Instance.Play(Vars.sound.getSnd("snd_btn"), 0.5f);
		Vars.repayStage = Vars.stage;
		Invoke ("gotoMain", 0.2f);
	}

	void close()
	{
		Singleton<AudioManager>.Instance.Play(Vars.sound.getSnd("snd_btn"), 0.5f);
		Invoke ("gotoMain", 0.2f);
	}

	void gotoMain()
	{
		manager.gotoMain();
	}

	 void setContinue(int num)
	{
		continueType = num;
		loseImg.SetActive (false);
		continuePanel.SetActive (true);
		initContinue ();
		transform.localPosition = new Vector3(0,0);
	}

	void initContinue()
	{
		// Only types 1, 2 and 3 are handled. Any other value leaves the sprite and localization
		// keys from the previous call.
		if (continueType ==1) {
			continueImg.spriteName = "ingame_over_bubble";
			continueTitle.GetComponent<UILocalize>().key = "continue_1";
			continueScript.GetComponent<UILocalize>().key = "continueScript_1";
		}
		if (continueType ==2) {
			continueImg.spriteName = "ingame_over_time_item";
			continueTitle.GetComponent<UILocalize>().key = "continue_2";
			continueScript.GetComponent<UILocalize>().key = "continueScript_2";
		} 
		if (continueType ==3) {
			continueImg.spriteName = "ingame_over_bomb";
			continueTitle.GetComponent<UILocalize>().key = "continue_3";
			continueScript.GetComponent<UILocalize>().key = "continueScript_3";
		} 
		continueTitle.GetComponent<UILocalize>().Localize();
		continueScript.GetComponent<UILocalize>().Localize();
		startTimer ();
	}

	void startTimer()
	{
		time = 10.0f;
		isTimer = true;
		timer = Singleton<AudioManager>.Instance.Play(Vars.sound.getSnd("snd_longtimer"));
	}

	void stopTimer()
	{
		isTimer = false;
	}

	void Update()
	{
		if (isTimer == false)
			return;
		
		time -= Time.deltaTime;
		// Shows the whole seconds left, rounded up: a time of 9.3 gives 10 and 0.4 gives 1. The
		// fill runs from 1 down to 0 over the ten seconds.
		continueTimerTxt.text = ((int)time + 1).ToString ();
		continueTimerImg.fillAmount = time/10.0f;
		// continueTimeOver clears isTimer, so this fires once per countdown.
		if (time <= 0) {
			continueTimeOver();
		}
	}

	void continueClose()
	{
		Singleton<AudioManager>.Instance.Play(Vars.sound.getSnd("snd_btn"), 0.5f);
		Singleton<AudioManager>.Instance.Stop(timer);
		continueTimeOver ();
	}

	void continueTimeOver()
	{
		isTimer = false;
		continueTimerTxt.text = "0";
		continueTimerImg.fillAmount = 0;
		continuePanel.SetActive (false);
		manager.continueCancel();
	}

	void continueGame(GameObject obj)
	{
		Singleton<AudioManager>.Instance.Play(Vars.sound.getSnd("snd_btn"), 0.5f);
		obj.GetComponent<Animation> ().Play ("btnAnim");
		Invoke ("continueGamePlay", 0.3f);
		// The countdown stops at once so it cannot time out during the 0.3 s before
		// continueGamePlay runs.
		isTimer = false;
	}

	void continueGamePlay()
	{
		Singleton<AudioManager>.Instance.Stop (timer);
		transform.localPosition = new Vector3(500,-2000,0);

		// A continue costs 9 gold. With less than that the not-enough-gold UI is shown instead;
		// otherwise the new balance is saved under myGold before the game continues.
		int gold = 9;
		if (Vars.myGold < gold) {
			manager.gameUI.notEnoughGold ();
		} else {
			Vars.myGold -= gold;
			PlayerPrefs.SetInt ("myGold", Vars.myGold);
			manager.continueGame();	
		}
	}
}
