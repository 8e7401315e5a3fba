/*
 * Flies a star or key tail from a source object to an end point. setTailEffect tosses it up and
 * sideways with a temporary Rigidbody2D, then onTailTween removes the body and tweens the object
 * to the end point in 0.7 seconds. The object name keytail(Clone) selects key mode throughout, and
 * any other name means a star. OnFinish hands the object back to Panel_Treasure for keys or to
 * GameManager for stars, each found in Start. The object needs a TweenPosition already attached.
 */
using UnityEngine;
using System.Collections;

public class TailEffet : MonoBehaviour
{
	private int rand;
	private Vector3 startPosition;
	private Rigidbody2D rigd;
	private GameObject manager;
	private GameObject objStar;
	private GameObject objEffect;
	
	private TailType tailType;
	public enum TailType{
		STAR = 0, KEY
	}
	
	// Use this for initialization
	void Start ()
	{
		if(gameObject.name.Equals("keytail(Clone)")){
			objStar = transform.FindChild("key").gameObject;
			manager    = FindObjectOfType<Panel_Treasure>().gameObject;
		}else{
			manager    = FindObjectOfType<GameManager>().gameObject;
			objStar = transform.FindChild("star").gameObject;
			objStar.layer = LayerMask.NameToLayer("TopUI");
		
		}
		objEffect = transform.FindChild("PointEffect").gameObject;
	}
		
	
	void onAnim(){
		if(objStar != null){
			objStar.GetComponent<Animator>().enabled = true;
			objEffect.SetActive(true);
		}
	}
	
	public void setTailEffect(GameObject obj,GameObject point){
		// Example: rand 24 is even, so the push is (24, 72) to the right and the fall lasts 24/80
		// = 0.3 seconds before the tween starts.
		int rand = Random.Range(20,30);
		rigd = gameObject.AddComponent<Rigidbody2D>();
		
		if(rand%2 == 0){
			rigd.AddForce((Vector2.right + Vector2.up*3f) * rand);	
		}else{
			rigd.AddForce((Vector2.left + Vector2.up*3f)* rand);
		}
		if(gameObject.name.Equals("keytail(Clone)")){
			gameObject.layer = LayerMask.NameToLayer("Effect");
			tailType = TailType.KEY;
			// The key starts at the source's x plus its first child's x, at the source's own
			// height.
			gameObject.transform.localPosition = new Vector2(obj.transform.localPosition.x+obj.transform.GetChild(0).transform.localPosition.x,obj.transform.localPosition.y);
		}else{
			gameObject.layer = LayerMask.NameToLayer("TopUI");
			tailType = TailType.STAR;
			gameObject.transform.localPosition = obj.transform.localPosition;
		}
		rigd.gravityScale = 0.6f;
		StartCoroutine(onTailTween(rand,point));
	}
	
	IEnumerator onTailTween(float delay,GameObject tailEndPoint){
		yield return new WaitForSeconds(delay/80f);
		Destroy(rigd);
		TweenPosition tp = gameObject.GetComponent<TweenPosition>();
		tp.from = gameObject.transform.localPosition;
		tp.to = gameObject.transform.InverseTransformVector(new Vector3(tailEndPoint.transform.position.x,tailEndPoint.transform.position.y,0f));
		tp.duration = 0.7f;
		tp.eventReceiver = gameObject;
		tp.callWhenFinished = "OnFinish";
		tp.enabled = true;
		tp.ResetToBeginning();
	}
	
	void OnFinish(){
		if(tailType == TailType.STAR)
			manager.GetComponent<GameManager>().endTailEffect(gameObject);
		else//key tail
			manager.GetComponent<Panel_Treasure>().endKeyEffect(gameObject);
	}
			
}
