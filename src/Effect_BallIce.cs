/*
 * Loops an ice glint. After a first random wait of 0 to 17.9 s it shows each texture in tex for
 * 0.1 s, hides, and waits again before replaying.
 */
using UnityEngine;
using System.Collections.Generic;

public class Effect_BallIce : MonoBehaviour {
	
	public List<Texture2D> tex;
	private UITexture texture;
	
	private int textureNum;

	// Use this for initialization
	void Start () {
		texture = GetComponent<UITexture>();
		texture.enabled = false;
		
		Invoke("init", Random.Range(0, 180)/10f);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	
	void init(){
		texture.enabled = true;
		textureNum = 0;
		texture.mainTexture = tex[textureNum];
		Invoke("changeTexture", 0.1f);
	}
	
	void changeTexture(){
		textureNum++;
		
		if(textureNum >= tex.Count){
			texture.enabled = false;
			// The next wait is 8 to 15.9 s; for example, Range returning 35 gives 11.5 s.
			Invoke("init", 8 + Random.Range(0, 80)/10f);
		}else{
			texture.mainTexture = tex[textureNum];
			Invoke("changeTexture", 0.1f);
		}
		
	}
	void removeEff(){
		init();
	}
	
}
