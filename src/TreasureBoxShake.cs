/*
 * Runs one treasure box of the treasure panel: showBox starts an idle pulse, shakeBox jitters the
 * box for two seconds before onOpenBox opens it, and closeBox resets it. Opening draws a 40
 * percent chance of an empty box; otherwise a random item is added to the stored item counts, and
 * either way one key is spent. The reveal tweens the glow and item in and spawns a bomb effect,
 * and its finish calls onFinish, which shows the gift popup or the empty sprite. treasurPanel
 * comes from the object passed to shakeBox and must be set before the box opens.
 */
using UnityEngine;

public class TreasureBoxShake : MonoBehaviour
{
	public Transform boxTransform;
	public float shakeAmount = 1f;
	public float decreaseFactor = 1f;
	
	private TweenScale ts;
	private Vector3 originalPos;
	private Vector3 coverOpenPos;
	private float delayTime = -1f;
	private int tmp = 10;
	private bool isBlank;
	private int itemNO;
	
	public float shake;

	public UISprite blankSprite;
	
	private GameObject openEffect;
	public GameObject bombEffect;
	private UISprite item;
	
	private Panel_Treasure				treasurPanel;
	private bool						isOpenBox=false;
	
	void Start ()
	{
		if (boxTransform == null)	{
			boxTransform = GetComponent(typeof(Transform)) as Transform;
		}
	
		// The component starts disabled, so Update runs only after it is enabled; closeBox
		// disables it again.
		enabled = false;
		originalPos = boxTransform.localPosition;

		// The box sits 25 units lower while open.
		coverOpenPos = new Vector3(originalPos.x,originalPos.y-25,originalPos.z);
		delayTime = -1f;
	}

	void Update ()
	{
		// A delayTime below zero means idle; while it stays positive the box jitters around
		// originalPos within shakeAmount, and the last offset remains until onOpenBox moves the
		// box.
		if(delayTime < 0f) return;
		
		delayTime -= Time.deltaTime;
		
		if(delayTime > 0f){
			boxTransform.localPosition = originalPos + Random.insideUnitSphere * shakeAmount;
		}
	}
	
	public void showBox(){
		isBlank = false;
		blankSprite.gameObject.SetActive(false);
		
		ts = gameObject.AddComponent<TweenScale>();
		ts.delay = Random.Range(0f,0.5f);
		ts.from = new Vector2(transform.localScale.x,transform.localScale.y);
		ts.to = new Vector2(1.03f,1.03f);
		ts.duration = 0.5f;
		ts.style = UITweener.Style.PingPong;
		ts.enabled = true;
		ts.ResetToBeginning();
	}
	
	public void closeBox(){
		if(openEffect != null){
			Destroy(openEffect.GetComponent<Tween360Rotation>());
			Destroy(openEffect.GetComponent<TweenScale>());
			openEffect.SetActive(false);
			item.gameObject.SetActive(false);
		}
		
		Destroy(gameObject.GetComponent<TweenScale>());
		transform.localScale = new Vector3(1f,1f,1f);
		isOpenBox=false;
		enabled = false;
	}

	private void shakeBox(GameObject obj){
		delayTime = 2f;//보물상자 흔들리는 시간
		Invoke("onOpenBox",2f);
		treasurPanel=obj.GetComponent<Panel_Treasure>();
	}
	
	private void onOpenBox(){

		// The clip name uses the object's name from its fourth character on, so a box named box1
		// plays openBox1.
		GetComponent<Animation>().Play("openBox"+name.Substring(3));
		Destroy(ts);
		boxTransform.localPosition = coverOpenPos;
		boxTransform.localScale = new Vector3(1f,1f,1f);
		Destroy(gameObject.GetComponent<TweenScale>());
		transform.localScale = new Vector3(1f,1f,1f);
		isOpenBox=true;
		openEffect = transform.GetChild(0).gameObject;
		item = transform.GetChild(1).GetComponent<UISprite>();

		// Random.Range(1, 11) yields 1 to 10, and 7 to 10 make the box empty: 4 chances in 10.
		if(Random.Range(1,11) > 6){//40%
			isBlank = true;
		}else{
			isBlank = false;
			SetSprite();
		}
		
		openEffect.SetActive(true);
		onOpenEffect2();
		treasurPanel.setClickState(false);
	}
	
