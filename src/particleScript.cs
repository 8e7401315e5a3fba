/*
 * A particle gets a random scale, lifetime and ceiling speed, then rises faster each frame while
 * it shrinks, and destroys itself when its time runs out.
 */
using UnityEngine;

public class particleScript : MonoBehaviour {

	float speedY=0.0f;
	float maxY=3.0f;
	float addY=0.2f;
	float scale=0.0f;
	float lifeTime=0f;
	UISprite sprite;

	// Use this for initialization
	void Start () {
		sprite = GetComponent<UISprite> ();
		int r = Random.Range (1,101);

		speedY = 0.0f;

		r = Random.Range (1,9);
		// r = 1–8 gives a scale from 0.367 to 0.833.
		scale = 0.3f + r/15f;
		this.transform.localScale = new Vector3(scale,scale,1);
		
		r = Random.Range (1,32);
		// Lifetime is 0.625 to 4.375 s.
		lifeTime = 4.5f - r/8f;
		
		r = Random.Range (1,16);
		maxY = 3.0f + r/8f;
	}
	
	// Update is called once per frame
	void Update () {
		if (lifeTime > 0) {
			lifeTime-=Time.deltaTime;
		} else {
			Destroy(this.gameObject);
			return;
		}

		this.transform.localPosition += new Vector3 (0,speedY,0);

		if(scale>0){
			scale-=0.005f;
			this.transform.localScale = new Vector3(scale,scale,1);
		}

		speedY+=addY;

		// The speed grows by 0.2 per frame and, once it reaches 3, jumps to maxY.
		if (speedY>=3.0f) {
			speedY=maxY;
		}	
	}

	void remove(){
		Destroy(this.gameObject);
	}
}
