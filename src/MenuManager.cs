/*
 * Runs the main menu scene. On start it draws one button per stage on a scrolling map, locks the
 * buttons past Vars.clearStage, adds star sprites, then plays any new cloud unlock and reopens a
 * pending stage replay. Each popup panel has an is-flag: opening methods set the flag and activate
 * the panel, closing methods clear it, and removePopups closes one open panel before another
 * opens. Update maps Escape to the open panel that comes first in a fixed order. Several methods
 * run by name, through Invoke here or SendMessage from InAppPurchaser, which also calls
 * hideLoading.
 */
using UnityEngine;
using System.Collections;
using System;

public class MenuManager : MonoBehaviour {
	

	// -------------------------------------------
	// Panel 
	// -------------------------------------------
	public GameObject mainUI;
	public GameObject loadingPanel;
	public GameObject completePanel;
	public GameObject notEnoughPanel;
	public GameObject exitPanel;
	public GameObject stageSelectPanel;
	public GameObject helpPanel;
	public GameObject levelUpPanel;
	public GameObject roulletPanel;
	public GameObject shopPanel;
	public GameObject itemPanel;
	public GameObject playVideoPanel;
	public GameObject rewardPanel;
	public GameObject treasurePanel;
	public GameObject popupGift;
	public GameObject loadingBg;
	public GameObject completeBg;
	public GameObject notEnoughBg;
	public GameObject scroll;
	public GameObject mapBg;
	public GameObject stageBtns;
	public GameObject stageBtnPrefab;
	public GameObject touchArea;
	public GameObject point;
	public GameObject myStage;
	public UILabel completePanelText;
	public UILabel popupItemCount;
	public Panel_Cloud[] cloudPanel;

	// -------------------------------------------
	// Flag 
	// -------------------------------------------
	private int selectNum;
	/// <summary>
	/// Start overwrites this with Vars.totalStage; it sets how many buttons are built and is passed
	/// to the hit test in btnClick.
	/// </summary>
	private int maxBtn = 300;
	/// <summary>
	/// Update reads these flags to choose what Escape closes, and removePopups reads them to choose
	/// which panel to close before another one opens.
	/// </summary>
	private bool isSelectStage;
	private bool isRoullet;
	private bool isOption;
	private bool isGooglePlay;
	private bool isHelp;
	private bool isLevelUp;
	private bool isShop;
	private bool isItem;
	private bool isExit;
	private bool isLoading;
	private bool isComplete;
	private bool isNotEnough;
	public bool isPlayVideo;
	private bool isVideoReward;
	private bool isTreasure;
	private bool isGiftPopup;
	public GameObject videoBtn;

	// -------------------------------------------
	// Instance & Initialize 
	// -------------------------------------------
	void Awake () {
		// Awake runs before Start, so LoadVars.Init has finished before Start and makeStageBtn
		// read Vars.
		Singleton<LoadVars>.Instance.Init();
		Singletons<GPGSManager>.GetInstance.InitializeGPGS();
	}

	void Start () {
		// Vars.star, Util.btnPosX and Util.btnPosY are indexed up to this count, so each must hold
		// an entry for every stage.
		maxBtn = Vars.totalStage;

		makeStageBtn();

		Util.resize(mapBg);
		Util.resize(stageBtns);
		Util.resize(touchArea);

		Util.resizeWid(loadingBg);
		Util.resizeWid(completeBg);
		Util.resizeWid(notEnoughBg);

		Singleton<AudioManager>.Instance.PlayMusic( Vars.sound.getSnd("bgm_main"), 0.5f );

		Singleton<InAppPurchaser>.Instance.InitializePurchasing();
	}

