/*
 * Plays a clear effect made of an optional UITexture flipbook and a score label. Start begins the
 * flipbook and picks the label's tint from the clone name, using white for unknown names.
 * setScoreTxt starts a chain of label tweens, each calling the next by name: a 0.7 second hold at
 * scale 1.2, then a 0.4 second hold, then labelScale2 tints the label, grows it to 1.7 and fades
 * it out. The last tween's finish destroys the object about 1.5 seconds after setScoreTxt is
 * called.
 */
using UnityEngine;
using System.Collections.Generic;

public class clearEffect : MonoBehaviour
{
	public List<Texture2D> tex;
	
	private UITexture texture;
	
	private int textureNum;
	public UILabel txt;
	private Color textColor;
	
	// Use this for initialization
	void Start ()
	{
		//effect 1
		if(GetComponent<UITexture>()){
			texture = GetComponent<UITexture>();
			Invoke("changeTexture", .15f);
		}
		
		if(gameObject.name=="moon(Clone)"){
			textColor = new Color32(255,224,176,140);
		}else if(gameObject.name=="cloud(Clone)"){
			textColor = new Color32(189,255,189,140);
		}else if(gameObject.name=="sun(Clone)"){
			textColor = new Color32(255,186,186,140);
		}else if(gameObject.name=="light(Clone)"){
			textColor = new Color32(255,180,255,140);
		}else if(gameObject.name=="water(Clone)"){
			textColor = new Color32(186,249,255,140);
		}else if(gameObject.name=="snow(Clone)"){
			textColor = new Color32(255,180,255,140);
		}else if(gameObject.name=="tornado(Clone)"){
			textColor = new Color32(255,255,186,140);
		}else if(gameObject.name=="wind(Clone)"){
			textColor = new Color32(176,176,255,140);
		}else{
			textColor = Color.white;
		}
		
	}
	
	void changeTexture(){	//effect 1
		// textureNum starts at 0 and is raised before use, so the flipbook shows tex[1] onward and
		// disables the texture after the last entry.
		textureNum++;
		if(textureNum >= tex.Count){
			texture.enabled = false;
		}else{
			texture.mainTexture = tex[textureNum];
			Invoke("changeTexture",0.15f);
		}
	}
	
	void setScoreTxt(int num){
		txt.text = ""+num;
		if(num == 0)
			txt.text = "";
		TweenScale ts = txt.gameObject.AddComponent<TweenScale>();
		// The from and to scales are equal, so this tween only waits 0.7 seconds before calling
		// labelScale.
		ts.from = new Vector3(1.2f,1.2f);	
		ts.to = new Vector3(1.2f,1.2f);	
		ts.duration = .7f;
		ts.style = UITweener.Style.Once;
		ts.enabled = true;
		ts.eventReceiver = gameObject;
		ts.callWhenFinished = "labelScale";
	}
	
	void removeEff(){
		Destroy(gameObject);
	}
	
	void labelScale(){
		
		Destroy(GetComponent<TweenScale>());
		TweenScale ts = txt.gameObject.AddComponent<TweenScale>();
		ts.from = new Vector3(1.2f,1.2f);	
		ts.to = new Vector3(1.2f,1.2f);	
		ts.duration = .4f;
		ts.style = UITweener.Style.Once;
		ts.enabled = true;
		ts.eventReceiver = gameObject;
		ts.callWhenFinished = "labelScale2";
		ts.ResetToBeginning();
		
	}
	
	void labelScale2(){
		
		Destroy(GetComponent<TweenScale>());
		txt.color = textColor;
		TweenScale ts = txt.gameObject.AddComponent<TweenScale>();
		ts.from = new Vector3(1.2f,1.2f);	
		ts.to = new Vector3(1.7f,1.7f);	
		ts.duration = .4f;
		ts.style = UITweener.Style.Once;
		ts.enabled = true;
		ts.ResetToBeginning();
		ts.eventReceiver = gameObject;
		ts.callWhenFinished = "removeEff";
		
		TweenAlpha tw = txt.gameObject.AddComponent<TweenAlpha>();
		// The fade starts 0.3 seconds in and lasts 0.1, so it finishes as the scale tween reaches
		// 1.7.
		tw.delay = 0.3f;
		tw.from = 1;
		tw.to = 0;
		tw.animationCurve = AnimationCurve.EaseInOut(0,0,1,1);
		tw.duration = .1f;
		tw.enabled = true;
		tw.ResetToBeginning();
	}
}
