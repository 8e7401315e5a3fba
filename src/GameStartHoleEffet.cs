/*
 * Plays the opening animation of five holes: half a second after enabling, each child hole shows a
 * random effect and then rises from below the screen, overshoots its target and settles. Children
 * start in a center-out cascade 0.15 seconds apart: child 2 first, then 1 and 3, then 0 and 4.
 * Each child's name must parse as its index into holeTrans, which SetHoleTrans must fill before
 * the first rise starts. Each rise is two chained tweens: the first stage's finish calls back the
 * setTweenPosition overload that takes the UITweener, and the second stage calls OnFinish, which
 * removes both tweens and lets the hole set its own scale.
 */
using UnityEngine;
using System.Collections;

public class GameStartHoleEffet : MonoBehaviour {
	
	private Vector3[] holeTrans;
	
	void OnEnable(){
		StartCoroutine(setHoleEffect());
	}
	
	IEnumerator setHoleEffect(){
		
		yield return new WaitForSeconds(0.5f);
		// Random.Range with int bounds excludes the upper one, so each hole gets an effect index
		// from 0 to 4.
		int rand = Random.Range(0,5);
		transform.GetChild(2).GetComponent<EffectHole>().ShowEffect(rand);
		setTweenPosition(transform.GetChild(2).gameObject);
		yield return new WaitForSeconds(0.15f);
		rand = Random.Range(0,5);
		transform.GetChild(1).GetComponent<EffectHole>().ShowEffect(rand);
		setTweenPosition(transform.GetChild(1).gameObject);
		rand = Random.Range(0,5);
		transform.GetChild(3).GetComponent<EffectHole>().ShowEffect(rand);
		setTweenPosition(transform.GetChild(3).gameObject);
		
		yield return new WaitForSeconds(0.15f);
		rand = Random.Range(0,5);
		transform.GetChild(0).GetComponent<EffectHole>().ShowEffect(rand);		
		setTweenPosition(transform.GetChild(0).gameObject);
		rand = Random.Range(0,5);
		transform.GetChild(4).GetComponent<EffectHole>().ShowEffect(rand);
		setTweenPosition(transform.GetChild(4).gameObject);
	}
	
	//hole 위치
	void setTweenPosition(GameObject obj){
		TweenPosition tp = obj.AddComponent<TweenPosition>();
		TweenScale ts = obj.AddComponent<TweenScale>();
		int num = int.Parse(obj.name);
		ts.from = new Vector2(1f,1f);
		ts.to = new Vector2(1f,1.3f);
		ts.duration = .3f;
		ts.enabled = true;
		ts.ResetToBeginning();
		
		// Example with holeTrans[num] at (100, 50): the hole travels from (100, -600) to (100, 70)
		// while stretching vertically to 1.3, then the second stage drops it to (100, 40) and
		// shrinks it back to 1.
		tp.from = new Vector2(holeTrans[num].x,-600f);
		tp.to = new Vector2(holeTrans[num].x,holeTrans[num].y+20f);
		tp.duration = .3f;
		tp.eventReceiver = gameObject;
		tp.animationCurve = AnimationCurve.EaseInOut(0,0,1,1);
		tp.callWhenFinished = "setTweenPosition";
		tp.enabled = true;
		tp.ResetToBeginning();
	}
	
	void setTweenPosition(UITweener obj){
		int num = int.Parse(obj.name);
		TweenPosition tp = obj.GetComponent<TweenPosition>();
		TweenScale ts = obj.GetComponent<TweenScale>();
		ts.from = new Vector2(1f,1.3f);
		ts.to = new Vector2(1f,1f);
		ts.duration = .3f;
		ts.enabled = true;
		ts.ResetToBeginning();
		
		tp.from = obj.transform.localPosition;
		tp.to = new Vector2(holeTrans[num].x,holeTrans[num].y - 10f);
		tp.duration = .3f;
		tp.eventReceiver = gameObject;
		tp.animationCurve = AnimationCurve.EaseInOut(0,0,1,1);
		tp.callWhenFinished = "OnFinish";
		tp.enabled = true;
		tp.ResetToBeginning();	
	}
	
	public void SetHoleTrans(Vector3[] trans){
		holeTrans = trans;
	}
	
	public void OnFinish(UITweener obj){
		
		int num = int.Parse(obj.name);
		Destroy(obj.GetComponent<TweenPosition>());
		Destroy(obj.GetComponent<TweenScale>());
		transform.GetChild(num).GetComponent<EffectHole>().setHoleScale();
	}
}
