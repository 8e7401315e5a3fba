/*
 * Runs the shop popup. It has a heart (strawberry) page and a gold page. Hearts are bought with
 * gold: a refill costs 10, and a capacity upgrade costs 100. Gold is bought through NativeManager,
 * and buyGoldComplete credits the pack stored by buyGold. Outside the GamePlay scene, Update
 * redraws the heart counter, refill timer and the ten-slot strawberry gauge every frame. Every
 * change to gold, hearts or the heart cap is written to PlayerPrefs straight away. The manager is
 * driven by SendMessage calls for loading, completion, not-enough-gold and close.
 */
using UnityEngine;

public class Panel_shop : MonoBehaviour {
	
	public GameObject manager;
	public GameObject panel;
	public GameObject bg;
	
	public GameObject heartPanel;
	public GameObject goldPanel;
	public GameObject fillHeartObj;
	public GameObject maxHeartObj;
	public GameObject curStrawberryGuage;
	public GameObject maxCompleteObj;
	public GameObject fillCompleteObj;
	public GameObject adObj;
	
	public TweenPosition leftChar;
	public TweenPosition rightChar;
	
	public UILabel curHeartTxt;
	public UILabel curHeartTimeTxt;
	
	public UISprite fullSprite;
	
	/// <summary>
	/// isActive stops initHeart and initGold from replaying popup_in when the shop is already open
	/// and only the page changes. hide clears it.
	/// </summary>
	bool isActive = false;
	
	UISprite straberry;
	
	int buyGoldNum;
	
	void OnEnable () {
		// The ad button is shown only if a Unity ad is ready each time this object is enabled.
		if(ADManager.GetInstance.IsReadyAD(ADMode.UnityAD))
			adObj.SetActive(true);
		else 
			adObj.SetActive(false);
	}
	
	// Use this for initialization
	void Start () {
		Util.resizeWid(bg);
		heartPanel.transform.localPosition = new Vector3(0, -45, 0);
		goldPanel.transform.localPosition = new Vector3(0, -45, 0);
		if(Vars.maxHeart >= 10)
		{
			maxHeartObj.SetActive(false);
			maxCompleteObj.SetActive(true);
		}
	}
	
	void init () {
		panel.GetComponent<Animation>().Play("popup_in");
		transform.localPosition = new Vector3(0,0,0);
	}
	
	void initHeart () {
		goldPanel.SetActive(false);
		// Turning the page on, off and on again makes it and its children run OnDisable and
		// OnEnable again, even if it was already active.
		heartPanel.SetActive(true);
		heartPanel.SetActive(false);
		heartPanel.SetActive(true);
		
		if(isActive)
			return;
		
		isActive = true;
		
		panel.GetComponent<Animation>().Play("popup_in");
		transform.localPosition = new Vector3(0,0,0);
	}
	
	void initGold () {
		leftChar.ResetToBeginning();
		leftChar.Play();
		rightChar.ResetToBeginning();
		rightChar.Play();
		
		heartPanel.SetActive(false);
		goldPanel.SetActive(true);
		goldPanel.SetActive(false);
		goldPanel.SetActive(true);
		
		if(isActive)
			return;
		
		isActive = true;
		
		panel.GetComponent<Animation>().Play("popup_in");
		transform.localPosition = new Vector3(0,0,0);
	}
	
	void hide () {
		isActive = false;
	}
	
	void close () {
		Singleton<AudioManager>.Instance.Play(Vars.sound.getSnd("snd_btn"), 0.5f);
		panel.GetComponent<Animation>().Play("popup_out");
		Invoke("closeShop", 0.3f);
	}
	
	void closeShop () {
		// Both pages are left active after closing, so the next init starts from the same state.
		goldPanel.SetActive(true);
		heartPanel.SetActive(true);
		manager.SendMessage("closeShop");
	}
	
	void Update () {
		if(Application.loadedLevelName != "GamePlay") {
			checkHeart();	
		}
		
		// Each press of A adds a heart and each press of S uses one, through Util.
		if(Input.GetKeyDown(KeyCode.A))
			Util.AddHeart();
		
		if(Input.GetKeyDown(KeyCode.S))
			Util.UseHeart();
	}
	
