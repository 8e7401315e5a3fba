/*
 * Repeats a lightning flash forever. After a random wait the texture appears with tex[0] at scale
 * 0.4 and a random tilt, then grows through 0.6 and 0.9. It steps through tex[1] to tex[4] while
 * scaling up to 1.1, then hides and waits 2 s before init starts the next wait. The change methods
 * form one fixed Invoke chain, so tex must hold at least five textures.
 */
using UnityEngine;
using System.Collections.Generic;//리스트

public class Eff_ThunderBall : MonoBehaviour{
	
	public List<Texture2D> tex;
	private UITexture texture;
	
	private int textureNum = 0;
	public float tm = 0.1f;
	public int ranRo = 35;

	// Use this for initialization
	void Start () {
		texture = GetComponent<UITexture>();
		texture.enabled = false;
		
		init();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	
	void init(){
		// Integer Random.Range excludes 20, so the wait is 0 to 1.9 s in 0.1 s steps.
		Invoke("change000", Random.Range(0, 20)/10f);
	}
	
	void change000(){
		texture.enabled = true;
		
		textureNum = 0;
		texture.mainTexture = tex[textureNum];
		transform.localScale = new Vector3(0.4f, 0.4f, 0);
		// With ranRo 35, the integer range gives a tilt from -35 to 34 degrees.
		transform.localEulerAngles = new Vector3(0,0, (-ranRo + Random.Range(0, (ranRo*2))));
		Invoke("change00", 0.07f);
	}
	
	void change00(){
		transform.localScale = new Vector3(0.6f, 0.6f, 0);
		Invoke("change0", 0.07f);
	}
	
	void change0(){
		transform.localScale = new Vector3(0.9f, 0.9f, 0);
		Invoke("change1", 0.1f);
	}
	
	void change1(){
		textureNum = 1;
		texture.mainTexture = tex[textureNum];
		transform.localScale = new Vector3(1f, 1f, 0);
		Invoke("change2", 0.1f);
	}

	void change2(){
		textureNum = 2;
		texture.mainTexture = tex[textureNum];
		transform.localScale = new Vector3(1f, 1f, 0);
		Invoke("change3", 0.1f);
	}
	
	void change3(){
		textureNum = 3;
		texture.mainTexture = tex[textureNum];
		transform.localScale = new Vector3(1.05f, 1.05f, 0);
		Invoke("change4", 0.1f);
	}
	
	void change4(){
		textureNum = 4;
		texture.mainTexture = tex[textureNum];
		transform.localScale = new Vector3(1.1f, 1.1f, 0);
		Invoke("change5", 0.1f);
	}
	
	void change5(){
		transform.localScale = new Vector3(0, 0, 0);
		texture.enabled = false;
		Invoke("init", 2f);
	}
	
	
	
	void changeTexture(){
		textureNum++;
		
		if(textureNum >= tex.Count){
			texture.enabled = false;
			Invoke("init", 1.5f);
		}else{
			texture.mainTexture = tex[textureNum];
			transform.localScale = new Vector3(0.5f + (textureNum/5f), 1f + (textureNum/10f), 0);
			Invoke("changeTexture", tm);
		}
		
	}
	
	void removeEff(){
		init();
	}
	
}
