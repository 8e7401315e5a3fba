/*
 * Drives the main character's animator through bool and integer parameters, runs the same
 * Invoke-based blink timer as the cat, and plays randomised character sounds; most state methods
 * clear competing flags such as see and fullgauge before setting their own.
 */
using System;
using UnityEngine;

public class char_Animation : MonoBehaviour {
	public Animator ani;
	void openEye(){
		this.Invoke ("closeEye",UnityEngine.Random.Range (5,10));
	}
	
	void openEyeMore(){
		this.Invoke ("closeEyeMore",0.2f);      
	}

	void closeEye(){
		int ran = UnityEngine.Random.Range (0, 2);
		if (ran == 1) {
			this.Invoke ("openEyeMore", 0.2f);
		} else {
			this.Invoke ("openEye", 0.2f);      
		}
	}
	void closeEyeMore(){
		this.Invoke ("openEye",0.2f);      
	}

	void lose(){
		// CancelInvoke with no argument stops every pending Invoke on this component, including
		// the blink chain, until openEye is called again.
		CancelInvoke ();
		ani.SetBool("lose",true);
	}
	void idle(){
		ani.SetBool("see",false);
		ani.SetBool("lose",false);
	}
	/// <summary>
	/// Last fail type passed to pop after remapping; starts at 0.
	/// </summary>
	int failType;
	void pop(int type){
		ani.SetBool("see",false);
		if (type != 10) {
			// A repeated 4 is turned into 5, so consecutive pop(4) calls send 4, 5, 4, 5 to pops;
			// type 10 leaves pops untouched.
			if(type == 4){
				if( type == failType){
					type = 5;
				}
				failType = type;
			}
			ani.SetInteger("pops",type);
		}
		// Type 100 also jumps straight to char_pop1 after storing pops=100.
		if (type == 100) {
			ani.Play (Animator.StringToHash ("char_pop1"));      
		}
	}
	public void popEnd(){
		ani.SetBool("pop",false);
	}

	void win(){
		ani.SetBool("fullgauge",false);
		ani.SetBool("see",false);
		ani.SetBool("win",true);
	}
	void idle2(int type = 1){
		var ran = UnityEngine.Random.Range (0, 2);
		ani.SetBool("fullgauge",false);
		if(type == 1){
			// A random variant is only chosen when neither idle flag is already set, so a running
			// variant is not replaced.
			if(ani.GetBool("idle02") || ani.GetBool("idle03")){
			}else{
				if(ran == 1){
					ani.SetBool("idle02",true);
					ani.Play(Animator.StringToHash("idle02"));
				}else{
					ani.SetBool("idle03",true);
					ani.Play(Animator.StringToHash("idle03"));
				}
			}
		}else{
			ani.SetBool("idle02",false);
			ani.SetBool("idle03",false);
			ani.Play(Animator.StringToHash("idle"));
		}
	}
	void endIdle2(){
		ani.SetBool("idle02",false);
	}
	void seeTheBubble(){
		ani.SetBool("item",false);
		ani.SetInteger("pops",0);
		ani.SetBool("see",true);
		ani.SetBool("fullgauge",false);
	}
	void item(){
		ani.SetBool("item",true);
		ani.SetBool("fullgauge",false);
		ani.Play(Animator.StringToHash("itemafter"));

	}
	void fullGauge(){
		ani.SetBool("fullgauge",true);
		ani.Play(Animator.StringToHash("fullgauge"));
	}
	void idle2Sound(){
		int ran = UnityEngine.Random.Range (1, 4);
		Singleton<AudioManager>.Instance.Play(Vars.sound.getSnd("snd_char_dance"+ran));
	}
	void fullGaugeSound(){
		Singleton<AudioManager>.Instance.Play(Vars.sound.getSnd("snd_char_happy"));
	}
	void hellowSound(){
		// Range(0,4) gives 0 to 3, so the greeting plays on one call in four.
		var ran = UnityEngine.Random.Range (0, 4);
		if(ran == 2){
			Singleton<AudioManager>.Instance.Play(Vars.sound.getSnd("snd_char_hellow"));
		}

	}
	void thumbSound(){
		Singleton<AudioManager>.Instance.Play(Vars.sound.getSnd("snd_char_thumb"));
	}
	void failballSound(){
		Singleton<AudioManager>.Instance.Play(Vars.sound.getSnd("snd_char_failball"));
	}
}
