/*
 * Confirms or cancels quitting, each after a 0.3 s delay so the button sound can play, and
 * flickers lightObj at random intervals.
 */
using UnityEngine;

public class Panel_exit : MonoBehaviour 
{
	public UISprite bg;
	public UISprite frame;
	public GameObject manager;

	public GameObject lightObj;
	private float time;
	private bool isTime;
	private float delayTime = 1.0f;

	void Start()
	{	
		Util.resizeWid (bg.gameObject );
		Util.resizeWid (frame.gameObject );
		time = Random.Range (1.0f, 2.0f);
	}

	void exitOk()
	{
		Singleton<AudioManager>.Instance.Play(Vars.sound.getSnd("snd_btn"), 0.5f);
		Invoke ("quit", 0.3f);
	}

	void quit()
	{
		Application.Quit();	
	}

	void exitCancel()
	{
		Singleton<AudioManager>.Instance.Play(Vars.sound.getSnd("snd_btn"), 0.5f);
		Invoke ("cancel", 0.3f);
	}

	void cancel()
	{
		manager.SendMessage("exitCancel");
	}

	void Update()
	{
		if(time < 0){
			lightObj.SetActive(false);
			delayTime = Random.Range (0.1f, 0.5f);
			time = 10.0f;
		}

		if(delayTime < 0){
			lightObj.SetActive(true);
			time = Random.Range(0.1f, 1.0f);
			delayTime = 10.0f;
		}

		// 10.0f parks a counter so only one runs down at a time. When time falls below 0 the light
		// goes off, delayTime gets 0.1–0.5 s and time parks. When delayTime falls below 0 the
		// light returns for 0.1–1.0 s.
		if(time != 10.0f){
			time -= Time.deltaTime;
		}else if(delayTime != 10.0f){
			delayTime -= Time.deltaTime;
		}
	}
}