	void makeStageBtn () {
		// The clip width scales with Vars.AppSize, while the height stays fixed at the 1280
		// reference height.
		scroll.GetComponent<UIPanel>().baseClipRegion = new Vector4( 0, 0, 768.0f * Vars.AppSize, 1280 );

		int clearNum = 0;

		for( int i=0; i<maxBtn; i++ ) {

			// -----------------------------------------------------
			// Stage 버튼
			// -----------------------------------------------------
			if( i <= Vars.clearStage ) {
				// Indices up to clearStage are open, so clearStage 0 unlocks only stage 1. The
				// name stageBtn_N is the form that btnClick later parses back into N.
				GameObject newBtn = NGUITools.AddChild( stageBtns, stageBtnPrefab );
				newBtn.name = "stageBtn_" + (i+1);
				newBtn.GetComponent<UISprite>().spriteName = getStageBtnImg(i+1);
				newBtn.transform.localPosition = new Vector3( Util.btnPosX[i], Util.btnPosY[i], 0 );
				// Stages 1 to 9 get a leading zero; for example, index 4 shows "05".
				newBtn.transform.FindChild("stageTxt").GetComponent<UILabel>().text =
					i < 9 ? "0" + (i+1).ToString() : (i+1).ToString();

				// After the loop this holds the index of the highest unlocked button, which is
				// where the myStage marker is placed.
				clearNum = i;

				// 스타
				if(Vars.star[i+1] > 0 ) {
					// Three sprites are always made: left and right at depth 3, tilted 25 degrees
					// each way, and the center one higher at depth 4. One star lights the left
					// sprite, two light the left and center, three light all. A positive value
					// other than 1 to 3 draws no stars.
					if(Vars.star[i+1] == 1) {
						makeStar( newBtn.transform, 
						         "main_star_on", 
						         new Vector3( -22f, 40f, 0 ),
						         25f,
						         3 );
						makeStar( newBtn.transform, 
						         "main_star_off", 
						         new Vector3( 22f, 40f, 0 ),
						         -25f,
						         3 );
						makeStar( newBtn.transform, 
						         "main_star_off", 
						         new Vector3( 0f, 46f, 0 ),
						         0,
						         4 );
					}
					if(Vars.star[i+1] == 2) {
						makeStar( newBtn.transform, 
						         "main_star_on", 
						         new Vector3( -22f, 40f, 0 ),
						         25f,
						         3 );
						makeStar( newBtn.transform, 
						         "main_star_off", 
						         new Vector3( 22f, 40f, 0 ),
						         -25f,
						         3 );
						makeStar( newBtn.transform, 
						         "main_star_on", 
						         new Vector3( 0f, 46f, 0 ),
						         0,
						         4 );
					}
					if(Vars.star[i+1] == 3) {
						makeStar( newBtn.transform, 
						         "main_star_on", 
						         new Vector3( -22f, 40f, 0 ),
						         25f,
						         3 );
						makeStar( newBtn.transform, 
						         "main_star_on", 
						         new Vector3( 22f, 40f, 0 ),
						         -25f,
						         3 );
						makeStar( newBtn.transform, 
						         "main_star_on", 
						         new Vector3( 0f, 46f, 0 ),
						         0,
						         4 );
					}
				}
			}

			// -----------------------------------------------------
			// 잠겨 있는 버튼
			// -----------------------------------------------------
			else {
				GameObject newBtn = NGUITools.AddChild( stageBtns, stageBtnPrefab );
				// Locked buttons are named nonStageBtn with a capital S, so the case-sensitive
				// Contains("stageBtn") check in btnClick never matches them.
				newBtn.GetComponent<UISprite>().spriteName = "mode_board_8";
				newBtn.name = "nonStageBtn_" + (i+1);
				newBtn.transform.localPosition = new Vector3( Util.btnPosX[i], Util.btnPosY[i], 0 );
				newBtn.transform.FindChild("stageTxt").GetComponent<UILabel>().enabled = false;
			}
		}

		// This has to run before replayCheck fires one second later: it resets Vars.stageClear and
		// sets it again when a new cloud opens, and replayCheck then skips the replay.
		cloudEventCheck();
		Invoke("replayCheck", 1.0f);

		// Finds the button of the highest unlocked stage; for example, clearNum 11 finds
		// stageBtn_12.
		GameObject go = GameObject.Find("stageBtn_" + (clearNum+1) );
		myStage.transform.localPosition = go.transform.localPosition;

		// Scrolls so the marker sits 400 units up. For example, a marker at y 1000 with AppSize 1
		// gives a target y of -600; at 400 or below the map stays where it is.
		if(myStage.transform.localPosition.y * Vars.AppSize > 400f) {
			scroll.GetComponent<SpringPanel>().target.y = 
				-(myStage.transform.localPosition.y * Vars.AppSize - 400f);
			scroll.GetComponent<SpringPanel>().enabled = true;
		}
	}

