/*
 * Runs a once-a-day prize wheel popup. init sets up the panel, and it offers a spin only while
 * Vars.dailyEvent is 0. Each press of the spin button calls startSpin: the first press starts an
 * accelerating spin, and a second press, or the timer in changeBtn and changeBg2, switches it to
 * braking. Update turns the wheel every frame. When braking ends, it reads the final angle, grants
 * the prize in one of eight 45-degree sectors, saves it to PlayerPrefs and tells the manager to
 * show the gift popup. The flags isStart, isStop and isFinish hold the current phase.
 */
using UnityEngine;

public class Panel_roullet : MonoBehaviour {
	
	public GameObject manager;
	public GameObject panel;
	public UISprite bg;
	
	public GameObject spinBtn;
	
	public GameObject result;
	public GameObject closeBtn;
	
	public GameObject barOnObj;
	public GameObject barOffObj;
	public GameObject lightobj;
	public GameObject arrow;
	
	public GameObject dailyObj;
	
	public GameObject robotObj;
	public GameObject robot2Obj;
	
	public UISprite spinPanel;
	public UISprite giftItemimg;
	public UILabel spinTxt;
	public UILabel resultTxt;
	
	/// <summary>
	/// isStart means the wheel is accelerating, and isStop means it is braking. isFinish is false
	/// only while a spin is running.
	/// </summary>
	bool isStart;
	bool isStop;
	bool isFinish;
	
	/// <summary>
	/// vec is the rotation applied per frame, in degrees about z. It climbs toward 25 while
	/// spinning and falls below 0 to end a stop.
	/// </summary>
	float vec = 2;
	float spinAngle;
	int roulettRand;
	float[] rouletteAngle = new float[] { 45, 90, 135, 180, 225, 270, 315, 360 };
	
	/// <summary>
	/// sndTime adds up degrees turned, so the slot tick plays about once per 120 degrees.
	/// </summary>
	float sndTime;

	/// <summary>
	/// itemwidth and itemheight are the gift image size that onGiftPopup applies. init resets them
	/// to 338x340, and some prizes shrink them.
	/// </summary>
	int itemwidth = 338;
	int itemheight = 340;
	
	// Use this for initialization
	void Start () {
		Util.resizeWid(bg.gameObject);
		result.SetActive(false);
	}
	
	void init () {
		panel.GetComponent<Animation>().Play("popup_in");
		Invoke("dailyPop", 0.3f);
		
		// A nonzero dailyEvent holds today's prize number, from 1 to 8, so the button stays
		// visible but greyed and unclickable, and the lights stop.
		if(Vars.dailyEvent != 0)
		{
			spinBtn.SetActive(true);
			spinBtn.GetComponent<UISprite>().color = new Color(0.8f, 0.8f, 0.8f);
			spinBtn.GetComponent<UIButtonMessage>().enabled = false;
			spinBtn.GetComponent<UIButtonScale>().enabled = false;
			result.SetActive(false);
			spinPanel.color = new Color(1, 1, 1);
			barOffObj.SetActive(false);
			barOnObj.SetActive(true);
			spinTxt.GetComponent<UILocalize>().key = "script";
			spinTxt.GetComponent<UILocalize>().Localize();
			
			for(int i=0; i<lightobj.transform.childCount; i++)
			{
				lightobj.transform.GetChild(i).GetComponent<Animation>().Stop();
			}
			
			arrow.SetActive(false);
		}
		else
		{
			spinBtn.SetActive(true);
			spinBtn.GetComponent<UIButtonMessage>().enabled = true;
			spinBtn.GetComponent<UIButtonScale>().enabled = true;
			spinTxt.GetComponent<UILocalize>().key = "spin";
			spinTxt.GetComponent<UILocalize>().Localize();
			barOffObj.SetActive(true);
			barOnObj.SetActive(false);
			arrow.SetActive(true);
		}
		
		itemwidth = 338;
		itemheight = 340;
		
		isFinish = true;
	}
	
