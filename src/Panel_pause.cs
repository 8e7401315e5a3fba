/*
 * Runs the in-game pause menu: a main view (pauseObj) and three sub-views for replay, exit and
 * options, of which init shows only the main one. Each button handler plays the button sound and
 * btnAnim on the pressed object, then waits before switching views or acting. Replay and exit
 * reload the Main scene, with Vars.repayStage set to the current stage or to 0. The option view
 * toggles Vars.snd and Vars.bgm and saves them to PlayerPrefs.
 */
using UnityEngine;

public class Panel_pause : MonoBehaviour {

	public GameManager manager;

	public GameObject pauseObj;
	public GameObject replayObj;
	public GameObject exitObj;
	public GameObject optionObj;

	public GameObject charImg;

	public GameObject frame;
	public GameObject frame2;
	public GameObject bg;

	public UISprite sndImg;
	public UISprite bgmImg;
	public GameObject sndImgIcon;
	public GameObject bgmImgIcon;

	public bool exitBtn;

	void Start()
	{
		Util.reposition (charImg );
		Util.resizeWid (bg);

		// Only the on state is set here. When a flag is 0, the sprite and icon keep whatever the
		// scene already holds.
		if (Vars.snd == 1) {
			sndImg.spriteName = "pause_soundfx_on";
			sndImgIcon.transform.localPosition = new Vector2(33,0);
		}

		if (Vars.bgm == 1) {
			bgmImg.spriteName = "pause_soundbg_on";
			bgmImgIcon.transform.localPosition = new Vector2(33,0);
		}
	}

	void init()
	{
		pauseObj.SetActive(true);
		replayObj.SetActive(false);
		exitObj.SetActive(false);
		optionObj.SetActive(false);
		// The panel is placed at the origin each time the menu opens.
		transform.localPosition = new Vector3(0,0);
	}
	
	void replayBtnClick(GameObject obj)
	{
		Singleton<AudioManager>.Instance.Play(Vars.sound.getSnd("snd_btn"), 0.5f);
		obj.GetComponent<Animation> ().Play ("btnAnim");
		Invoke ("showReplay", 0.3f);
	}

	void showReplay()
	{
		charImg.SetActive(true);
		pauseObj.SetActive(false);
		replayObj.SetActive(true);
	}

	void exitBtnClick(GameObject obj)
	{
		Singleton<AudioManager>.Instance.Play(Vars.sound.getSnd("snd_btn"), 0.5f);
		obj.GetComponent<Animation> ().Play ("btnAnim");
		Invoke("showExit", 0.3f );
	}

	

	void showExit()
	{
		charImg.SetActive(true);
		pauseObj.SetActive(false);
		exitObj.SetActive(true);
	}

	void optionBtnClick(GameObject obj)
	{
		Singleton<AudioManager>.Instance.Play(Vars.sound.getSnd("snd_btn"), 0.5f);
		obj.GetComponent<Animation> ().Play ("btnAnim");
		Invoke("showOption", 0.3f );
	}

	void showOption()
	{
		charImg.SetActive(true);
		pauseObj.SetActive(false);
		optionObj.SetActive(true);
	}

	void resume(GameObject obj)
	{
		Singleton<AudioManager>.Instance.Play(Vars.sound.getSnd("snd_btn"), 0.5f);
		obj.GetComponent<Animation> ().Play ("btnAnim");
		// After 0.3 s, control passes to manager.gameUI.resume.
		Invoke ("resume", 0.3f);
	}

	void resume()
	{
		manager.gameUI.resume ();
	}

	void replay(GameObject obj)
	{
		Singleton<AudioManager>.Instance.Play(Vars.sound.getSnd("snd_btn"), 0.5f);
		obj.GetComponent<Animation> ().Play ("btnAnim");
		Invoke ("replayGame", 0.3f);
	}

	void replayGame()
	{
		Vars.repayStage = Vars.stage;
		Application.LoadLevel ("Main");
	}

	void replayCancel(GameObject obj)
	{
		Singleton<AudioManager>.Instance.Play(Vars.sound.getSnd("snd_btn"), 0.5f);
		obj.GetComponent<Animation> ().Play ("btnAnim");
		Invoke ("hideReplay", 0.3f);
	}

	void hideReplay()
	{	
		pauseObj.SetActive(true);
		replayObj.SetActive(false);
	}

	void exit(GameObject obj)
	{
		Singleton<AudioManager>.Instance.Play(Vars.sound.getSnd("snd_btn"), 0.5f);
		obj.GetComponent<Animation> ().Play ("btnAnim");
		// exitBtn is set before the 1 s delay, so exitCancel ignores presses while exitGame is
		// pending; nothing in this class resets it.
		exitBtn = true;
		Invoke ("exitGame", 1.0f);
	}

	void exitGame()
	{
		// replayGame stores Vars.stage here, while exit stores 0 before Main loads.
		Vars.repayStage = 0;
		Application.LoadLevel ("Main");
	}

	void exitCancel(GameObject obj)
	{
		if ( exitBtn )
			return;

		Singleton<AudioManager>.Instance.Play(Vars.sound.getSnd("snd_btn"), 0.5f);
		obj.GetComponent<Animation> ().Play ("btnAnim");
		Invoke ("hideExit", 0.3f);
	}

	void hideExit()
	{	
		pauseObj.SetActive(true);
		exitObj.SetActive(false);
	}

	void setSnd(GameObject obj)
	{
		Singleton<AudioManager>.Instance.Play(Vars.sound.getSnd("snd_btn"), 0.5f);
		obj.GetComponent<Animation> ().Play ("btnAnim");
		// Flips between 1 and 0. The knob sits at x 33 for on and -33 for off, and the new value
		// is saved under the snd key.
		if (Vars.snd == 1) {
			sndImg.spriteName = "pause_sound_off";
			sndImgIcon.transform.localPosition = new Vector2(-33,0);
			Vars.snd = 0;
		} else {
			sndImg.spriteName = "pause_soundfx_on";
			sndImgIcon.transform.localPosition = new Vector2(33,0);
			Vars.snd = 1;
		}
		PlayerPrefs.SetInt ("snd", Vars.snd);
	}

	void setBgm(GameObject obj)
	{
		Singleton<AudioManager>.Instance.Play(Vars.sound.getSnd("snd_btn"), 0.5f);
		obj.GetComponent<Animation> ().Play ("btnAnim");
		// Works the same way as setSnd, but for music, saving under the bgm key.
		if (Vars.bgm == 1) {
			bgmImg.spriteName = "pause_sound_off";
			bgmImgIcon.transform.localPosition = new Vector2(-33,0);
			Vars.bgm = 0;
		} else {
			bgmImg.spriteName = "pause_soundbg_on";
			bgmImgIcon.transform.localPosition = new Vector2(33,0);
			Vars.bgm = 1;
		}
		PlayerPrefs.SetInt ("bgm", Vars.bgm);
	}

	void optionCancel(GameObject obj)
	{
		Singleton<AudioManager>.Instance.Play(Vars.sound.getSnd("snd_btn"), 0.5f);
		obj.GetComponent<Animation> ().Play ("btnAnim");
		Invoke ("hideOption", 0.3f);
	}

	void hideOption()
	{	
		pauseObj.SetActive(true);
		optionObj.SetActive(false);
	}
}