	/// <summary>
	/// Builds one star sprite under the given button. It borrows the atlas from myStage and puts
	/// the sprite on the Map layer, so the star draws with the button's map content.
	/// </summary>
	private void makeStar(Transform t, string spriteName, Vector3 pos, float rotationz, int depth) {

		GameObject go = new GameObject();
		go.name = "star";
		UISprite sp = go.AddComponent<UISprite>();
		go.transform.parent = t.transform;
		go.transform.localScale = new Vector3( 1.1f, 1.1f, 1.1f );
		go.transform.localEulerAngles = new Vector3( 0, 0, rotationz );
		
		sp.atlas = myStage.GetComponent<UISprite>().atlas;
		sp.spriteName = spriteName;
		sp.width = 24;
		sp.height = 22;
		sp.depth = depth;
		sp.transform.localPosition = pos;
		sp.gameObject.layer = LayerMask.NameToLayer("Map");
	}

	// 재시도 체크
	private void replayCheck() {
		if(Vars.stageClear) {
			return;
		}

		// Replays a stage only once. The level data loads now, the select panel opens 0.3 s later,
		// and repayStage is cleared so the next menu load does not repeat it.
		if(Vars.repayStage != 0) {
			selectNum = Vars.repayStage;
			Invoke("selectStage", 0.3f );
			Vars.stage = selectNum;
			Singleton<Levels>.Instance.Load();
			Vars.repayStage = 0;
		}
	}

	// 구름 이벤트 체크
	private void cloudEventCheck() {
		Vars.stageClear = false;

		int cloudsetCount = 0;
		// Maps cleared stages to how many clouds should be open; for example, clearStage 80 gives
		// 2 and clearStage 216 or more gives 5. cloudPanel needs at least five entries.
		if( Vars.clearStage < 26 ) {
			cloudsetCount = 0;
		}
		else if( Vars.clearStage >= 26 && Vars.clearStage < 75 ) {
			cloudsetCount = 1;
		}
		else if( Vars.clearStage >= 75 && Vars.clearStage < 116 ) {
			cloudsetCount = 2;
		}
		else if( Vars.clearStage >= 116 && Vars.clearStage < 168 ) {
			cloudsetCount = 3;
		}
		else if( Vars.clearStage >= 168 && Vars.clearStage < 216 ) {
			cloudsetCount = 4;
		}
		else if( Vars.clearStage >= 216 ) {
			cloudsetCount = 5;
		}

		if( cloudsetCount != 0 ) {
			// A newly unlocked cloud stays for its lift; OnCloudEvent closes it afterwards.
			for( int i=0; i<(cloudsetCount != Vars.cloudEvent ? cloudsetCount-1 : cloudsetCount); i++ ) {
				cloudPanel[i].CloseCloud();
			}

			// Example: clearStage 80 with a stored cloudEvent of 1 closes cloud 0, saves
			// cloudEvent 2 to PlayerPrefs and plays cloudPanel[1]'s event.
			if( cloudsetCount != Vars.cloudEvent ) {
				Vars.stageClear = true;
				Vars.cloudEvent = cloudsetCount;
				PlayerPrefs.SetInt("cloudEvent", Vars.cloudEvent);
				cloudPanel[Vars.cloudEvent-1].OnCloudEvent();
				Vars.repayStage = 0;
			}
		}
	}

