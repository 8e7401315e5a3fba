/*
 * Shows four help pages with prev and next buttons. page runs from 1 to 4, and pages[page-1] is
 * the only page left active. next and prev stop at the ends and switch the opposite button's
 * sprite to on. checkPage sets the off sprite at either end and refreshes the "/4" label.
 */
using UnityEngine;

public class Panel_help : MonoBehaviour 
{
	public GameObject manager;
	public GameObject panel;
	public GameObject bg;
	public UILabel pageTxt;
	public GameObject prevBtn;
	public GameObject nextBtn;
	public GameObject[] pages;

	private int page = 1;

	void Start()
	{	
		Util.resizeWid (bg);
		prevBtn.GetComponent<UISprite>().spriteName = "help_next_off_btn";
		pageTxt.text = page + "/4";
		checkPage();
	}

	void init()
	{
		panel.GetComponent<Animation>().Play("popup_in");
	}

	void next()
	{
		if(page == 4){
			return;
		}
		Singleton<AudioManager>.Instance.Play(Vars.sound.getSnd("snd_btn"), 0.5f);
		page ++;
		pageTxt.text = page + "/4";
		prevBtn.GetComponent<UISprite>().spriteName = "help_next_on_btn";
		checkPage();
	}

	void prev()
	{
		if(page == 1){
			return;
		}
		Singleton<AudioManager>.Instance.Play(Vars.sound.getSnd("snd_btn"), 0.5f);
		page --;
		nextBtn.GetComponent<UISprite>().spriteName = "help_next_on_btn";
		checkPage();
	}

	void checkPage()
	{
		if(page == 4){
			nextBtn.GetComponent<UISprite>().spriteName = "help_next_off_btn";
		}
		if(page == 1){
			prevBtn.GetComponent<UISprite>().spriteName = "help_next_off_btn";
		}

		pageTxt.text = page + "/4";
		// Every page is hidden first so that only the current one stays active; pages needs at
		// least four entries for indices 0–3.
		for (int i = 0; i < pages.Length; i++) {
			pages[i].SetActive(false);
		}
		if(page == 1){
			pages[0].SetActive(true);
		}
		if(page == 2){
			pages[1].SetActive(true);
		}
		if(page == 3){
			pages[2].SetActive(true);
		}
		if(page == 4){
			pages[3].SetActive(true);
		}
	}

	void close()
	{
		Singleton<AudioManager>.Instance.Play(Vars.sound.getSnd("snd_btn"), 0.5f);
		panel.GetComponent<Animation>().Play("popup_out");
		// The popup_out animation gets 0.3 s before manager receives closeHelp.
		Invoke ("closeHelp", 0.3f);
	}

	void closeHelp()
	{
		manager.SendMessage("closeHelp");
	}
}