	/// <summary>
	/// Called on each spin button press. The first press (isStart false) starts the spin. A press
	/// while accelerating (isStart true) skips straight to braking, and changeBg2 still runs 1 s
	/// later.
	/// </summary>
	void startSpin () {
		Singleton<AudioManager>.Instance.Play(Vars.sound.getSnd("snd_btn"), 0.5f);
		
		barOnObj.SetActive(true);
		barOffObj.SetActive(false);
		
		arrow.SetActive(false);
		dailyObj.SetActive(false);
		
		robotObj.SetActive(false);
		robot2Obj.SetActive(true);
		
		isFinish = false;
		
		for(int i=0; i<lightobj.transform.childCount; i++)
		{
			lightobj.transform.GetChild(i).GetComponent<Animation>()["roullet_light"].speed = 4;
		}
		
		if(isStart)
		{
			isStart = false;
			isStop = true;
			Invoke("changeBg2", 1);
		}
		else
		{
			spinBtn.GetComponent<UIButtonMessage>().enabled = false;
			spinBtn.GetComponent<UIButtonScale>().enabled = false;
			// The wheel resets to 0 degrees before each spin, so the final angle depends only on
			// how long it accelerated and braked.
			spinPanel.transform.localEulerAngles = new Vector3(0, 0, 0);
			vec = 3;
			isStart = true;
			roulettRand = Random.Range(0, 8);
			
			// After 1.5 s the art switches, and changeBtn relabels the button "stop" and queues
			// changeBg2 one second later. This means an untouched spin starts braking about 2.5 s
			// after the press.
			Invoke("changeBg", 1.5f);
			Invoke("changeBtn", 1.5f);
			
			closeBtn.SetActive(false);
		}
	}
	
	void changeBtn () {
		spinBtn.SetActive(true);
		Invoke("changeBg2", 1);
		
		spinTxt.GetComponent<UILocalize>().key = "stop";
		spinTxt.GetComponent<UILocalize>().Localize();
	}
	
	void changeBg () {
		spinPanel.spriteName = "roulette_2";
	}
	
	/// <summary>
	/// Switches from accelerating to braking. Update then takes vec down by 0.193 per frame. For
	/// example, from the 25 cap it takes about 130 frames to drop below zero.
	/// </summary>
	void changeBg2 () {
		isStart = false;
		isStop = true;
		spinPanel.spriteName = "roulette_1";
	}
	