	// 버튼 클릭시 처리 
	private void btnClick() {
		Vector2 MousePosition = new Vector2(0,0);
		// Maps the screen position to the 768 by 1280 reference, centered at 0; for example, the
		// middle of a 1080 by 1920 screen becomes (0, 0).
		MousePosition.x = (Input.mousePosition.x - Screen.width / 2) * (768f/Screen.width);
		MousePosition.y = (Input.mousePosition.y - Screen.height / 2) * (1280f/Screen.height);

		// Adding 640 moves the origin to the bottom edge, subtracting the scroll offset converts
		// the position to map space, and dividing by AppSize matches the button positions. For
		// example, y 0 with the scroll at -600 and AppSize 1 gives 1240.
		MousePosition.y = ( MousePosition.y +640f - scroll.transform.localPosition.y )/Vars.AppSize;

		string btnName = Util.getBtnName(maxBtn,MousePosition);

		// Stage Btn
		if( btnName.Contains("stageBtn") ) {

			// Nine is the length of "stageBtn_", so "stageBtn_12" parses to 12.
			int selectStage = int.Parse(btnName.Substring(9,btnName.Length-9));

			selectNum = selectStage;

			// Only a button that exists in the scene plays its animation; the panel opens 0.3 s
			// later, after the animation.
			if( GameObject.Find(btnName) ) {
				GameObject.Find(btnName).GetComponent<Animation>().Play("btnAnim");
				Invoke("selectStage", 0.3f );
				Vars.stage = selectStage;
				Singleton<Levels>.Instance.Load();
			}
		}
	}

	void Update () {
		// While loading, all input is ignored, Escape included.
		if( isLoading ) {
			return;
		}

		// Escape closes only the first open panel in this order. If no panel is open it shows the
		// exit confirmation, and a second Escape cancels it.
		if( Input.GetKeyDown(KeyCode.Escape) ) {
			if( isComplete ) {
				closeComplete();
			}
			else if( isNotEnough ) {
				notEnoughPanel.SendMessage("close");
			}
			else if( isSelectStage ) {
				stageSelectPanel.SendMessage("close");
			}
			else if( isLevelUp ) {
				levelUpPanel.SendMessage("close");
			}
			else if( isRoullet ) {
				roulletPanel.SendMessage("close");
			}
			else if( isOption ) {
				closeOption();
			}
			else if( isGooglePlay ) {
				closeGooglePlay();
			}
			else if( isHelp ) {
				helpPanel.SendMessage("close");
			}
			else if( isShop ) {
				shopPanel.SendMessage("close");
			}
			else if( isItem ) {
				itemPanel.SendMessage("close");
			}
			else if( isPlayVideo ) {
				playVideoPanel.SendMessage("close");
			}
			else if( isVideoReward ) {
				rewardPanel.SendMessage("close");
			}
			else if( isGiftPopup ) {
				closeGiftPopup();
			}
			else if( isTreasure ) {
				treasurePanel.SendMessage("close");
			}
			else if( isExit ) {
				exitCancel();
			}
			else {
				exit();
			}
		}
	}


	//------------------------------
	// 게임 시작
	//------------------------------
	private void startGame() {
		// A game needs at least one heart; without one, the not-enough popup opens with "heart"
		// and no heart is spent.
		if( Vars.myHeart < 1 ) {
			showNotEnough("heart");
		}
		else {
			Util.UseHeart();
			loadingPanel.SetActive(true);
			// The heart is spent before the GamePlay scene starts loading; the loading panel stays
			// up until the scene switches.
			StartCoroutine(Load());
		}
	}

	IEnumerator Load() {
		AsyncOperation async = Application.LoadLevelAsync("GamePlay");
		while( ! async.isDone ) {
			float progress = async.progress * 100;
			int pRounded = Mathf.RoundToInt( progress );
			yield return true;
		}
	}


	//------------------------------
	// 스테이지 선택
	//------------------------------
	private void selectStage() {
		closeOption();
		isSelectStage = true;
		stageSelectPanel.SetActive(true);
		// DontRequireReceiver avoids an error if the panel has no init handler; the panel receives
		// the stage number.
		stageSelectPanel.SendMessage("init",selectNum,SendMessageOptions.DontRequireReceiver);
	}
	private void closeSelectStage() {
		stageSelectPanel.SetActive(false);
		isSelectStage = false;
	}

