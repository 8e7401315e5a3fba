/*
 * Runs the stage-clear screen. Start hides the panel, stars, new-score mark and key. showWinImg
 * pops up the win image, plays the clear animation and voice after 0.5 s, and removes the image
 * after 2 s. showWinPanel shows the score, saves any better clear stage, score and star count to
 * PlayerPrefs, then starCheck reveals the stars one by one. next and close both return to main
 * after 0.2 s, and next first picks the following stage.
 */
using UnityEngine;
using System.Collections;

public class Panel_win : MonoBehaviour {

	public GameManager manager;
	
	public GameObject winImg;
	public GameObject winPanel;
	public GameObject newScore;
	public GameObject keySpr;
	public GameObject clearImg;
	
	public GameObject winparticle;
	
	public UILabel stageTxt;
	public UILabel scoreTxt;
	public UILabel scoreTxt02;
	
	public UISprite bg;
	
	private bool isGetKey = false;
	
	public UISprite star_1;
	public UISprite star_2;
	public UISprite star_3;
	
	void Start(){
		Util.resizeWid(bg.gameObject);
		
		stageTxt.text = "LEVEL "+Vars.stage.ToString();
		winPanel.SetActive(false);
		
		star_1.enabled = false;
		star_2.enabled = false;
		star_3.enabled = false;
		
		newScore.SetActive(false);
		keySpr.SetActive(false);
	}
	
	void showWinImg(){
		this.transform.localPosition = new Vector3(0f, 0, 0);
		winImg.transform.localPosition = new Vector3(0f, 0, 0);
		
		winImg.GetComponent<Animation>().Play("popup_in");
		Invoke("clearImgAnim", 0.5f);
		Invoke("targetEndCheck", 2f);
	}
	
	void clearImgAnim(){
		clearImg.GetComponent<Animation>().Play("optionAnim_in");
		Singleton<AudioManager>.Instance.Play(Vars.sound.getSnd("snd_char_clear"));
	}

	void targetEndCheck(){
		winImg.GetComponent<Animation>().Play("popup_out");
	}
	
	void showWinPanel(){
		winparticle.SetActive(true);
		scoreTxt.text = manager.gameUI.getScoreCount.ToString();
		scoreTxt02.text = manager.gameUI.getScoreCount.ToString();
		// Dims the backdrop behind the panel to 0.8 alpha; hideBlackBg later sets it to 0.01.
		bg.alpha = 0.8f;
		winPanel.SetActive(true);
		
		winPanel.GetComponent<Animation>().Play("popup_in");

		Util.AddHeart();
	
		// clearStage only rises, so replaying an earlier stage keeps the furthest stage reached.
		if(Vars.clearStage<Vars.stage){
			Vars.clearStage = Vars.stage;
			PlayerPrefs.SetInt("clearStage", Vars.clearStage);
		}
		
		// SCORE SAVE
		if(Vars.score[Vars.stage]<manager.gameUI.getScoreCount){
			newScore.SetActive(true);
			
			Vars.score[Vars.stage] = manager.gameUI.getScoreCount;
			
			// Scores are saved as one comma-joined string with a trailing comma; for example,
			// {0,120,50} becomes "0,120,50,".
			string score = "";
			
			for(int i=0;i<Vars.score.Length;i++){
				score += Vars.score[i].ToString()+",";
			}
			
			PlayerPrefs.SetString("getScore", score);
		}
		
		// STAR SAVE
		if(Vars.star[Vars.stage]<manager.gameUI.starComplete){
			Vars.star[Vars.stage] = manager.gameUI.starComplete;
			
			string star = "";
			
			for(int i=0;i<Vars.star.Length;i++){
				star += Vars.star[i].ToString()+",";
			}
			
			PlayerPrefs.SetString("getStar", star);
			
			// A key is granted only when the star count improves to 3, so replaying a stage that
			// already has three stars gives none.
			if(manager.gameUI.starComplete == 3){
				Vars.myKey ++;
				PlayerPrefs.SetInt("myKey", Vars.myKey);
				
				isGetKey = true;
			}
		}
		
		StartCoroutine(starCheck());
	}

	void hideBlackBg(){
		bg.alpha = 0.01f;
	}
	
	/// <summary>
	/// Waits 1 s, then shows one star per completed star with its sound, 0.3 s apart. The key
	/// sprite appears only after the third star, and only if this clear earned the key.
	/// </summary>
	IEnumerator starCheck(){
		yield return new WaitForSeconds(1.0f);
		
		if(manager.gameUI.starComplete>0){
			star_1.enabled = true;
			star_1.GetComponent<Animation>().Play("StarAnim");
			Singleton<AudioManager>.Instance.Play(Vars.sound.getSnd("snd_star_1"), 0.7f);
			yield return new WaitForSeconds(0.3f);
		}
		
		if(manager.gameUI.starComplete>1){
			star_2.enabled = true;
			star_2.GetComponent<Animation>().Play("StarAnim");
			Singleton<AudioManager>.Instance.Play(Vars.sound.getSnd("snd_star_2"), 0.7f);
			yield return new WaitForSeconds(0.3f);
		}
		
		if(manager.gameUI.starComplete>2){
			star_3.enabled = true;
			star_3.GetComponent<Animation>().Play("StarAnim");
			Singleton<AudioManager>.Instance.Play(Vars.sound.getSnd("snd_star_3"), 0.7f);
			yield return new WaitForSeconds(0.3f);
			
			if(isGetKey){
				keySpr.SetActive(true);
				
			}
		}
		
		
		// Star counts other than 1 and 2, including 0, play the three-star voice.
		if(manager.gameUI.starComplete == 1){
			Singleton<AudioManager>.Instance.Play(Vars.sound.getSnd("snd_char_clearstar1"));
			
		}else if(manager.gameUI.starComplete == 2){
			Singleton<AudioManager>.Instance.Play(Vars.sound.getSnd("snd_char_clearstar2"));
			
		}else{
			Singleton<AudioManager>.Instance.Play(Vars.sound.getSnd("snd_char_clearstar3"));
		}
	}	

	void next(){
		Singleton<AudioManager>.Instance.Play(Vars.sound.getSnd("snd_btn"), 0.5f);
		
		// The last stage has no next stage, so repayStage is left as it is there.
		if(Vars.stage != Vars.totalStage){
			Vars.repayStage = Vars.stage +1;
		}
		
		Invoke("gotoMain", 0.2f);
	}
	
	void close(){
		Singleton<AudioManager>.Instance.Play(Vars.sound.getSnd("snd_btn"), 0.5f);
		Invoke("gotoMain", 0.2f);
	}
	
	void gotoMain(){
		manager.gotoMain();
	}
	
	public void endKeyEffect(){
		keySpr.transform.FindChild("OpenEffect").gameObject.SetActive(true);
	}
}
