/*
 * Plays a one-shot slime splash on a UISprite. It shows frames slime_2 to slime_6 every 0.15
 * seconds, shrinking the scale by 0.1 from 1.7 each time, then tells the parent Bubble to show its
 * slime image and destroys itself.
 */
using UnityEngine;

public class SlimeAni : MonoBehaviour
{
	private UISprite sprite;
	private int textureNum = 1;
	public Bubble parent;
	
	// Use this for initialization
	void Start ()
	{
		sprite = GetComponent<UISprite>();
		sprite.spriteName = "slime_1";
		transform.localScale = new Vector3(1.7f,1.7f,1f);
		init();
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	void init(){
		textureNum = 1;
		Invoke("changeTexture", .1f);
	}
	
	void changeTexture(){
		textureNum++;
		if(textureNum >= 7){
			removeEff();
		}else{
			transform.localScale -= new Vector3(0.1f,0.1f,0f);
			sprite.spriteName = "slime_"+ textureNum;
			Invoke("changeTexture",0.15f);
		}
	}
	
	void removeEff(){
		parent.setImg((int)Bubble.Type.SLIME);
		Destroy(gameObject);
	}
}