	//------------------------------
	// 룰렛
	//------------------------------
	private void roullet() {
		removePopups();
		closeOption();
		isRoullet = true;
		roulletPanel.SetActive(true);
		roulletPanel.SendMessage("init");
	}

	private void closeRoullet() {
		isRoullet = false;
		roulletPanel.SetActive(false);
	}


	//-----------------------------
	// Option
	//-----------------------------
	private void option() {
		if(isOption) {
			closeOption();
		}
		else {
			isOption = true;
			mainUI.SendMessage("openOption");
		}
	}

	private void closeOption() {
		// Returns early if the option panel is not open, so other methods can call this every
		// time.
		if(!isOption) {
			return;
		}
		isOption = false;
		mainUI.SendMessage("closeOption");
	}

	//-------------------------------------
	// 구글 플레이 
	//-------------------------------------
	private void googlePlay() {
		// When not signed in, the loading panel blocks input during sign-in. The callback stores
		// the result, hides the loading panel and posts achievements, then on success calls
		// googlePlay again, which now takes the signed-in branch and opens the panel.
		if(!Social.localUser.authenticated) {
			showLoading();
			Social.localUser.Authenticate((bool success) => {
				Singletons<GPGSManager>.GetInstance.bLogin = success;
				hideLoading();
				SetAchievement();
				if(success) {
					googlePlay();
				}
			});
		}
		else {
			if(isGooglePlay) {
				closeGooglePlay();
			}
			else {
				isGooglePlay = true;
				mainUI.SendMessage("openGooglePlay");
			}
		}
	}

	private void closeGooglePlay() {
		if(!isGooglePlay) {
			return;
		}
		isGooglePlay = false;
		mainUI.SendMessage("closeGooglePlay");
	}

	//-------------------------------
	// 게임방법
	//-------------------------------
	private void help() {
		isHelp = true;
		closeOption();
		helpPanel.SetActive(true);
		helpPanel.SendMessage("init");
	}
	private void closeHelp() {
		helpPanel.SetActive(false);
		isHelp = false;
	}

	//------------------------------
	// Level UP
	//------------------------------
	private void levelUp() {
		removePopups();
		closeOption();
		isLevelUp = true;
		levelUpPanel.SetActive(true);
		// The banner is shown only while the level-up panel is open; closeLevelUp hides it again
		// and asks mainUI to run enableCheck.
		ADManager.GetInstance.bannerView.Show();
		levelUpPanel.SendMessage("init");
	}

	private void closeLevelUp() {
		ADManager.GetInstance.bannerView.Hide();
		levelUpPanel.SetActive(false);
		isLevelUp = false;
		mainUI.SendMessage("enableCheck");
	}


	//----------------------------
	// 멀티  
	//----------------------------
	private void multi() {
		Application.LoadLevel("MultiPlay");
	}


	//----------------------------
	// 하트 상점  
	//----------------------------
	private void heartShop() {

		// The shop will not open while the roulette panel is showing an unfinished spin.
		if( roulletPanel.activeSelf ) {
			if( !roulletPanel.GetComponent<Panel_roullet>().getIsFinish() ) {
				return;
			}
		}

		removePopups();

		// The shop panel and the item panel are never open together; opening either one closes the
		// other.
		if(isItem) {
			closeItem();
		}
		closeOption();

		isShop = true;					
		shopPanel.SetActive(true);
		shopPanel.SendMessage("initHeart");
	}

	//----------------------------
	// 골드 상점  
	//----------------------------
	private void goldShop() {

		if( roulletPanel.activeSelf ) {
			if( !roulletPanel.GetComponent<Panel_roullet>().getIsFinish() ) {
				return;
			}
		}

		removePopups();

		if(isItem) {
			closeItem();
		}
		closeOption();

		isShop = true;					
		shopPanel.SetActive(true);
		shopPanel.SendMessage("initGold");
	}

	//----------------------------
	// 아이템 상점  
	//----------------------------
	private void itemShop() {
		removePopups();

		if(isShop) {
			closeShop();
		}
		closeOption();

		isItem = true;					
		itemPanel.SetActive(true);
		itemPanel.SendMessage("initItem");
	}

