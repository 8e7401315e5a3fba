/*
 * Waits 1.5 s, tells GameManager that the bomb animation has ended, and destroys itself.
 */
using UnityEngine;

public class timeBombEffect : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Invoke ("remove", 1.5f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void remove(){
		GameObject.Find ("GameManager").SendMessage("gameEnd_boomMotionEnd");
		Destroy (this.gameObject);
	}
}
