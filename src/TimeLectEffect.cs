/*
 * Shows a seconds-left sprite named after the given number, plays its animation and destroys
 * itself after 1.8 seconds.
 */
using UnityEngine;

public class TimeLectEffect : MonoBehaviour 
{
	
	void Start () {
		
	}
	
	void Update () {
		
	}
	
	//destroy
	public void init(int num){
		gameObject.GetComponent<UISprite>().spriteName = num+"s";
		gameObject.GetComponent<Animation>().Play("TIME_LEFT_ANIM");
		Invoke("remove",1.8f);
	}
	
	void remove(){
		Destroy(gameObject);
	}
}
