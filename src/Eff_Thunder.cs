/*
 * Cycles the sprite through eff_bubble_item_1 to 4 every 0.1 s and destroys the object on the
 * tenth change, about a second after Start.
 */
using UnityEngine;

public class Eff_Thunder : MonoBehaviour {

	private UISprite sprite;
	private int imgNum = 1;
	private int changeCount = 0;

	// Use this for initialization
	void Start () {
		sprite = GetComponent<UISprite>();
		sprite.spriteName = "eff_bubble_item_"+imgNum;
		Invoke("changeImg", 0.1f);
	}
	
	
	void changeImg(){
		imgNum++;
		changeCount++;
		
		if(changeCount==10){
			Destroy(this.gameObject);
		}else{
		
			// Wraps 5 back to 1, so the frames run 1,2,3,4,1,2,3,4,1,2.
			if(imgNum == 5) imgNum = 1;
			sprite.spriteName = "eff_bubble_item_"+imgNum;
			Invoke("changeImg", 0.1f);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
