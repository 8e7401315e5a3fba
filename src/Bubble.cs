/*
 * Represents one bubble on the puzzle board. setImg turns a numeric code into the bubble's type,
 * ice or bomb state, score, sprite and size. The other methods run timed effects through Invoke
 * chains and NGUI tween callbacks: a bomb countdown, a slime fill, a flicker of random colours
 * that ends on a set code, short nudges, removal animations and thorns sliding off. When a bomb
 * runs out, a slime fill completes or an item bubble lands, the bubble calls the object named
 * "GameManager".
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Bubble : MonoBehaviour
{
	public enum Type
	{
		None = 0,
		Color1 = 1,
		Color2 = 2,
		Color3 = 3,
		Color4 = 4,
		Color5 = 5,
		Color6 = 6,
		Color7 = 7,
		Color8 = 8,
		Skull = 9,
		Null = 10,
		BUBBLE_THUNDER = 11,
		BUBBLE_RANDOM = 12,
		TARGET = 15,
		Rock = 16,
		SLIME = 18,
		SLIME_SUB = 19,
		LONG = 20,
		RAIN = 21,
		FIRE = 22,
		THUNDER = 23,
		THORN_L = 31,
		THORN_ML = 32,
		THORN_R = 33,
		THORN_MR = 34,
		THORN_COLL = 35,
		BOMB_1 = 41,
		BOMB_2 = 42,
		BOMB_3 = 43,
		BOMB_4 = 44,
		BOMB_5 = 45,
	}

	public GameObject iceEffect;
	public GameObject iceBreak;
	public GameObject thunderEff;
	public GameObject slimeAni;
	public GameObject creeper;

	public UISprite img;
	public UISprite fill;
	public bool isSlime;
	float fillTimeFull = 10.0f;
	float fillTime = 0.0f;

	public bool isCatBoom;
	public int score = 100;

	public int CatBoomCout = 0;
	public bool isBomb;
	public int bombCount = 0;
	public UILabel bombTxt;
	public bool isThorn;
	public bool isIce;
	int imgNum;
	bool isRed;
	int randomCount = 8;

	public UISprite slimeMotionImg;

	int randomColor;
	private static int maxNormalColorType = 8;

	Vector3 itemPos;



	/// <summary>
	/// setImg overwrites score for TARGET, Skull and Rock, so for those types this must run after
	/// it.
	/// </summary>
	public void setScore(int num){

		score = num;
	}


	public void setImg (int num)
	{

		// Codes above 1000 are bombs read by digit: 1153 gives a countdown of 15 from "15" and
		// Color3 from the last digit. Codes 101 to 1000 are ice over the code minus 100, so 103 is
		// an iced Color3.
		if (num > 1000) {
			isBomb = true;
			bombCount = int.Parse (num.ToString ().Substring (1, 2));
			bombTxt.enabled = true;
			bombTxt.text = bombCount.ToString ();

			type = CharToType(int.Parse (num.ToString ().Substring (3, 1)));
		} else if (num > 100) {
			isIce = true;
			setIce ();

			type = CharToType(num - 100);
		} else {

			type = CharToType (num);
		}



		// On a stage already cleared, a skull becomes Null; num changes too, so the checks below
		// see the Null code.
		if (type == Type.Skull && Vars.clearStage >= Vars.stage) {
		
		
			type = Type.Null;

			num = (int)Type.Null;
		}


		if (type == Type.TARGET) {
			score = 3000;
		}

		if (type == Type.Skull) {
			score = 2000;
		}

		if (type == Type.Rock) {
			score = 300;
		}




		if (type == Type.BUBBLE_THUNDER) {
			
			setThunder ();
			
		}


		// This uses the raw code, so only 41 to 45 set CatBoomCout, to 1 to 5; an iced 141
		// doesn't.
		if (num >= 41 && num <= 45) {
		
			isCatBoom = true;
			CatBoomCout = num - 40;
		
		} else {
			isCatBoom = false;
		}




		img.spriteName = "bubble_" + (int)type;

		if (isBomb == true) {
			img.spriteName = "boom_bubble_" + (int)type;
		}

		// All four thorn parts hide their sprite. Only the two ends get a creeper, and THORN_L's
		// is mirrored by a negative x scale and placed on the other side.
		if (type == Type.THORN_L
			|| type == Type.THORN_R
			|| type == Type.THORN_ML
			|| type == Type.THORN_MR) {
			img.spriteName = "bubble_31";
			img.enabled = false;
			isThorn = true;
			
			if(type == Type.THORN_R)
			{
				GameObject crp = NGUITools.AddChild(this.gameObject,this.creeper);				
				crp.transform.localScale = new Vector3(1f * Vars.AppSize,1f,1f);
				crp.transform.localPosition = new Vector3(-45f,0f,0f);
				crp.name = "creeper";
			}

			if(type == Type.THORN_L)
			{
				GameObject crp = NGUITools.AddChild(this.gameObject,this.creeper);				
				crp.transform.localScale = new Vector3(-1f * Vars.AppSize,1f,1f);
				crp.transform.localPosition = new Vector3(45f,0f,0f);
				crp.name = "creeper";
			}
		
			
			
		}

		// The fill starts at fillTime / 10, which is 0 for a new slime; setFillTime advances it.
		if (type == Type.SLIME || type == Type.SLIME_SUB) {
			img.depth = 2;
			fill.enabled = true;
			fill.fillAmount = fillTime / fillTimeFull;
			isSlime = true;
			img.color = Color.white;
			Invoke("slimeEffect",0.1f);
		}

		img.MakePixelPerfect ();
		img.transform.localScale = new Vector3 (1, 1, 1);

		//image scale
		if (type == Type.FIRE || type == Type.RAIN || type == Type.THUNDER || type == Type.BUBBLE_THUNDER) {
			img.width = 85;
			img.height = 82;
		} else if (type == Type.Skull) {
			img.width = 70;
			img.height = 70;
		} else if (type == Type.Null) {
			img.width = 70;
			img.height = 75;
		} else {
			img.width = 75;
			img.height = 75;
		}
	}



	void slimeEffect(){
		this.GetComponent<Animation>().Play ("slime");

	}


	/// <summary>
	/// removeIce finds this effect by the name "iceEffect", so it needs setIce to have run first.
	/// </summary>
	public void setIce ()
	{
		GameObject fx = NGUITools.AddChild(this.gameObject,this.iceEffect);
		fx.transform.localPosition = new Vector3(-10f,0f,0f);
		fx.name = "iceEffect";
	}

	public void removeIce ()
	{
		
		isIce = false;
	
		Destroy (transform.FindChild("iceEffect").gameObject);

		GameObject fx = NGUITools.AddChild(this.gameObject,this.iceBreak);
		fx.name = "iceBreak";
	}

	public void setThunder ()
	{

		GameObject fx = NGUITools.AddChild(this.gameObject,this.thunderEff);
		fx.name = "thunderEffect";
	}

	/// <summary>
	/// Each call counts one turn down, and the warning animation plays at 5. At 0, isBomb is
	/// cleared before setImg so the plain "bubble_" sprite is used, and the size is forced to 82 by
	/// 82. GameManager then gets "bombEnable" with this position, with no error if nothing handles
	/// it.
	/// </summary>
	public void setBombCount ()
	{
		bombCount -= 1;
		bombTxt.text = bombCount.ToString ();

		if (bombCount == 5) {
			this.gameObject.GetComponent<Animation> ().Play ("BombTimeAnim");
			img.depth = 3;
		}



		if (bombCount == 0) {
			isBomb = false;


			bombTxt.text = string.Empty;
			//init img
			setImg ((int)type);
			this.gameObject.GetComponent<Animation> ().Stop ();
			this.gameObject.transform.localScale = new Vector3 (1, 1, 1);

			img.width = 82;
			img.height = 82;

			//게임매니저에게 본인의 위치를 넘기고
			//터지게 만든다.
		GameObject.Find ("GameManager").SendMessage ("bombEnable", this.gameObject.transform.localPosition, SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// Each call fills one tenth, and the warning plays at 9. At 10 the bubble stops being a slime
	/// and GameManager.makeSlime receives it. Counting in whole numbers keeps the float comparisons
	/// exact.
	/// </summary>
	public void setFillTime ()
	{
		fillTime++;
		fill.fillAmount = fillTime / fillTimeFull;

		if (fillTime == fillTimeFull - 1f) {
			this.GetComponent<Animation> ().Play ("BombTimeAnim");
		}

		if (fillTime == fillTimeFull) {
			slimeEffect ();
			fill.enabled = false;
			isSlime = false;
			img.color = Color.white;
			GameObject.Find ("GameManager").GetComponent<GameManager> ().makeSlime (this.GetComponent<Bubble> ());
		}
	}

	//게임 종료시 배치되는 랜덤 색


	public void setRandom (int num)
	{
		// setRandom uses the current randomCount, 8 at first, while setGameEndRandom sets it to
		// 100.
		randomColor = num;
		Invoke ("randomImg", 0.07f);
		
	}

	public void setGameEndRandom (int num)
	{
		randomColor = num;
		randomCount = 100;
		Invoke ("randomImg", 0.07f);
		
	}

	/// <summary>
	/// Runs every 0.07 s. With randomCount 8 it shows seven random colours, then the final code on
	/// the eighth call, about 0.56 s in. Final codes 20 to 23 become item bubbles sent toward fixed
	/// slots.
	/// </summary>
	void randomImg ()
	{
		randomCount--;

		if (randomCount == 0) {
			setImg (randomColor);

			if (randomColor == 21 || randomColor == 20 || randomColor == 22 || randomColor == 23)
			{
				if (randomColor == 20)
					setItemPos (new Vector3 (-129f, -600f));
				else if (randomColor == 21)
					setItemPos (new Vector3 (-78f, -534f));
				else if (randomColor == 22)
					setItemPos (new Vector3 (78f, -534f));
				else
					setItemPos (new Vector3 (129f, -600f));
				
				setItemBubble ();
			}
			this.gameObject.GetComponent<Animation> ().Play ("blingAnim");
		} else {
			// Random.Range with ints excludes 9, so the flicker uses codes 1 to 8.
			setImg (Random.Range (1, 9));
			Invoke ("randomImg", 0.07f);
		}
	}
	
	public void setItemPos(Vector3 target)
	{
		if (Vars.AppSize < 1f) {
			itemPos = new Vector3 (target.x * Vars.AppSize, target.y);		
		} else {
			itemPos = target;
		}
	}

	public Type type {
		get; set;
	} //None

	/// <summary>
	/// Codes from 1000 up and from 0 to 199 are cast to Type as they are, named or not; all other
	/// codes give None.
	/// </summary>
	public static Type CharToType (int code)
	{
		
		if (code >= 1000)
			return (Type)code;
		
			
		if(code >= 0 && code <= 199)
			return (Type)code;
		
		if (code > 100 && code < 109) {
			
			return (Type)(code - 100);
		}

		return Type.None;
	}


	public void GetRandomColor ()
	{
		// The upper bound is exclusive, so this picks Color1 through Color8.
		int randomNum = Random.Range (1, maxNormalColorType + 1);
		setImg (randomNum);
	}

	public void GetRandomColorFromList (List<Type> all)
	{
		// An empty list falls back to code 1.
		if (all.Count > 0) {
			int randomIdx = Random.Range (0, all.Count);
			setImg ((int)all [randomIdx]);
		} else {
			setImg (1);
		}
	}

	public enum RemoveType
	{
		Linked,
		Unlinked,
	}

	public RemoveType removeType {
		get; set;
	}

	public void setRemoveType (RemoveType type)
	{
		removeType = type;
	}

	Vector3 pos_ori;

	/// <summary>
	/// Thorns never nudge. Directions 1 to 6 move the bubble 20 units up-left, up-right, right,
	/// down-right, down-left or left while it stretches to 1.45 in height; any other number only
	/// stretches it. bling2 reverses both back to pos_ori, then blingEnd removes the tweens.
	/// </summary>
	public void bling (int num)
	{


		if (type == Type.THORN_L
			|| type == Type.THORN_ML)
			return;

		if (type == Type.THORN_R
			|| type == Type.THORN_MR)
			return;

		pos_ori = this.gameObject.transform.localPosition;
		int offset = 20;

		Vector3 posTo = pos_ori;

		//6방위
		if (num == 1)
			posTo += new Vector3 (-offset, +offset, 0f);
		if (num == 2)
			posTo += new Vector3 (+offset, +offset, 0f);
		if (num == 3)
			posTo += new Vector3 (+offset, 0f, 0f);
		if (num == 4)
			posTo += new Vector3 (+offset, -offset, 0f);
		if (num == 5)
			posTo += new Vector3 (-offset, -offset, 0f);
		if (num == 6)
			posTo += new Vector3 (-offset, 0f, 0f);

		TweenScale tscale = this.gameObject.AddComponent<TweenScale> ();
		tscale.from = new Vector3 (1, 1, 1);
		tscale.to = new Vector3 (1, 1.45f, 1);
		tscale.duration = 0.06f;
		tscale.enabled = true;

		TweenPosition tpos = this.gameObject.AddComponent<TweenPosition> ();
		tpos.from = pos_ori;
		tpos.to = posTo;
		tpos.duration = 0.07f;
		tpos.method = UITweener.Method.Linear;
		tpos.enabled = true;
		tpos.eventReceiver = this.gameObject;
		tpos.callWhenFinished = "bling2";
	}

	public void bling2 ()
	{
		Destroy (this.gameObject.GetComponent<TweenPosition> ());
		Destroy (this.gameObject.GetComponent<TweenScale> ());

		TweenScale tscale = this.gameObject.AddComponent<TweenScale> ();
		tscale.from = new Vector3 (1, 1.45f, 1);
		tscale.to = new Vector3 (1, 1, 1);
		tscale.duration = 0.06f;
		tscale.enabled = true;

		TweenPosition tpos = this.gameObject.AddComponent<TweenPosition> ();
		tpos.from = this.gameObject.transform.localPosition;
		tpos.to = pos_ori;
		tpos.duration = 0.07f;
		tpos.method = UITweener.Method.Linear;
		tpos.enabled = true;
		tpos.eventReceiver = this.gameObject;
		tpos.callWhenFinished = "blingEnd";
	}

	void blingEnd ()
	{
		Destroy (this.gameObject.GetComponent<TweenPosition> ());
		Destroy (this.gameObject.GetComponent<TweenScale> ());
	}

	public void removeDelay ()
	{
		this.gameObject.GetComponent<Animation>().Play("RemoveBubbleAnim");

		Invoke ("removeBubble",0.5f);
	}

	void removeBubble ()
	{
		Destroy (this.gameObject);
	}

	/// <summary>
	/// Moves the bubble to the TopUI layer and launches it with a force of (±1, 3) times a random
	/// 20 to 29 under 0.6 gravity: even values go right and odd values go left.
	/// </summary>
	void setItemBubble ()
	{
		this.gameObject.layer = LayerMask.NameToLayer("TopUI");
		img.enabled = false;
		img.enabled = true;
		
		
		int velocity = Random.Range (20, 30);
		
		if (velocity % 2 == 0) {
		
			this.gameObject.AddComponent<Rigidbody2D>().AddForce ((Vector2.right + Vector2.up * 3) * velocity);
		} else {
			this.gameObject.AddComponent<Rigidbody2D>().AddForce ((Vector2.left + Vector2.up * 3) * velocity);
		}
		
		this.gameObject.GetComponent<Rigidbody2D>().gravityScale = 0.6f;
		StartCoroutine (moveItemBubble (velocity));
	}

	IEnumerator moveItemBubble (float delay)
	{
		
		// The flight lasts velocity / 80 s, from 0.25 to about 0.36 s. Destroy takes effect at the
		// end of the frame, so the next line still finds the body.
		yield return new WaitForSeconds(delay/80f);
		
		Destroy (this.gameObject.GetComponent<Rigidbody2D>());
		this.gameObject.GetComponent<Rigidbody2D>().gravityScale = 0.0f;
		
		TweenPosition tp = this.gameObject.AddComponent<TweenPosition> ();
		tp.from = this.gameObject.transform.localPosition;
		tp.to = itemPos;
		tp.duration = 0.7f;
		tp.enabled = true;
		tp.eventReceiver = this.gameObject;
		tp.callWhenFinished = "moveItem";
	}

	/// <summary>
	/// Codes 20, 21 and 22 add to items 0, 1 and 2, and any other code adds to item 3. The count is
	/// saved to PlayerPrefs before gameUI.buyItemCancel runs and the bubble is destroyed.
	/// </summary>
	void moveItem ()
	{
		
		if (randomColor == 20) {
			Vars.myItem_0++;
			PlayerPrefs.SetInt ("myItem_0", Vars.myItem_0);
		} else if (randomColor == 21)
		{
			Vars.myItem_1++;
			PlayerPrefs.SetInt ("myItem_1", Vars.myItem_1);
		}
		else if (randomColor == 22)
		{
			Vars.myItem_2++;
			PlayerPrefs.SetInt ("myItem_2", Vars.myItem_2);
		} 
		else {
			Vars.myItem_3++;
			PlayerPrefs.SetInt ("myItem_3", Vars.myItem_3);
		}
		
		GameObject.Find ("GameManager").GetComponent<GameManager> ().gameUI.buyItemCancel ();


		Destroy (this.gameObject);
	}

	void OnFinish ()
	{
		Destroy (this.gameObject.GetComponent<TweenPosition> ());
	}

	public void makeSlime ()
	{
		GameObject ani = NGUITools.AddChild(this.gameObject,this.slimeAni);
		ani.name = "slimeAni";
	}

	/// <summary>
	/// Shows frames "bubble_19_1" to "bubble_19_4" 0.15 s apart. On the fifth call it resets
	/// imgNum, hides the motion sprite and redraws the bubble as SLIME.
	/// </summary>
	public void setSlime ()
	{
		imgNum++;

		if (imgNum == 5) {
			imgNum = 0;
			slimeMotionImg.enabled = false;
			setImg ((int)Type.SLIME);
		} else {
			slimeMotionImg.enabled = true;
			slimeMotionImg.spriteName = "bubble_19_" + imgNum;
			Invoke ("setSlime", 0.15f);
		}
		
	}

	/// <summary>
	/// Left-side thorn parts slide 700 units left and right-side parts 700 units right over 2 s,
	/// then remove destroys the bubble.
	/// </summary>
	public void removeThorn ()
	{
		
		TweenPosition tpos = this.gameObject.AddComponent<TweenPosition> ();
		tpos.from = this.gameObject.transform.localPosition;
		
		if (type == Type.THORN_L || type == Type.THORN_ML)
			tpos.to = this.gameObject.transform.localPosition - new Vector3 (700f, 0f, 0f);
		
		if (type == Type.THORN_R || type == Type.THORN_MR)
			tpos.to = this.gameObject.transform.localPosition + new Vector3 (700f, 0f, 0f);
		
		tpos.eventReceiver = this.gameObject;
		tpos.callWhenFinished = "remove";
		tpos.duration = 2f;
		tpos.enabled = true;
		
	}



	void remove ()
	{
		Destroy (this.gameObject);
	}


}