	void checkHeart () {
		// The counter reads "myHeart/maxHeart", for example "3/5". Once hearts reach the cap, the
		// timer text is cleared and the "full" sprite replaces the "+1" one.
		curHeartTxt.text = Vars.myHeart.ToString() + "/" + Vars.maxHeart.ToString();
		
		if(Vars.myHeart >= Vars.maxHeart)
		{
			curHeartTimeTxt.text = string.Empty;
			
			fillHeartObj.SetActive(false);
			
			fullSprite.spriteName = "shop_full";
			fullSprite.width = 75;
			fullSprite.height = 29;
			fullSprite.transform.localPosition = new Vector3(0, 81.7f);
			
			fillCompleteObj.SetActive(true);
		}
		else
		{
			fillHeartObj.SetActive(true);
			
			fillCompleteObj.SetActive(false);
			
			fullSprite.spriteName = "shop_plus1";
			fullSprite.width = 56;
			fullSprite.height = 29;
			fullSprite.transform.localPosition = new Vector3(-37, 81.7f);
			
			curHeartTimeTxt.text = Util.Heart_TimeText();
		}
		
		// The gauge needs at least ten children, each with at least one child. For example, with
		// myHeart 3 and maxHeart 5, slots 0 to 2 are filled, slots 3 and 4 are blank, and slots 5
		// to 9 have their sprite disabled. Slots below the cap also hide their first child.
		for(int i=0; i<10; i++)
		{
			straberry = curStrawberryGuage.transform.GetChild(i).GetComponent<UISprite>();
			straberry.enabled = true;
			if(i < Vars.myHeart && i < Vars.maxHeart)
			{
				straberry.spriteName = "shop_strawberry";
			}
			else
			{
				straberry.spriteName = "shop_strawberry_blank";
			}
			
			if(i < Vars.maxHeart)
			{
				curStrawberryGuage.transform.GetChild(i).GetChild(0).gameObject.SetActive(false);
			}
			else
			{
				straberry.enabled = false;
			}
		}	
	}
	
	void buyHeart (GameObject obj) {
		Singleton<AudioManager>.Instance.Play(Vars.sound.getSnd("snd_btn"), 0.5f);
		
		// The action comes from the clicked button's name, so renaming a button changes or stops
		// its action.
		if(obj.name.Contains("FillBtn"))
			fillHeart();
		else if(obj.name.Contains("MaxBtn"))
			maxHeart();
	}
	
	void fillHeart () {
		int cost = 10;
		
		if(Vars.myGold < cost)
		{
			manager.SendMessage("showNotEnough", "gold", SendMessageOptions.DontRequireReceiver);
			return;
		}
		
		Vars.myGold -= cost;
		PlayerPrefs.SetInt("myGold", Vars.myGold);
		
		// A refill sets hearts to exactly the cap rather than adding to them, and then resets the
		// charge timer.
		Vars.myHeart = Vars.maxHeart;
		PlayerPrefs.SetInt("myHeart", Vars.myHeart);
		
		Util.reSetHeartCargeTime();
	}
	
	void maxHeart () {
		int cost = 100;
		
		if(Vars.myGold < cost)
		{
			manager.SendMessage("showNotEnough", "gold", SendMessageOptions.DontRequireReceiver);
			return;
		}
		
		Vars.myGold -= cost;
		PlayerPrefs.SetInt("myGold", Vars.myGold);
		
		// The cap goes up by one per purchase. When it reaches 10, the upgrade button is swapped
		// for its "complete" object, which Start also checks on load.
		Vars.maxHeart += 1;
		PlayerPrefs.SetInt("maxHeart", Vars.maxHeart);
		
		Util.setHeartCargeTime();
		
		if(Vars.maxHeart >= 10)
		{
			maxHeartObj.SetActive(false);
			maxCompleteObj.SetActive(true);
		}
		
		Singleton<AudioManager>.Instance.Play(Vars.sound.getSnd("snd_star_2"), 0.5f);
		manager.SendMessage("showComplete", 1);
	}
	
	void buyGold (GameObject btn) {
		Singleton<AudioManager>.Instance.Play(Vars.sound.getSnd("snd_btn"), 0.5f);
		
		// The pack number is the single digit at index 8 of the button name. int.Parse throws if
		// that character is not a digit. The number is kept in buyGoldNum so that buyGoldComplete
		// can credit the right pack later.
		buyGoldNum = int.Parse(btn.name.Substring(8, 1));
		
		manager.SendMessage("showLoading");
		
		Singleton<NativeManager>.Instance.buyGold(buyGoldNum, this.gameObject);
	}
	
	void buyGoldComplete () {
		Singleton<AudioManager>.Instance.Play(Vars.sound.getSnd("snd_star_2"), 0.5f);
		
		manager.SendMessage("hideLoading");
		manager.SendMessage("showComplete", 1);
		
		int gold = 0;
		
		// Packs 1 to 6 give 22, 55, 130, 330, 800 or 1800 gold. For example, pack 3 gives 130. Any
		// other number leaves gold at 0, but the completion popup still shows.
		switch(buyGoldNum)
		{
		case 1:
			gold = 22;
			break;
		case 2:
			gold = 55;
			break;
		case 3:
			gold = 130;
			break;
		case 4:
			gold = 330;
			break;
		case 5:
			gold = 800;
			break;
		case 6:
			gold = 1800;
			break;
		}
		
		Vars.myGold += gold;
		
		PlayerPrefs.SetInt("myGold", Vars.myGold);
	}
	
	public void OnShowAD () {
		ADManager.GetInstance.ShowAD(ADMode.UnityAD);
	}
}
