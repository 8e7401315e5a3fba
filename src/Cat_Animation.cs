/*
 * Drives the cat character's animator, running a self-repeating blink timer through named Invoke
 * calls and setting win, lose and idle states plus a random ball sound.
 */
using System;
using UnityEngine;

public class Cat_Animation : MonoBehaviour {
	public Animator ani;
	void openEye(){
		// Random.Range with ints excludes the maximum, so the next blink comes after 5 to 9 whole
		// seconds.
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
	void drowBubble(){
		ani.Play(Animator.StringToHash("drow"));
	}
	void drowEnd(){
		ani.SetBool("come",false);
	}
	void win(){
		ani.SetBool("win",true);
	}
	void lose(){
		CancelInvoke ();
		ani.SetBool("lose",true);
	}
	void idle(){
		ani.SetBool("lose",false);
		ani.SetBool("idle2",false);
	}
	void idle2(){
		ani.SetBool("idle2",true);
		ani.Play(Animator.StringToHash("petty_idle2"));
	}
	void idle2Sound(){
		// Yields 1, 2 or 3, which picks one of three numbered sound names.
		int ran = UnityEngine.Random.Range (1, 4);
		Singleton<AudioManager>.Instance.Play(Vars.sound.getSnd("snd_char_pettyball"+ran));
	}
}