	//----------------------------
	// 해골 상점  
	//----------------------------
	private void skullShop() {
		if( roulletPanel.activeSelf ) {
			if( !roulletPanel.GetComponent<Panel_roullet>().getIsFinish() ) {
				return;
			}
		}

		removePopups();

		if(isShop) {
			closeShop();
		}
		closeOption();
		
		isItem = true;					
		itemPanel.SetActive(true);
		itemPanel.SendMessage("initSkull");
	}

	//----------------------------
	// 팝업 초기화
	//----------------------------
	private void removePopups() {
		// Only the first open panel in this order is closed per call, so a second open panel, or
		// an open shop or item panel, is left alone.
		if(isSelectStage) {
			closeSelectStage();
		}
		else if(isLevelUp) {
			closeLevelUp();
		}
		else if(isRoullet) {
			closeRoullet();
		}
		else if(isOption) {
			closeOption();
		}
		else if(isHelp) {
			closeHelp();
		}
		else if(isTreasure) {
			closeTreasure();
		}
	}

	//----------------------------
	// 상점 닫기
	//----------------------------
	private void closeShop() {
		isShop = false;
		// The "hide" message is sent before the panel is deactivated.
		shopPanel.SendMessage("hide");
		shopPanel.SetActive(false);
	}

	//----------------------------
	// 아이템 상점 닫기
	//----------------------------
	private void closeItem() {
		isItem = false;
		itemPanel.SendMessage("hide");
		itemPanel.SetActive(false);
	}


	
	//----------------------------
	// 끝내기  
	//----------------------------
	private void exit()
	{
		closeOption();
		isExit = true;
		Singleton<AudioManager>.Instance.Play( Vars.sound.getSnd("snd_char_exit") );
		exitPanel.SetActive(true);
	}
	
	private void exitOk() {
		Application.Quit();
	}

	private void exitCancel() {
		isExit = false;
		exitPanel.SetActive(false);
	}


	//----------------------
	// 로딩 
	//----------------------
	public void showLoading() {
		// Public because InAppPurchaser hides this panel on a purchase failure; while it is shown,
		// Update ignores Escape.
		isLoading = true;
		loadingPanel.SetActive(true);
	}

	public void hideLoading() {
		isLoading = false;
		loadingPanel.SetActive(false);
	}

	// 완료 팝업 
	private void showComplete(int type) {
		isComplete = true;

		// Only type 1 shows "buycomplete"; any other value, such as the 2 sent by InAppPurchaser,
		// shows "buyfailed".
		if(type == 1)
			completePanelText.GetComponent<UILocalize>().key = "buycomplete";
		else
			completePanelText.GetComponent<UILocalize>().key = "buyfailed";

		completePanel.SetActive(true);
	}
	
	private void closeComplete() {
		Singleton<AudioManager>.Instance.Play( Vars.sound.getSnd("snd_btn"), 0.5f );
		isComplete = false;
		completePanel.SetActive(false);
	}


	// 다이아, 하트 부족
	private void showNotEnough(string state) {
		isNotEnough = true;
		notEnoughPanel.SetActive(true);
		// The state string, such as "heart" from startGame, tells the panel which shortage to
		// show.
		notEnoughPanel.SendMessage( "init", state, SendMessageOptions.DontRequireReceiver );
	}
	
	private void closeNotEnough() {
		isNotEnough = false;
		notEnoughPanel.SetActive(false);
	}

	//-------------------------
	// 동영상 시청 
	//-------------------------
	private void showPlayVideo() {
		Singleton<AudioManager>.Instance.Play( Vars.sound.getSnd("snd_char_pororotv") );
		// The video is handled by ADManager; this method sets no panel flag.
		ADManager.GetInstance.ShowAD(ADMode.Adcoloy);
	}

	private void closePlayVideo() {
		isPlayVideo = false;
		playVideoPanel.SetActive(false);
	}

	// 동영상 보고 보상
	private void showVideoReward() {
		// Only the flag is raised here, so Escape routes to rewardPanel; the panel is not
		// activated by this method.
		isVideoReward = true;
	}
	
