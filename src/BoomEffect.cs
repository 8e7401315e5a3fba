/*
 * Plays a short explosion flipbook. The texture stays hidden for 0.2 s, then shows img[1] to
 * img[4] for 0.12 s each, and the object is destroyed 0.1 s later. img[0] is never shown.
 */
using UnityEngine;

public class BoomEffect : MonoBehaviour {
	public Texture[] img;
	public UITexture boomImg;

	private int imgNum = 0;
	// Use this for initialization
	void Start () {
		boomImg.enabled = false;
		Invoke("changeImg", 0.2f);
	}
	
	void changeImg(){
		imgNum++;
		
		if(imgNum==5){
			Invoke("remove", 0.1f);
		}else{
			boomImg.enabled = true;
			boomImg.mainTexture = img[imgNum];
			Invoke("changeImg", 0.12f);
		}
	}
	
	void remove(){
		Destroy(this.gameObject);
	}
}
