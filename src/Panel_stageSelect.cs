/*
 * Shows the stage-select popup for Vars.stage. init reactivates the panel, plays a voice line, and
 * fills the labels, goal text and stars before playing popup_in. startGame and close play a button
 * sound, wait 0.3 s, then send startGame or closeSelectStage to the manager object; close also
 * plays popup_out first.
 */
using UnityEngine;

public class Panel_stageSelect : MonoBehaviour {

	public GameObject manager;
	
	public GameObject panel;
	
	public UILabel stageLabel;
	public UILabel stageShadowLabel;
	public UILabel bestScore;
	
	public UISprite mission;
	public UILabel goalScript;
	
	public GameObject star_1;
	public GameObject star_2;
	public GameObject star_3;
	
	public UISprite bg;
	
	void Start(){
		Util.resizeWid(bg.gameObject);
	}

	void init(int stageNum){
		this.gameObject.SetActive(false);
		this.gameObject.SetActive(true);
		Singleton<AudioManager>.Instance.Play(Vars.sound.getSnd("snd_char_stage"));
		setStageData(stageNum);
		panel.GetComponent<Animation>().Play("popup_in");
	}
	
	void setStageData(int stage){
		// Pads single digits, so stage 7 shows "07" and stage 12 shows "12".
		string txt = Vars.stage<10 ? "0"+Vars.stage.ToString() : Vars.stage.ToString();
		stageLabel.text = txt;
		stageShadowLabel.text = txt;
		bestScore.text = ""+Vars.score[Vars.stage];
		
		
		LitJson.JsonData missionData = LitJson.JsonMapper.ToObject(Levels.mission);
		
		// Element 2 of the mission data picks the goal text. Any value other than CLEAR or BUG
		// leaves the label's previous key.
		if(missionData[2].ToString().Equals("CLEAR")){
			goalScript.GetComponent<UILocalize>().key = "goalScript_2";
			goalScript.GetComponent<UILocalize>().Localize();
		}else if(missionData[2].ToString().Equals("BUG")){
			goalScript.GetComponent<UILocalize>().key = "goalScript_1";
			goalScript.GetComponent<UILocalize>().Localize();
		}

		// All three stars start hidden. Star counts 1 to 3 show that many stars, and any other
		// count shows none.
		star_1.SetActive(false);
		star_2.SetActive(false);
		star_3.SetActive(false);
		
		if(Vars.star[Vars.stage]>0){
			if(Vars.star[Vars.stage] == 1){
				star_1.SetActive(true);
			}
			
			if(Vars.star[Vars.stage] == 2){
				star_1.SetActive(true);
				star_2.SetActive(true);
			}
			
			if(Vars.star[Vars.stage] == 3){
				star_1.SetActive(true);
				star_2.SetActive(true);
				star_3.SetActive(true);
			}

			this.gameObject.SetActive(false);
			this.gameObject.SetActive(true);
		}
		
	}

	void startGame(){
		Singleton<AudioManager>.Instance.Play(Vars.sound.getSnd("snd_btn"), 0.5f);
		Invoke("gotoGame", 0.3f);
	}
	
	void gotoGame(){
		manager.SendMessage("startGame");
	}		

	void close(){
		Singleton<AudioManager>.Instance.Play(Vars.sound.getSnd("snd_btn"), 0.5f);
		panel.GetComponent<Animation>().Play("popup_out");
		Invoke("closeSelectStage", 0.3f);
	}
	
	void closeSelectStage(){
		manager.SendMessage("closeSelectStage");
	}
	
}
