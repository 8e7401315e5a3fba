/*
 * Plays sprites Effect_Ice_1 to Effect_Ice_5 at 0.1 s per frame, then destroys the object.
 */
using UnityEngine;

public class Effect_Ice : MonoBehaviour {
	
	private UISprite sprite;
	
	private int textureNum = 1;

	// Use this for initialization
	void Start () {
		sprite = GetComponent<UISprite>();
		sprite.spriteName = "Effect_Ice_1";
		
		init();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	
	void init(){
		textureNum = 1;
		
		Invoke("changeTexture", 0.1f);
	}
	
	void changeTexture(){
		textureNum++;
		
		// textureNum reaches 6 after the fifth frame, so the object lasts about 0.5 s.
		if(textureNum >= 6){
			removeEff();
		}else{
			sprite.spriteName = "Effect_Ice_"+textureNum;
			Invoke("changeTexture", 0.1f);
		}
		
	}
	void removeEff(){
		Destroy(this.gameObject);
	}
	
}
