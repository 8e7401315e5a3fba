/*
 * Fills Vars from the screen and from PlayerPrefs. Called on every Title and Main load (and on a
 * GamePlay load when it comes first): a key that was never saved keeps the Vars value. getScore and
 * getStar are comma lists with a trailing comma, one entry per stage with index 0 unused. On a new
 * day the daily roulette is free again: date and dailyEvent are saved then.
 */
using UnityEngine;
using System;

public class LoadVars : Singleton<LoadVars> {

	public void Init () {
		// Visible width in design units (NGUI keeps the 1280 height) over the 768 design width.
		Vars.AppSize = Mathf.Min(1f, (float)Screen.width * 1280f / Screen.height / 768f);

		Vars.snd = PlayerPrefs.GetInt("snd", Vars.snd);
		Vars.bgm = PlayerPrefs.GetInt("bgm", Vars.bgm);

		Vars.clearStage = PlayerPrefs.GetInt("clearStage", Vars.clearStage);
		loadList("getScore", Vars.score);
		loadList("getStar", Vars.star);

		Vars.totalStar = 0;
		for(int i = 1; i < Vars.star.Length; i++) {
			Vars.totalStar += Vars.star[i];
		}

		Vars.myHeart = PlayerPrefs.GetInt("myHeart", Vars.myHeart);
		Vars.maxHeart = PlayerPrefs.GetInt("maxHeart", Vars.maxHeart);
		Vars.lastHeartChargeTime = PlayerPrefs.GetInt("lastHeartChargeTime", Vars.lastHeartChargeTime);

		Vars.myGold = PlayerPrefs.GetInt("myGold", Vars.myGold);
		Vars.mySkull = PlayerPrefs.GetInt("mySkull", Vars.mySkull);
		Vars.myKey = PlayerPrefs.GetInt("myKey", Vars.myKey);
		Vars.myItem_0 = PlayerPrefs.GetInt("myItem_0", Vars.myItem_0);
		Vars.myItem_1 = PlayerPrefs.GetInt("myItem_1", Vars.myItem_1);
		Vars.myItem_2 = PlayerPrefs.GetInt("myItem_2", Vars.myItem_2);
		Vars.myItem_3 = PlayerPrefs.GetInt("myItem_3", Vars.myItem_3);

		Vars.bombLevel = PlayerPrefs.GetInt("bombLevel", Vars.bombLevel);
		Vars.playCount = PlayerPrefs.GetInt("playCount", Vars.playCount);
		Vars.cloudEvent = PlayerPrefs.GetInt("cloudEvent", Vars.cloudEvent);

		// dailyEvent holds the day's roulette prize (0 = not spun yet); a new day clears it.
		Vars.date = DateTime.Now.ToString("yyyyMMdd");
		if(PlayerPrefs.GetString("date", string.Empty) != Vars.date) {
			Vars.dailyEvent = 0;
			PlayerPrefs.SetInt("dailyEvent", Vars.dailyEvent);
			PlayerPrefs.SetString("date", Vars.date);
		}
		else {
			Vars.dailyEvent = PlayerPrefs.GetInt("dailyEvent", Vars.dailyEvent);
		}
	}

	void loadList (string key, int[] list) {
		string[] values = PlayerPrefs.GetString(key, string.Empty).Split(',');
		for(int i = 0; i < values.Length && i < list.Length; i++) {
			int num;
			if(int.TryParse(values[i], out num)) {
				list[i] = num;
			}
		}
	}
}
