/*
 * Grants one random item as a video reward and shows its sprite; closing sends closeVideoReaward
 * to manager.
 */
using UnityEngine;

/// <summary>
/// Panel_Reward.
/// </summary>
public class Panel_Reward : MonoBehaviour {

	public MenuManager manager;

	public UISprite spr;

	// 닫기
	void close(){
		Singleton<AudioManager>.Instance.Play (Vars.sound.getSnd ("snd_btn"), 0.5f);
		Invoke ("closeItem", 0.3f);
	}
	
	void closeItem(){
		manager.SendMessage ("closeVideoReaward");
	}

	public void SetSprite()
	{
		// The int overload excludes 6, so ran is 2 to 5 and ran-2 picks item 0 to 3; ran 5 falls
		// to the else and adds to item 3.
		int ran = Random.Range(2,6);
		spr.spriteName = "roullette_item_"+ran;
		if (ran-2 == 0){
			Vars.myItem_0++;
			PlayerPrefs.SetInt ("myItem_0", Vars.myItem_0);
		}
		else if (ran-2 == 1){
			Vars.myItem_1++;
			PlayerPrefs.SetInt ("myItem_1", Vars.myItem_1);
		}
		else if (ran-2 == 2){
			Vars.myItem_2++;
			PlayerPrefs.SetInt ("myItem_2", Vars.myItem_2);
		}
		else{
			Vars.myItem_3++;
			PlayerPrefs.SetInt ("myItem_3", Vars.myItem_3);
		}
	}
}
