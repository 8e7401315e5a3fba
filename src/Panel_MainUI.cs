/*
 * Drives the main menu. Button handlers play a click sound and press animation, then after 0.3
 * seconds send a message to manager, which opens the matching screen. The options and Google Play
 * menus are opened and closed here by moving them into view and playing in and out animations.
 * Each frame, Update refreshes the level-up button and rotates which hand tween is paused. Sound
 * and music toggles flip Vars and save the values to PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Panel_MainUI.
/// </summary>
public class Panel_MainUI : MonoBehaviour {

	public GameObject manager;

	public GameObject optionPanel;
	public GameObject optionMenu;
	public GameObject optionPanelBg;

	public GameObject googleMenu;
	
	public GameObject shopBtn;
	public GameObject battleBtn;
	public GameObject roulletBtn;
	public GameObject optionBtn;
	public GameObject levelUpBtn;
	public GameObject userIdLabel;
	public GameObject treasureBtn;
	public GameObject arBtn;
	public GameObject googlePlayBtn;

	public GameObject btnBG;
	public GameObject moreBtn;

	/// <summary>
	/// Indexed 0 to 4 by stopHand, so it needs at least five entries.
	/// </summary>
	public TweenRotation[] handTR;
	public UISprite sndImg;
	public UISprite bgmImg;
	public UISprite bombSprite;
	public UILabel catLevel;

	GameObject levelUpEnable;
	Animation bombAnim;

	/// <summary>
	/// Seconds left before stopHand switches the paused hand; reset each time to a random 1 to 2
	/// seconds.
	/// </summary>
	float time;
	/// <summary>
	/// Index of the hand tween currently disabled; index 3 also stands for entry 4.
	/// </summary>
	int index = 0;

	// Use this for initialization
	void Start () {
		Util.resizeWid(optionPanelBg);
		Util.reposition(optionMenu);
		Util.reposition(shopBtn);
		Util.reposition(battleBtn);
		Util.reposition(roulletBtn);
		Util.reposition(optionBtn);
		Util.reposition(levelUpBtn);
		Util.reposition(treasureBtn);
		Util.reposition(arBtn);
		Util.reposition(googlePlayBtn);
		Util.reposition(moreBtn);

		// Parked 2000 units down to hide the options panel without deactivating it.
		optionPanel.transform.localPosition = new Vector3 (0, -2000, 0);

		userIdLabel.GetComponent<UILabel>().text = "UserID : "+Vars.userId;
		
		levelUpEnable = levelUpBtn.transform.FindChild ("levelUpEnable").gameObject;

		// Replaces any inspector-set bombSprite with the child named "Sprite" under the level-up
		// button.
		bombSprite = levelUpBtn.transform.FindChild ("Sprite").GetComponent<UISprite>();
		bombAnim = bombSprite.GetComponent<Animation> ();
		time = Random.Range(1f, 2f);
	}
	void Update(){
		// update level up button
		enableCheck ();

		stopHand ();
	}
	

	void option(GameObject btn){
		Singleton<AudioManager>.Instance.Play (Vars.sound.getSnd ("snd_btn"), 0.5f);
		optionBtn.GetComponent<Animation>().Play ("btnAnim");
		manager.SendMessage ("option");
	}
	
	void openOption(){
		sndImg.spriteName = "setting_sound_off";
		bgmImg.spriteName = "setting_music_off";
		
		// Sprites default to off; only a value of exactly 1 shows on.
		if (Vars.snd == 1) {
			sndImg.spriteName = "setting_sound_on";
		}
		if (Vars.bgm == 1) {
			bgmImg.spriteName = "setting_music_on";
		}
		
		optionPanel.transform.localPosition = new Vector3 (0, 0, 0);
		optionMenu.GetComponent<Animation>().Play ("optionAnim_in");
	}
	
	void closeOption(){
		optionMenu.GetComponent<Animation>().Play ("optionAnim_out");
		// The delay lets optionAnim_out play before the panel is moved out of view.
		Invoke ("closeOption2", 0.3f);
	}
	
	void closeOption2(){
		optionPanel.transform.localPosition = new Vector3 (0, -2000, 0);
	}
	
	void setSnd(){
		Singleton<AudioManager>.Instance.Play (Vars.sound.getSnd ("snd_btn"), 0.5f);
		// Any value other than 1 counts as off and becomes 1.
		if (Vars.snd == 1) {
			Vars.snd = 0;
			sndImg.spriteName = "setting_sound_off";
		} else {
			Vars.snd = 1;
			sndImg.spriteName = "setting_sound_on";
		}
		PlayerPrefs.SetInt ("snd", Vars.snd);
	}
	
	void setBgm(){
		Singleton<AudioManager>.Instance.Play (Vars.sound.getSnd ("snd_btn"), 0.5f);
		if (Vars.bgm == 1) {
			Vars.bgm = 0;
			bgmImg.spriteName = "setting_music_off";
		} else {
			Vars.bgm = 1;
			bgmImg.spriteName = "setting_music_on";
		}
		PlayerPrefs.SetInt ("bgm", Vars.bgm);
	}
	
	void openHelp(){
		Singleton<AudioManager>.Instance.Play (Vars.sound.getSnd ("snd_btn"), 0.5f);
		manager.SendMessage ("help");
	}
	
	void levelUp(GameObject btn){
		Singleton<AudioManager>.Instance.Play (Vars.sound.getSnd ("snd_btn"), 0.5f);
		btn.GetComponent<Animation>().Play ("btnAnim");
		// Invoke delays the message by 0.3 seconds so the press animation is seen before the
		// level-up panel opens; the other open handlers follow the same pattern.
		Invoke ("openLevelUp", 0.3f);
	}
	
	void openLevelUp(){
		manager.SendMessage ("levelUp");
	}
	
	void roullet(GameObject btn){
		Singleton<AudioManager>.Instance.Play (Vars.sound.getSnd ("snd_btn"), 0.5f);
		Singleton<AudioManager>.Instance.Play (Vars.sound.getSnd ("snd_char_roulette"));
		btn.GetComponent<Animation>().Play ("btnAnim");
		Invoke ("openRoullet", 0.3f);
	}
	
	void openRoullet(){
		manager.SendMessage ("roullet");
	}
	
	void multi(GameObject btn){
		btn.GetComponent<Animation>().Play ("btnAnim");
		Invoke ("openMulti", 0.3f);
	}
	
	void openMulti(){
		manager.SendMessage ("multi");
	}

	void item(GameObject btn){
		Singleton<AudioManager>.Instance.Play (Vars.sound.getSnd ("snd_btn"), 0.5f);
		Singleton<AudioManager>.Instance.Play (Vars.sound.getSnd ("snd_char_ingameitem"));
		btn.GetComponent<Animation>().Play ("btnAnim");
		Invoke ("openItem", 0.3f);
	}
	
	void openItem(){
		manager.SendMessage ("itemShop");
	}

	void treasure(GameObject btn){
		Singleton<AudioManager>.Instance.Play (Vars.sound.getSnd ("snd_btn"), 0.5f);
		Singleton<AudioManager>.Instance.Play (Vars.sound.getSnd ("snd_char_gift"));
		btn.GetComponent<Animation>().Play ("btnAnim");
		Invoke ("openTreasure", 0.3f);
	}
	
	void openTreasure(){
		manager.SendMessage ("treasure");
	}

	void ar(GameObject btn){
		Singleton<AudioManager>.Instance.Play (Vars.sound.getSnd ("snd_btn"), 0.5f);
		btn.GetComponent<Animation>().Play ("btnAnim");
		Invoke ("openAR", 0.3f);
	}
	
	void Video(){
		// A named object is destroyed before the scene switch; Application.LoadLevel replaces the
		// current scene by name.
		Destroy (GameObject.Find ("AdColony"));
		Application.LoadLevel("Video");
	}

	void openAR(){
		Destroy (GameObject.Find ("AdColony"));
		Application.LoadLevel ("ARTest");
	}

	void Logout()
	{
		Singletons<GPGSManager>.GetInstance.LogoutGPGS();
	}
	
	void googlePlay(){
		Singleton<AudioManager>.Instance.Play (Vars.sound.getSnd ("snd_btn"), 0.5f);
		googlePlayBtn.GetComponent<Animation>().Play ("btnAnim");
		manager.SendMessage ("googlePlay");
	}
	
	void openGooglePlay(){
		googleMenu.transform.localPosition = new Vector3 (0, 0, 0);
		googleMenu.GetComponent<Animation>().Play ("optionAnim_in");
	}
	
	void closeGooglePlay(){
		googleMenu.GetComponent<Animation>().Play ("optionAnim_out");
	}

	void ShowAchievements()
	{
		Singletons<GPGSManager>.GetInstance.ShowAchievements();
	}

	void ShowLeaderboard()
	{
		// Submits Vars.totalStar as the score, then opens the leaderboard view.
		Singletons<GPGSManager>.GetInstance.SetLeaderboard("YOUR_LEADERBOARD_ID",Vars.totalStar);
        Singletons<GPGSManager>.GetInstance.ShowLeaderboard();
	}

	public void enableCheck(){
		catLevel.text = "Lv." + Util.getBombRange();
		// The pulse animation runs only when skulls cover the next level and the level is below
		// 20, the same cap Panel_LevelUp uses.
		if(Vars.mySkull < Util.getNeedSkullCount() || Vars.bombLevel >= 20){
			bombAnim.Stop();
		}else{
			bombAnim.Play("bombpingpong");
		}

		bombSprite.spriteName = "level_" + Util.getBombRange ();
	}
	
	void stopHand() {
		time -= Time.deltaTime;
		if (time <= 0) {
			// Re-enables the tween paused last time, including entry 4 when index was 3.
			if (index == 3)
				handTR [index + 1].enabled = true;
			handTR [index].enabled = true;
			// Random.Range with ints excludes the upper bound, so index is 0 to 3; picking 3
			// pauses entries 3 and 4 together.
			index = Random.Range (0, 4);
			handTR [index].enabled = false;
			if (index == 3)
				handTR [index + 1].enabled = false;
			time = Random.Range(1f, 2f);
		}
	}

	void MoreGame()
	{
		// Opens the developer page in the store.
		Application.OpenURL ("https://play.google.com/store/apps/dev?id=YOUR_DEVELOPER_ID");
	}
}
