/*
 * A bug sprite pops in with a scale tween and, 0.2 s later, starts moving. Update flips it between
 * two frames every 0.1 s, while FixedUpdate steers it through moveTest. moveTest circles it round
 * the local origin and keeps it in a band between G.maxX/2 and G.maxX. The first time its heading enters
 * 350–359 degrees, count becomes 1 and moveBug takes over every step, flying it to targetPosition.
 * When it reaches that height, moveEnd sends "getBug" to GameManager and destroys the bug. init is
 * another route to the same point, using a TweenPosition.
 */
using UnityEngine;

public class ladyBugAni : MonoBehaviour {
	UISprite sprite;
	float frameTimer = 0.1f;
	int imgNum = 3;

	bool isView = false;
	float _shootingAngle = 0.0f;
	Vector3		targetPosition = new Vector3(-336f, 635f, 0.0f);
	bool		first = false;
	float baseSpeed = 0f;

	float mindist;

	Vector3 _velocity = Vector3.zero;
	Vector3 prevPosition = Vector3.zero;
	/// <summary>
	/// Set while the heading is inside the 350–359 window, so one pass through the window counts
	/// only once.
	/// </summary>
	bool bIsRotation = false;
	/// <summary>
	/// 0 while circling, and 1 once moveBug has taken over.
	/// </summary>
	int count = 0;
	float speed = 0.0f;
	
	// Use this for initialization
	void Start () {
		sprite = GetComponent<UISprite> ();
		// The TweenScale gives the pop-in, and initMotion switches it off when motion starts.
		GetComponent<TweenScale>().enabled = true;
		Invoke ("initMotion", 0.2f);
	}
	void initMotion(){
		isView = true;
		GetComponent<TweenScale>().enabled = false;
		// Angular speed in degrees per second; the int overload returns 110 to 149.
		baseSpeed = Random.Range(110,150);
	}
	void init(){
		Vector3 p = new Vector3 (-336f, 635f, 0.0f);

		if (Vars.AppSize < 1f) {
			// x is scaled, so an AppSize of 0.8 gives (-268.8, 635).
			p = new Vector3(p.x * Vars.AppSize, p.y, 0f);
		}

		float rad=Mathf.Atan2(this.transform.localPosition.y - p.y, this.transform.localPosition.x - p.x);
		// The +90 makes the sprite's local up axis point from the bug towards p.
		float angle=Mathf.Rad2Deg * rad;
		
		this.transform.localEulerAngles = new Vector3 (0, 0, angle+90);
		float d=Vector3.Distance(this.transform.localPosition,p);

		TweenPosition tp=this.gameObject.AddComponent<TweenPosition> ();
		tp.from=this.transform.localPosition;
		tp.to=p;
		// The tween runs at 300 units per second, so a point 600 units away takes 2 s.
		tp.duration=d/300f;
		tp.eventReceiver=this.gameObject;
		tp.callWhenFinished="moveEnd";
		tp.enabled=true;
		Singleton<AudioManager>.Instance.Play(Vars.sound.getSnd("snd_bug"));
	}

	void moveEnd(){
		// GameManager may be absent, in which case the bug is only destroyed.
		if (GameObject.Find ("GameManager")) {
			GameObject.Find ("GameManager").SendMessage ("getBug");
		}
		Destroy (this.gameObject);
	}

	void Update () {
		if(!isView)return;
		
		
		// Counts down 0.1 s and then swaps between bug_3 and bug_4.
		if(frameTimer>0){
			frameTimer-=Time.deltaTime;
			if(frameTimer<=0){
				frameTimer=0.1f;
				if(imgNum == 4){
					imgNum = 3;
					sprite.spriteName = "bug_3";
				}else{
					imgNum = 4;
					sprite.spriteName = "bug_4";
				}
			}
		}
	}

	void FixedUpdate(){
		if(!isView)return;
		
		moveTest ();	
	}

	public void moveBug(){ 
		if (!first) {
			first=true;

			if(Vars.AppSize<1f){
				targetPosition = new Vector3(targetPosition.x * Vars.AppSize, targetPosition.y, 0f);
			}
		}

		var rad=Mathf.Atan2 (this.transform.localPosition.y - targetPosition.y, this.transform.localPosition.x - targetPosition.x);
		var angle=Mathf.Rad2Deg * rad;
		
		this.transform.localEulerAngles=new Vector3(0, 0, angle+90);
		
		// The step scales with deltaTime squared; with speed 130 and deltaTime 0.02 the bug
		// moves 0.026 units.
		this.transform.Translate(Vector2.up*speed*0.5f*Time.deltaTime*Time.deltaTime);
		
		// Only y is checked, so the flight ends at the target's height whatever x is.
		if(this.transform.localPosition.y>=targetPosition.y) {

			moveEnd();
		}
	}

	public void moveTest(){
		if (count == 1) {
			moveBug();
			return ;
		}

		var dist = Vector3.Distance (this.transform.localPosition, Vector3.zero);

		// Below the origin the speed rises by 10% of |x|; with baseSpeed 120 and x = -200 this gives
		// 140.
		if (this.transform.localPosition.y < 0) {
			speed = baseSpeed + Mathf.Abs(this.transform.localPosition.x * 0.1f);
		} else {
			speed = baseSpeed;
		}

		this.transform.RotateAround (Vector3.zero, Vector3.forward, speed*Time.deltaTime);

		// Nudges y back inside the ring when the bug is farther than G.maxX and pushes it out when it
		// is within G.maxX/2.
		if (dist >= G.maxX) {
			if(this.transform.localPosition.y<0){
				this.transform.localPosition=new Vector3(this.transform.localPosition.x,this.transform.localPosition.y+5f,0);
			}else{
				this.transform.localPosition=new Vector3(this.transform.localPosition.x,this.transform.localPosition.y-5f,0);
			}
		} else if (dist <= G.maxX/2) {
			if(this.transform.localPosition.y<0){
				this.transform.localPosition=new Vector3(this.transform.localPosition.x+2,this.transform.localPosition.y-3f,0);	
			}else{
				this.transform.localPosition=new Vector3(this.transform.localPosition.x-2,this.transform.localPosition.y+3f,0);
			}
		}

		// Points the bug along its travel since the step that stored prevPosition.
		var rad=Mathf.Atan2 (this.transform.localPosition.y - prevPosition.y, this.transform.localPosition.x - prevPosition.x);
		var angle=Mathf.Rad2Deg * rad;
		this.transform.localEulerAngles=new Vector3(0, 0, angle);
		prevPosition = this.transform.localPosition;

		if (this.transform.localEulerAngles.z <= 359 && this.transform.localEulerAngles.z >= 350) {
			if(!bIsRotation && count == 0){
				this.transform.localScale = new Vector3(1,1);
				count = 1;
				bIsRotation = true;
			}else if(!bIsRotation && count == 1){
				count = 2;
				bIsRotation = true;
			}
		} else {
			bIsRotation = false;
		}

		// While circling below the origin, the scale grows by 0.02 per step on the left half and
		// shrinks back towards 1 on the right.
		if (this.transform.localPosition.y < 0 && count == 0) {
			if(this.transform.localPosition.x < 0){
				this.transform.localScale = new Vector3(this.transform.localScale.x+0.02f,this.transform.localScale.y+0.02f);
			}else if(this.transform.localScale.x > 1){
				this.transform.localScale = new Vector3(this.transform.localScale.x-0.02f,this.transform.localScale.y-0.02f);
			}
		}
	}
}