	private void closeVideoReaward() {
		isVideoReward = false;
		rewardPanel.SetActive(false);
	}

	//----------------------------
	// 보물창이 
	//----------------------------
	private void treasure() {
		removePopups();
		closeOption();
		isTreasure = true;
		treasurePanel.SetActive(true);
		ADManager.GetInstance.bannerView.Show();
		// The panel's init is sent 0.1 s after activation instead of in the same frame.
		Invoke("treasureInit", 0.1f );
	}

	private void treasureInit() {
		treasurePanel.SendMessage("init");
	}

	private void closeTreasure() {
		isTreasure = false;
		ADManager.GetInstance.bannerView.Hide();
		treasurePanel.SetActive(false);
	}

	// -------------------------
	// 하트랑 나침반 
	// ------------------------
	private void giftPopup() {

		// Opened over the roulette or treasure panel, the popup just blanks its item count.
		// Otherwise the play counter is reset to 0 and saved.
		if( isRoullet || isTreasure ) {
			popupItemCount.text = string.Empty;
		}
		else {
			Vars.playCount = 0;
			PlayerPrefs.SetInt("playCount", Vars.playCount);
		}

		isGiftPopup = true;
		popupGift.SetActive(true);
	}

	
	private void closeGiftPopup() {
		isGiftPopup = false;
		popupGift.SetActive(false);
	}

	// -------------------------
	// 부가 함수 
	// ------------------------
	private string getStageBtnImg( int stagenum ) {
		string str = string.Empty;

		// Stage ranges map to sprites: 1–26 board_1, 27–60 board_2, 61–75 board_3, 76–116 board_4,
		// 117–168 board_5, 169–216 board_3 and 217 or more board_6. Most boundaries sit one above
		// the cloud thresholds; for example, stage 100 uses board_4.
		if( stagenum < 27 ) {
			str = "mode_board_1";
		}
		else if( stagenum < 61 ) {
			str = "mode_board_2";
		}
		else if( stagenum < 76 ) {
			str = "mode_board_3";
		}
		else if( stagenum < 117 ) {
			str = "mode_board_4";
		}
		else if( stagenum < 169 ) {
			str = "mode_board_5";
		}
		else if( stagenum < 217 ) {
			str = "mode_board_3";
		}
		else {
			str = "mode_board_6";
		}

		return str;
	}



	//---------------------
	// 구글 플레이 업적
	//---------------------
	private void SetAchievement() {

		// 스테이지 10 이상 달성 
		if(Vars.clearStage >= 10)
			Singletons<GPGSManager>.GetInstance.SetAchievement("ACHIEVEMENT_ID_STAGE_10");

		// 스테이지 20 이상 달성 
		if(Vars.clearStage >= 20)
			Singletons<GPGSManager>.GetInstance.SetAchievement("ACHIEVEMENT_ID_STAGE_20");

		// 스테이지 30 이상 달성 
		if(Vars.clearStage >= 30)
			Singletons<GPGSManager>.GetInstance.SetAchievement("ACHIEVEMENT_ID_STAGE_30");

		// Each threshold is checked on its own, so clearStage 35 posts the 10, 20 and 30
		// achievements on every call.
		if(Vars.clearStage >= 40)
			Singletons<GPGSManager>.GetInstance.SetAchievement("ACHIEVEMENT_ID_STAGE_40");

		if(Vars.clearStage >= 50)
			Singletons<GPGSManager>.GetInstance.SetAchievement("ACHIEVEMENT_ID_STAGE_50");

		// 별 점수 리더보드 등록 
		Singletons<GPGSManager>.GetInstance.SetLeaderboard ("LEADERBOARD_ID_TOTAL_STAR", Vars.totalStar);

	}

	public void CheckVideoBtn() {
		// The video button is visible only while ADManager holds an ad object.
		if(ADManager.GetInstance._ad != null) {
			videoBtn.SetActive(true);
		}
		else {
			videoBtn.SetActive(false);
		}
	}

}