	private void onOpenEffect(){
		
		TweenScale ts = openEffect.AddComponent<TweenScale>();
		ts.from = new Vector3(0.1f,0.1f,0.1f);
		ts.to = new Vector3(5,5,5);
		ts.animationCurve = AnimationCurve.EaseInOut(0,0,1,1);
		ts.duration = .5f;
		ts.eventReceiver = gameObject;
		ts.callWhenFinished = "onOpenEffect2";
		ts.enabled = true;
	}
	
	private void onOpenEffect2(){
		if(!isBlank){
			item.gameObject.SetActive(true);
		}
		TweenScale ts = openEffect.AddComponent<TweenScale>();
		ts.from = new Vector3(0.1f,0.1f,0.1f);
		ts.to = new Vector3(1,1,1);
		ts.animationCurve = AnimationCurve.EaseInOut(0,0,1,1);
		ts.duration = .5f;
		ts.eventReceiver = gameObject;
		ts.callWhenFinished = "onFinish";
		ts.enabled = true;
		
		// The item must already carry a TweenScale.
		TweenScale ts2 = item.gameObject.GetComponent<TweenScale>();
		ts2.from = new Vector3(0.1f,0.1f,0.1f);
		ts2.to = new Vector3(1,1,1);
		ts2.duration = .5f;
		ts2.enabled = true;
		ts2.ResetToBeginning();
		
		TweenAlpha tw = item.gameObject.AddComponent<TweenAlpha>();
		tw.from = 0;
		tw.to = 1;
		tw.duration = 0.2f;
		//bomb
		GameObject bomb = NGUITools.AddChild(gameObject,bombEffect);
		bomb.GetComponent<CatBombReadyEffect>().delay = 0.4f;
		bomb.transform.localScale = new Vector2(2f,2f);
	}
	
	private void onFinish(){
		Destroy(openEffect.GetComponent<TweenScale>());
		
		if(!isBlank){
			//아이템획득
			treasurPanel.onGiftPopup(itemNO);
		}else{
			SetBlank();
		}
	}
	
	//보물상자가 오픈한 후 true
	public bool getOpenBox(){
		// True from onOpenBox until closeBox.
		return isOpenBox;		
	}
	
	private void SetSprite(){
		// itemNO is 1 to 4; 3, 4 and 1 map to myItem_0, myItem_1 and myItem_2, and 2 maps to
		// myItem_3.
		itemNO = Random.Range(1,5);
		item.spriteName = "ingame_note_item_"+itemNO;
		if(itemNO == 3){  //빙결
			Vars.myItem_0++;
			PlayerPrefs.SetInt("myItem_0",Vars.myItem_0);
		}else if(itemNO == 4){ //shield
			Vars.myItem_1++;
			PlayerPrefs.SetInt("myItem_1",Vars.myItem_1);
		}else if(itemNO == 1){ //collect
			Vars.myItem_2++;
			PlayerPrefs.SetInt("myItem_2",Vars.myItem_2);
		}else{ //bomb
			Vars.myItem_3++;
			PlayerPrefs.SetInt("myItem_3",Vars.myItem_3);
		}
		Vars.myKey--;
		PlayerPrefs.SetInt("myKey", Vars.myKey); 
	}
	
	private void SetBlank(){
		blankSprite.gameObject.SetActive(true);
		if(!Vars.language.Equals("Korean")){
			blankSprite.spriteName = "gift_fail_e";
		}else{
			blankSprite.spriteName = "gift_fail";
		}
		Vars.myKey--;
		PlayerPrefs.SetInt("myKey", Vars.myKey);
	}
	
}
