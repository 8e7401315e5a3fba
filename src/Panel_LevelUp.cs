/*
 * Runs the bomb level-up panel. setVar fills in the level, range, cost and gauge from Vars and
 * Util, and levelUpClick spends skulls and starts levelUpMotion. The coroutine animates the gauge,
 * raises Vars.bombLevel, plays a longer effect on every fifth level, then calls setVar again to
 * redraw. The isLevelUp flag is held from the spend until the coroutine ends, so clicks made
 * during the animation spend nothing. Skulls and level are written to PlayerPrefs as they change.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Panel_LevelUp.
/// </summary>
public class Panel_LevelUp : MonoBehaviour {
	
	public GameObject manager;
	public GameObject panel;
	public UILabel levelTxt;
	public UILabel rangeTxt;
	public UILabel needCount;
	public GameObject bg;
	public GameObject levelObj;
	public GameObject rangeObj;
	public GameObject closeBtn;
	public GameObject levelUpBtn;
	public GameObject levelUpEffect;
	public GameObject boomEffect;
	public GameObject crongLevelup;

	public UISprite frame;
	public UISprite guage;
	public UISprite curBomb;
	public UISprite levelUpEnableImg;

	bool isLevelUp = false;
	/// <summary>
	/// Float so that bombLevel / maxBombLevel divides in floating point; level 7 gives a gauge fill
	/// of 0.35 rather than 0.
	/// </summary>
	float maxBombLevel = 20;

	AudioSource crongSource;
	
	// Use this for initialization
	void Start () {
		Util.reposition(levelObj);
		Util.reposition(rangeObj);
		Util.reposition(closeBtn);
		Util.resizeWid(bg);

		// Scales the frame width by the app size factor, truncated to int; a width of 400 at
		// factor 1.5 becomes 600.
		frame.width = (int)(frame.width * Vars.AppSize);
	}
	
	void init(){
		setVar ();
	}
	
	void setVar(){
		// Hidden on every refresh; levelUpMotion shows it only during a fifth-level effect, and
		// the setVar at the end of that coroutine hides it again.
		crongLevelup.SetActive (false);

		if (Vars.bombLevel >= maxBombLevel) {
			levelUpBtn.GetComponent<UISprite>().spriteName = "btn_gray";
		} else if (Vars.mySkull < Util.getNeedSkullCount()){
		}

		// A needed count of 0 is shown as "MAX".
		needCount.text = Util.getNeedSkullCount() != 0 ? Util.getNeedSkullCount().ToString() : "MAX";
		
		int range = Util.getBombRange();
		levelTxt.text = "Lv." + Vars.bombLevel;
		rangeTxt.text = "X " + range;
		
		guage.fillAmount = Vars.bombLevel / maxBombLevel;
		
		curBomb.spriteName = "level_" + range;
		curBomb.MakePixelPerfect();
		curBomb.transform.localScale = new Vector3(0.6f, 0.6f, 1);

		checkEnbledBomb (range);
	}

	void checkEnbledBomb( int range ){
		// Walks slots 1 to range inclusive; slot 1 has no curPos sprite, so it is skipped there.
		// Each name must exist in the scene, or Find returns null and the call throws.
		for(int i=1; i<range+1; i++){
			GameObject.Find("bomb_"+i).GetComponent<UISprite>().spriteName = "level_"+i;
			if(i!=1){
				GameObject.Find("curPos_"+i).GetComponent<UISprite>().spriteName = "level_number_" + i + "_on";
			}
		}
	}
	
	void levelUpClick(GameObject btn){
		// The max check comes first, so clicks at level 20 play no sound or button animation.
		if (Vars.bombLevel >= maxBombLevel) {
			return;
		}
		Singleton<AudioManager>.Instance.Play (Vars.sound.getSnd ("snd_btn"), 0.5f);
		btn.GetComponent<Animation>().Play ("btnAnim");
		if (Vars.mySkull < Util.getNeedSkullCount()) {
			manager.SendMessage ("showNotEnough", "skull",SendMessageOptions.DontRequireReceiver);
			return;
		}
		// Checked after the skull test, so a click during the animation still gets the sound and
		// press animation but spends nothing.
		if (isLevelUp) {
			return;
		} 
		
		// Skulls are spent and saved here, while the new level is saved only once the coroutine
		// finishes its gauge animation.
		Vars.mySkull -= Util.getNeedSkullCount();
		PlayerPrefs.SetInt ("mySkull", Vars.mySkull);
		isLevelUp = true;
		Singleton<AudioManager>.Instance.Play (Vars.sound.getSnd ("snd_levelup"));
		StartCoroutine (levelUpMotion ());
	}
	
	IEnumerator levelUpMotion(){
		yield return new WaitForSeconds (0.2f);
		levelUpBtn.GetComponent<UISprite> ().alpha = 0.8f;
		
		for (int i = 0; i < 30; i ++) {
			// Thirty steps of 1/20/30 add 0.05 in total, exactly one level's share of the gauge,
			// over roughly 0.3 seconds plus frame time.
			guage.fillAmount += 1/maxBombLevel/30;
			yield return new WaitForSeconds (0.01f);
		}
		
		Vars.bombLevel += 1;
		PlayerPrefs.SetInt ("bombLevel", Vars.bombLevel);
		
		// Levels 5, 10, 15 and 20 play the range effect; other levels go straight to the redraw.
		if (Vars.bombLevel % 5 == 0) {
			crongLevelup.SetActive(true);

			// The effect starts as the sprite for one below the current range, placed at that
			// slot's bomb_ object.
			levelUpEffect.GetComponent<UISprite> ().spriteName = "level_" + (Util.getBombRange () - 1);
			levelUpEffect.GetComponent<UISprite> ().MakePixelPerfect ();
			levelUpEffect.transform.localScale = new Vector3 (0.8f, 0.8f, 1);
			levelUpEffect.transform.localPosition = GameObject.Find ("bomb_" + (Util.getBombRange () - 1)).transform.localPosition;
			levelUpEffect.GetComponent<Animation> ().Play ("btnAnim");
			yield return new WaitForSeconds (0.5f);
			
			// Any tween left from an earlier run is removed before a new one is added.
			if(levelUpEffect.GetComponent<TweenPosition>())
				Destroy(levelUpEffect.GetComponent<TweenPosition>());
			
			TweenPosition tp = levelUpEffect.AddComponent<TweenPosition>();
			tp.from = levelUpEffect.transform.localPosition;
			tp.to = new Vector3 (0, 160, 0);
			tp.duration = 0.5f;
			tp.method = UITweener.Method.EaseInOut;
			tp.enabled = true;
			
			yield return new WaitForSeconds (0.3f);
			
			// After rising toward y 160 the effect switches to the current range sprite and spawns
			// boomEffect as its child.
			levelUpEffect.GetComponent<UISprite> ().spriteName = "level_" + Util.getBombRange ();
			levelUpEffect.GetComponent<UISprite> ().MakePixelPerfect ();
			levelUpEffect.transform.localScale = new Vector3 (0.8f, 0.8f, 1);
			levelUpEffect.GetComponent<Animation> ().Play ("btnAnim");
			Singleton<AudioManager>.Instance.Play (Vars.sound.getSnd ("snd_pong"), 0.5f);
			
			NGUITools.AddChild(levelUpEffect, boomEffect);

			yield return new WaitForSeconds (0.7f);
			
			Destroy(levelUpEffect.GetComponent<TweenPosition>());
			
			TweenPosition tp2 = levelUpEffect.AddComponent<TweenPosition>();
			tp2.from = levelUpEffect.transform.localPosition;
			// The second tween carries the effect from its raised spot to the slot for the current
			// range.
			tp2.to = GameObject.Find("bomb_"+Util.getBombRange()).transform.localPosition;
			tp2.duration = 0.5f;
			tp2.method = UITweener.Method.EaseInOut;
			tp2.enabled = true;
			
			yield return new WaitForSeconds (0.3f);
			levelUpEffect.GetComponent<Animation> ().Play ("btnAnim");
			yield return new WaitForSeconds (0.5f);
			
			// Moved far below view rather than deactivated; the next fifth level reuses it from
			// here.
			levelUpEffect.transform.localPosition = new Vector3(0, -800, 0);
		}

		isLevelUp = false;
		levelUpBtn.GetComponent<UISprite> ().alpha = 1f;
		setVar ();
	}
	
	
	// 닫기
	void close(){
		Singleton<AudioManager>.Instance.Play (Vars.sound.getSnd ("snd_btn"), 0.5f);
		// Only the reference is dropped; a clip already playing is not stopped here.
		crongSource = null;
		Invoke ("closeLevelUp", 0.3f);
	}
	
	void closeLevelUp(){
		manager.SendMessage ("closeLevelUp");
	}

	void onCrong(){
		// Stopping the previous source first keeps at most one of these clips, started from this
		// panel, playing at once.
		if (crongSource != null)
			Singleton<AudioManager>.Instance.Stop (crongSource);
		crongSource = Singleton<AudioManager>.Instance.Play (Vars.sound.getSnd ("snd_levelup_crong"));
	}
}
