/*
 * Plays a five-frame flipbook after delay seconds. Because imgNum starts at -1, img[0] to img[4]
 * each show for 0.12 s, and the object is destroyed 0.1 s later.
 */
using UnityEngine;

public class CatBombReadyEffect : MonoBehaviour {
	public Texture[] img;
	public UITexture boomImg;
	public float delay;

	private int imgNum = -1;
	// Use this for initialization
	void Start () {
		boomImg.enabled = false;
		Invoke("changeImg", delay);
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
