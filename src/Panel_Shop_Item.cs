/*
 * Runs the shop popup with two tabs. initItem and initSkull restyle the tabs, reset the buy button
 * and open the matching panel, playing popup_in only when the popup was not already open. Skull
 * packs are bought at once with gold; item packs go through NativeManager, and buyItemComplete
 * adds the items when the purchase completes. isActive records whether the popup is open, so
 * switching tabs skips the opening animation; close and hide reset it. Update keeps the four item
 * counts on screen in step with Vars.
 */
using UnityEngine;

/// <summary>
/// panel_Item_Shop.
/// </summary>
public class Panel_Shop_Item : MonoBehaviour {

	public GameObject manager;

	public GameObject panel;
	public GameObject itemPanel;
	public GameObject skullPanel;
	public GameObject witch;

	public GameObject item1;
	public GameObject item2;
	public GameObject item3;
	public GameObject item4;
	
	public UISprite bg_back;
	public UISprite bg;	
	public UISprite bg_bottom;

	public UISprite itemBtn;
	public UISprite skullBtn;
	public UISprite buyBtn;

	public UILabel itemCount_1;
	public UILabel itemCount_2;
	public UILabel itemCount_3;
	public UILabel itemCount_4;
	public UISprite[] itemSelect;
	public UISprite[] skullSelect;

	public UILabel itemTapTxt;
	public UILabel candyTapTxt;

	bool isActive = false;
	/// <summary>
	/// Holds the pack number between buyItem and buyItemComplete, which reads it to decide what to
	/// grant.
	/// </summary>
	int buyItemNum;
	/// <summary>
	/// Set by the last tab opened; onBuyBtn uses it to choose between buyItem and buySkull.
	/// </summary>
	bool isSelectItem;

	GameObject selectObj;

	/// <summary>
	/// Used for the selected tab's text and for the other tab's outline.
	/// </summary>
	Color tapTxtColor = new Color(0.4862745f,0.37254903f,0.3372549f);

	// Use this for initialization
	void Start () {
		Util.resize(witch);
		Util.resize(panel);

		Util.resizeWid(bg_back.gameObject);
		Util.resizeWid(bg.gameObject);
		Util.resizeWid(bg_bottom.gameObject);

		Util.reposition (item1);
		Util.reposition (item2);
		Util.reposition (item3);
		Util.reposition (item4);
	}

	void itemClick(){
		Singleton<AudioManager>.Instance.Play (Vars.sound.getSnd ("snd_btn"), 0.5f);
		initItem ();
	}

	void skullClick(){
		Singleton<AudioManager>.Instance.Play (Vars.sound.getSnd ("snd_btn"), 0.5f);
		initSkull ();
	}
	
	// 아이템 탭 초기화
	void initItem(){
		// Depth 4 draws the selected tab above the other tab at depth 3.
		itemBtn.depth = 4;
		itemBtn.spriteName = "shop_tap_2";
		itemTapTxt.color = tapTxtColor;
		itemTapTxt.effectStyle = UILabel.Effect.None;
		skullBtn.depth = 3;
		skullBtn.spriteName = "shop_tap";
		candyTapTxt.color = new Color(1f, 1f, 1f);
		candyTapTxt.effectStyle = UILabel.Effect.Outline8;
		candyTapTxt.effectDistance = new Vector2 (3f, 3f);

		candyTapTxt.effectColor = tapTxtColor;


		skullPanel.SetActive (false);
		itemPanel.SetActive (false);
		// Both panels are switched off first, so only the chosen one is shown once it opens.
		gameObject.SetActive(false);
		isSelectItem = true;
		buyBtn.spriteName = "btn_gray";
		for(int i=0; i<skullSelect.Length; i++){
			itemSelect[i].spriteName = "shop_itembox_off";
		}
		if (isActive) {
			gameObject.SetActive(true);
			openItem();
		} else {
			gameObject.SetActive(true);
			// On first opening, the panel waits 0.3 seconds for popup_in; when the popup is
			// already open, the panel appears at once.
			Invoke("openItem", 0.3f);
			isActive = true;
			panel.GetComponent<Animation>().Play ("popup_in");
		}
	}

	void openItem(){
		itemPanel.SetActive (true);
		itemPanel.GetComponent<Animation>().Play ("ItemShopAnim");
	}

	void initSkull(){
		itemBtn.depth = 3;
		itemBtn.spriteName = "shop_tap";
		itemTapTxt.color = new Color(1f, 1f, 1f);
		itemTapTxt.effectStyle =  UILabel.Effect.Outline8;
		itemTapTxt.effectDistance = new Vector2 (3f, 3f);

		itemTapTxt.effectColor = tapTxtColor;

		skullBtn.depth = 4;
		skullBtn.spriteName = "shop_tap_2";
		candyTapTxt.color = tapTxtColor;
		candyTapTxt.effectStyle = UILabel.Effect.None;
		
		itemPanel.SetActive (false);
		skullPanel.SetActive (false);
		gameObject.SetActive(false);
		isSelectItem = false;
		buyBtn.spriteName = "btn_gray";
		for(int i=0; i<itemSelect.Length; i++){
			skullSelect[i].spriteName = "shop_itembox_off";
		}
		if (isActive) {
			gameObject.SetActive(true);
			openSkull();
		} else {
			gameObject.SetActive(true);
			Invoke("openSkull", 0.3f);
			isActive = true;
			panel.GetComponent<Animation>().Play ("popup_in");
		}
	}