	void Update () {
		if(isStart)
		{
			// Acceleration: 0.233 per frame from 3 reaches the 25 cap after about 95 frames.
			if(vec < 25)
				vec += 0.233f;
			
			spinPanel.transform.localEulerAngles += new Vector3(0, 0, vec);
			
			sndTime += vec;
			if(sndTime > 120)
			{
				sndTime = 0;
				Singleton<AudioManager>.Instance.Play(Vars.sound.getSnd("snd_slot"), 1);
			}
		}
		
		if(isStop)
		{
			// Braking lowers vec before rotating. The last step can therefore turn slightly
			// backwards, and then the vec < 0 check below ends the spin in the same frame.
			if(vec > 0)
			{
				sndTime -= vec;
				if(sndTime < 0)
				{
					sndTime = 120;
					Singleton<AudioManager>.Instance.Play(Vars.sound.getSnd("snd_slot"), 1);
				}
				
				vec -= 0.193f;
				spinPanel.transform.localEulerAngles += new Vector3(0, 0, vec);
			}
			
			if(vec < 0)
			{
				isStart = false;
				isStop = false;
				isFinish = true;
				
				// Unity reports localEulerAngles.z in the range 0 to 360. Each prize covers 45
				// degrees centred on a multiple of 45, and sector 1 wraps around 0. For example,
				// an angle of 100 falls in 67.5 to 112.5, so the prize is item 3 (one myItem_1).
				float ang = spinPanel.transform.localEulerAngles.z;
				int item = 0;
				
				result.SetActive(true);
				
				if((ang >= 337.5 && ang <= 360) || (ang >= 0 && ang < 22.5))
				{
					item = 1;
					
					Vars.myItem_0 += 1;
					Vars.myItem_1 += 1;
					Vars.myItem_2 += 1;
					Vars.myItem_3 += 1;
					
					PlayerPrefs.SetInt("myItem_0", Vars.myItem_0);
					PlayerPrefs.SetInt("myItem_1", Vars.myItem_1);
					PlayerPrefs.SetInt("myItem_2", Vars.myItem_2);
					PlayerPrefs.SetInt("myItem_3", Vars.myItem_3);
					
					result.GetComponent<UISprite>().spriteName = "roulette_item_1";
					resultTxt.text = "+1";
					itemheight = 116;
					itemwidth = 98;
					
					onGiftPopup("roulette_item_1");
				}
				else if(ang >= 22.5 && ang < 67.5)
				{
					item = 2;
					
					Vars.myItem_0 += 1;
					PlayerPrefs.SetInt("myItem_0", Vars.myItem_0);
					result.GetComponent<UISprite>().spriteName = "bubble_long";
					
					onGiftPopup("ingame_note_item_3");
					
					resultTxt.text = "+1";
				}
				else if(ang >= 67.5 && ang < 112.5) // rainbow 
				{
					item = 3;
					
					Vars.myItem_1 += 1;
					PlayerPrefs.SetInt("myItem_1", Vars.myItem_1);
					result.GetComponent<UISprite>().spriteName = "bubble_rainbow";
					
					onGiftPopup("ingame_note_item_4");
					
					resultTxt.text = "+1";
				}
				else if(ang >= 112.5 && ang < 157.5)
				{
					item = 4;
					
					Vars.myItem_2 += 1;
					PlayerPrefs.SetInt("myItem_2", Vars.myItem_2);
					result.GetComponent<UISprite>().spriteName = "bubble_rocket";
					
					onGiftPopup("ingame_note_item_1");
					
					resultTxt.text = "+1";
				}
				else if(ang >= 157.5 && ang < 202.5)
				{
					item = 5;
					
					Vars.myItem_3 += 1;
					PlayerPrefs.SetInt("myItem_3", Vars.myItem_3);
					result.GetComponent<UISprite>().spriteName = "bubble_lightning";
					
					onGiftPopup("ingame_note_item_2");
					
					resultTxt.text = "+1";
				}
				else if(ang >= 202.5 && ang < 247.5)
				{
					item = 6;
					
					Vars.myGold += 1;
					PlayerPrefs.SetInt("myGold", Vars.myGold);
					result.GetComponent<UISprite>().spriteName = "main_gold";
					resultTxt.text = "+1";
					itemheight = 116;
					itemwidth = 110;
					
					onGiftPopup("main_gold_large");
				}
				else if(ang >= 247.5 && ang < 292.5)
				{
					item = 7;
					
					Vars.myHeart += 1;
					PlayerPrefs.SetInt("myHeart", Vars.myHeart);
					result.GetComponent<UISprite>().spriteName = "shop_strawberry_large";
					resultTxt.text = "+1";
					itemheight = 116;
					itemwidth = 110;
					
					onGiftPopup("shop_strawberry_large");
				}
				else if(ang >= 292.5 && ang < 337.5) // gold 5
				{
					item = 8;
					
					Vars.myGold += 5;
					PlayerPrefs.SetInt("myGold", Vars.myGold);
					result.GetComponent<UISprite>().spriteName = "main_gold_large";
					resultTxt.text = "+5";
					itemheight = 116;
					itemwidth = 110;
					
					onGiftPopup("main_gold_large");
				}
				
				Singleton<AudioManager>.Instance.Play(Vars.sound.getSnd("snd_char_roul_present"));
				spinPanel.color = new Color(0.5f, 0.5f, 0.5f);
				
				// The prize number 1 to 8 doubles as the daily flag. Saving it makes every later
				// init grey out the spin button.
				Vars.dailyEvent = item;
				PlayerPrefs.SetInt("dailyEvent", Vars.dailyEvent);
				
				closeBtn.SetActive(true);
				result.GetComponent<Animation>().Play("popup_in");
				Singleton<AudioManager>.Instance.Play(Vars.sound.getSnd("snd_star_1"), 1);
				
				for(int i=0; i<lightobj.transform.childCount; i++)
				{
					lightobj.transform.GetChild(i).GetComponent<Animation>().Stop();
				}
				
				robotObj.SetActive(false);
				robot2Obj.SetActive(true);
			}
		}
	}
	
	/// <summary>
	/// popup_out plays at once, but the manager's closeRoullet is sent only after 0.3 s.
	/// </summary>
	void close () {
		Singleton<AudioManager>.Instance.Play(Vars.sound.getSnd("snd_btn"), 0.5f);
		panel.GetComponent<Animation>().Play("popup_out");
		
		robotObj.SetActive(true);
		robot2Obj.SetActive(false);
		
		Invoke("closeRoullet", 0.3f);
	}
	
	void closeRoullet () {
		manager.SendMessage("closeRoullet");
	}
	
	void dailyPop () {
		dailyObj.SetActive(true);
	}
	
	void closeGiftPopUp () {
		manager.SendMessage("closeGiftPopup");
	}
	
	/// <summary>
	/// The size must be set in itemwidth and itemheight before this call, because it reads them.
	/// The manager is then asked by message to show the gift popup.
	/// </summary>
	public void onGiftPopup (string spriteName) {
		giftItemimg.width = itemwidth;
		giftItemimg.height = itemheight;
		
		giftItemimg.spriteName = spriteName;
		
		manager.SendMessage("giftPopup");	
	}
	
	public bool getIsFinish () {
		return isFinish;
	}
}
