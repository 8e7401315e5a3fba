/*
 * Moves an object along endless random curved paths. Update slerps it around a center shifted by y
 * from fromPos to toPos over five seconds, and once it is within 10 units of toPos it picks a new
 * target and curvature. top and bottom bound the vertical range 100 units inside the G.height
 * extent, and G.minX and G.maxX bound the horizontal one. OnMove is a separate TweenPosition
 * wander that restarts itself after each leg.
 */
using UnityEngine;
using System.Collections;

public class MoveVideoBtn : MonoBehaviour
{
	TweenPosition tp;
	Transform trans;
	float top;
	float bottom;
	
	Vector3 fromPos;
	Vector3 toPos;
	float timer;
	
	float y;
	
	void Start(){
		tp = gameObject.GetComponent<TweenPosition>();
		trans = gameObject.transform;
		
		// Example: with G.height 1280 and G.radius 40, top is 500 and bottom is -580.
		top = G.height/2f - G.radius - 100f;
		bottom = -(G.height/2f) - G.radius + 100f;
		
		fromPos = trans.localPosition;
		toPos = new Vector3(Random.Range(-250f,250f),Random.Range(-250f,250f),0f);
		
		y=Random.Range(-1f,1f);
	}
	
	IEnumerator OnMove(float delay){
		if(gameObject.activeSelf == false) yield return null;
		
		int signX = 1;
		int signY = 1;
		
		// Random.Range(1, 3) returns 1 or 2, so this is a fair coin flip for the sign.
		int coin = Random.Range(1,3);
		if(coin%2==0) signX *= -1;
		
		coin = Random.Range(1,3);
		if(coin%2==0) signY *= -1;
		
		float randX = Random.Range(-150f,250f) * signX;
		float randY = Random.Range(-150f,250f) * signY;
		
		// An offset that would leave the bounds from the current position is reversed, not
		// clamped.
		if(G.maxX <trans.localPosition.x+randX || G.minX >trans.localPosition.x+randX){
			randX *= -1f;
		}
		if(top <trans.localPosition.y+randY || bottom >trans.localPosition.y+randY){
			randY *= -1f;
		}
		tp.from = trans.localPosition;
		tp.to = new Vector3(trans.localPosition.x+randX,trans.localPosition.y+randY);
		tp.duration = delay+2f;
		tp.enabled = true;
		tp.ResetToBeginning();
		
		yield return new WaitForSeconds(delay+2f);
		StartCoroutine(OnMove(Random.Range(.5f,3f)));
	}
	
	void Update(){
		
		if(Vector3.Distance(trans.localPosition,toPos) <= 10f){
			int signX = 1;
			int signY = 1;
			
			int coin = Random.Range(1,3);
			y = Random.Range(0.1f,0.7f);
			if(coin%2==0) {
				signX *= -1;
				y *= -1f;
			}
			
			coin = Random.Range(1,3);
			if(coin%2==0) signY *= -1;
			
			float randX = Random.Range(50f,250f) * signX;
			float randY = Random.Range(50f,250f) * signY;
			
			if(G.maxX <trans.localPosition.x+randX || G.minX >trans.localPosition.x+randX){
				randX *= -1f;
			}
			if(top <trans.localPosition.y+randY || bottom >trans.localPosition.y+randY){
				randY *= -1f;
			}
			fromPos = trans.localPosition;
			toPos = new Vector3(randX,randY,0f);
			timer = 0;
		}
		// Vector3.Slerp clamps its fraction at 1, so after five seconds the object rests on toPos
		// until the distance check replaces it.
		Vector3 center = (fromPos + toPos) * 0.5F;
	    // The center of the arc
	    center -= new Vector3(0,y,0);
	    // Interpolate over the arc relative to center
	    Vector3 riseRelCenter = fromPos - center;
	    Vector3 setRelCenter = toPos - center;
	    // The fraction of the animation that has happened so far is
	    // equal to the elapsed time divided by the desired time for
	    // the total animation.
	    // Define the path
	    trans.localPosition = Vector3.Slerp( riseRelCenter, setRelCenter, timer/5.0F);
	    // Increase the t interpolater
	    timer += Time.deltaTime;
	    // Add the center back in
	    trans.localPosition += center;
	}
}