	void openSkull(){
		skullPanel.SetActive (true);
		skullPanel.GetComponent<Animation>().Play ("ItemShopAnim");
	}

	// 아이템 메뉴 비활성화
	void hide(){
		isActive = false;
	}

	void buySkull(GameObject obj){
		// The pack number is the fourth character of the clicked object's name; a '2' there costs
		// 20 gold for 4 skulls. A name without a digit at that position makes int.Parse throw.
		int index = int.Parse (obj.name.Substring (3, 1));
		int winkCost = 0;

		switch (index) {
		case 1:
			winkCost = 10;
			break;
		case 2:
			winkCost = 20;
			break;
		case 3:
			winkCost = 30;
			break;
		case 4:
			winkCost = 100;
			break;
		}
		
		// 와인크가 비용보다 적을때
		if (Vars.myGold < winkCost) {
			manager.SendMessage ("showNotEnough", "gold",SendMessageOptions.DontRequireReceiver);
			return;
		}
		
		// An index outside 1 to 4 leaves both cost and count at 0, so no totals change but
		// completion is still shown.
		Vars.myGold -= winkCost;
		PlayerPrefs.SetInt ("myGold", Vars.myGold);

		int skullCount = 0;
		switch (index) {
		case 1:
			skullCount = 2;
			break;
		case 2:
			skullCount = 4;
			break;
		case 3:
			skullCount = 8;
			break;
		case 4:
			skullCount = 30;
			break;
		}

		Vars.mySkull += skullCount;
		PlayerPrefs.SetInt ("mySkull", Vars.mySkull);

		buySkullComplete ();
	}

	// 스컬 구매 완료
	void buySkullComplete(){
		manager.SendMessage ("showComplete", 1);
	}

	// 아이템 구매
	void buyItem(GameObject btn){
		buyItemNum = int.Parse (btn.name.Substring (3, 1));
		// The loading indicator stays up until buyItemComplete hides it.
		manager.SendMessage ("showLoading");
		Singleton<NativeManager>.Instance.buyItem (buyItemNum, gameObject); 
	}

	// 아이템 구매 완료
	void buyItemComplete(){
		manager.SendMessage ("hideLoading");
		manager.SendMessage ("showComplete", 1);
		// Pack 1 adds 10 of item 0, pack 2 adds 10 of item 2, pack 3 adds 10 of item 3 plus 5 of
		// item 2, and pack 4 adds 10 of item 1 plus 5 each of items 2 and 3.
		switch (buyItemNum) {
		case 1:
			Vars.myItem_0+=10;
			PlayerPrefs.SetInt ("myItem_0", Vars.myItem_0);
			break;
		case 2:
			Vars.myItem_2+=10;
			PlayerPrefs.SetInt ("myItem_2", Vars.myItem_2);
			break;
		case 3:
			Vars.myItem_3+=10;
			PlayerPrefs.SetInt ("myItem_3", Vars.myItem_3);
			Vars.myItem_2+=5;
			PlayerPrefs.SetInt ("myItem_2", Vars.myItem_2);
			break;
		case 4:
			Vars.myItem_1+=10;
			PlayerPrefs.SetInt ("myItem_1", Vars.myItem_1);
			Vars.myItem_2+=5;
			PlayerPrefs.SetInt ("myItem_2", Vars.myItem_2);
			Vars.myItem_3+=5;
			PlayerPrefs.SetInt ("myItem_3", Vars.myItem_3);
			break;
		}
	}

	void close(){
		Singleton<AudioManager>.Instance.Play (Vars.sound.getSnd ("snd_btn"), 0.5f);
		// Cleared so that the next tab open plays popup_in again.
		isActive = false;
		panel.GetComponent<Animation>().Play ("popup_out");
		Invoke ("closeItem", 0.3f);
	}
	
	void closeItem(){
		manager.SendMessage ("closeItem");
	}

	void Update(){
		// Labels are numbered from 1 while items are numbered from 0, so itemCount_1 shows
		// myItem_0.
		itemCount_1.text = Vars.myItem_0.ToString ();
		itemCount_2.text = Vars.myItem_1.ToString ();
		itemCount_3.text = Vars.myItem_2.ToString ();
		itemCount_4.text = Vars.myItem_3.ToString ();
	}

	void selectItem(GameObject obj){
		selectObj = obj;
		// Choosing a pack buys it at once, with no separate confirm step.
		buyItem (selectObj);
	}

	void selectSkull(GameObject obj){
		selectObj = obj;
		buySkull (selectObj);
	}
	
	void onBuyBtn(){
		// Proceeds only while the buy button shows the btn_blue sprite; both tab setups set it to
		// btn_gray.
		if (buyBtn.spriteName != "btn_blue")
			return;
		
		if (isSelectItem)
			buyItem (selectObj);
		else
			buySkull (selectObj);
	}
}
