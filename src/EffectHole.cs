/*
 * Drives a hole's reaction to a ball. ShowEffect spawns a hit-effect prefab as a child, plays a
 * hole sound chosen by object name and shows the Effect child for a second. setHoleScale runs a
 * two-step bounce through chained TweenScale callbacks, and onFinish resets it; count, yPosition
 * and restPosition carry the bounce state between those calls. EndAnmi deactivates the object and
 * destroys it unless its name marks it as a pop hit.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EffectHole : MonoBehaviour {

    private GameObject effect;
    public GameObject[] holeEffect;
	private GameObject spawnedEffect;
	private Vector3 restPosition;
	private static Dictionary<string, int> qa;

	float yScale = 1.2f;
	float yPosition = 15;
	float duration = 0.5f;
	private int count = 0;
	
	private string objName;
	
	// Use this for initialization
	void Start () {
		objName = gameObject.name;
	}

    public void ShowEffect(int type = 0)
    {
    	// Spawned effects stay children until removed, so the child count caps how many overlap:
    	// spawning stops above 6 children and the sound stops above 5.
    	if(gameObject.transform.GetChildCount() <= 6){
    	
			///// SOUND
			if(gameObject.transform.GetChildCount() <= 5){
				playSound ();
			}
				///// SOUND
				
				effect = gameObject.transform.FindChild("Effect").gameObject;
				spawnedEffect = NGUITools.AddChild(gameObject, holeEffect[type]);
				spawnedEffect.transform.localScale = new Vector3(0.5f, 0.5f, 0.5F);
				
				// The object name selects the placement. "0" and "4" tilt 16 degrees and shift
				// left, "2" shifts right without a tilt, and any other name tilts -16 degrees and
				// shifts right.
				if(objName.Equals("0") || objName.Equals("4")){
					spawnedEffect.transform.localEulerAngles = new Vector3(0,0,16);
					spawnedEffect.transform.localPosition = new Vector3(-5,0, -10);
				}else if(objName.Equals("2")){
					spawnedEffect.transform.localPosition = new Vector3(5f,0, -10);
				}else{
					spawnedEffect.transform.localEulerAngles = new Vector3(0,0,-16);
					spawnedEffect.transform.localPosition = new Vector3(5f,0, -10);
				}
				
				spawnedEffect.layer = LayerMask.NameToLayer("Shooter");
				
				effect.SetActive(true);
				// Each call starts its own one-second timer, so an earlier timer can hide the
				// Effect child shown by a later call.
				StartCoroutine(Delay());
		}

    }

    private IEnumerator Delay()
    {
        yield return new WaitForSeconds(1f);
        effect.SetActive(false);
    }
	
	//-------------------------------------------
	/// <summary>
    /// 終了アニメーション後にオブジェクトを削除
    /// </summary>
	public void EndAnmi()
    {
		this.gameObject.SetActive(false);
		// Objects with these two names are only deactivated and stay in the scene.
		if(this.gameObject.name.Equals("pop hit")||this.gameObject.name.Equals("pop hit particle")){
			
		}else{
			Destroy(this.gameObject);
		}
    }
	
	/// <summary>
	/// Two-step bounce. The first call rises 15 over 0.2 s and chains itself. The second returns to
	/// the saved position over 0.5 s, then onFinish clears the tweens and readies the next bounce.
	/// </summary>
	public void setHoleScale(){
		if(count == 0){
			// Only a bounce's first call stores the rest position, so its second call returns to it.
			restPosition = this.transform.localPosition;
		}
		
		Destroy(this.gameObject.GetComponent<TweenScale>());
		Destroy(this.gameObject.GetComponent<TweenPosition>());
		
		TweenScale ts = this.gameObject.AddComponent<TweenScale>();
		TweenPosition tp = this.gameObject.AddComponent<TweenPosition>();
		
		if(count%2==1){ /////Y - UP
			ts.from = new Vector2(1, yScale);
			ts.to = new Vector2(1, 1);
			tp.from = this.transform.localPosition;
			tp.to = restPosition;
			tp.duration = duration;
			ts.duration = duration;
		}else{
			ts.from = new Vector2(1, 1);
			ts.to = new Vector2(1, yScale);
			tp.from = restPosition;
			// On the first call yPosition is 15, so the rise ends 15 units above the current
			// position. The later decrements to 10 and 5 are undone by onFinish.
			tp.to = new Vector2(this.transform.localPosition.x, this.transform.localPosition.y + yPosition);
			tp.duration = 0.2f;
			ts.duration = 0.2f;
		}

		tp.animationCurve = AnimationCurve.EaseInOut(0f,0f,1f,1f);	
		ts.animationCurve = AnimationCurve.EaseInOut(0f,0f,1f,1f);
		
        // When the tween ends it calls the method named in callWhenFinished on this object, which
        // is how the two steps chain.
        ts.eventReceiver = this.gameObject;
		
		if(count < 1){
			ts.callWhenFinished = "setHoleScale";
		}else{
			ts.callWhenFinished = "onFinish";
		}
		
		count ++;
		yPosition -= 5;
		
	}
	
	void onFinish(){
		count = 0;
		yPosition = 15;
		Destroy(this.gameObject.GetComponent<TweenScale>());
		Destroy(this.gameObject.GetComponent<TweenPosition>());
	}
	
	void playSound(){
		// Name "2" and any name not listed here play no sound.
		switch(objName){
			case "0": Singleton<AudioManager>.Instance.Play(Vars.sound.getSnd("snd_hole1"), 0.5f);
				break;
			case "1": Singleton<AudioManager>.Instance.Play(Vars.sound.getSnd("snd_hole2"), 0.5f);
				break;
			case "3": Singleton<AudioManager>.Instance.Play(Vars.sound.getSnd("snd_hole3"), 0.5f);
				break;
			case "4": Singleton<AudioManager>.Instance.Play(Vars.sound.getSnd("snd_hole4"), 0.5f);
				break;
		}
	}
}
