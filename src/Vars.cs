/*
 * Global static game state that every script reads and writes directly; it is never instantiated.
 * Fields hold start-up defaults. Util writes the heart values to PlayerPrefs.
 */
using UnityEngine;
using System.Collections;

class Vars {
    /// <summary>
    /// Starts at 0 and must be set before Util's scaling helpers run.
    /// </summary>
    public static float AppSize = 0;

	//사운드
	public static int snd = 1;
	public static int bgm = 1;
	/// <summary>
	/// Set by soundSource.Awake.
	/// </summary>
	public static soundSource sound = null;

	//스테이지
	public static int totalStage = 270;
	public static int clearStage = 0;
	/// <summary>
	/// Sized totalStage+1 so index totalStage is valid. Sizing happens once at type load, so
	/// changing totalStage later does not resize these arrays.
	/// </summary>
	public static int[] star = new int[totalStage+1];
	public static int totalStar = 0;
	public static int[] score = new int[totalStage+1];

	//날짜
	public static string date = string.Empty;

	//일일이벤트
	public static int dailyEvent = 0;

	//하트
	public static int myHeart = 5;
	public static int maxHeart= 5;
	/// <summary>
	/// Zero means no countdown is running; otherwise it holds the moment the current heart began
	/// charging.
	/// </summary>
	public static int lastHeartChargeTime = 0;
	/// <summary>
	/// Seconds per heart in curTimeToInt units: 300 is five minutes.
	/// </summary>
	public static int chargeTime = 300;

	//재화
	public static int myRuby = 0;
	public static int myGold = 0;
	public static int mySkull = 0;
	public static int myKey = 0;
	public static int myItem_0 = 0;
	public static int myItem_1 = 0;
	public static int myItem_2 = 0;
	public static int myItem_3 = 0;

	//해골
	public static int bombLevel = 0;
	//스킬쉐어
	public static int shareItemNum = 1;
	public static int shareItem_time = 0;
	//이어하기
	public static int repayStage = 0;
	//오늘의미션
	public static int stage = 0;

	public static bool continueGame = false;

	public static string userId;

	//다국어 시스템
	public static Hashtable languageData = new Hashtable();
	/// <summary>
	/// Holds the name of the SystemLanguage enum value, read once at type load.
	/// </summary>
	public static string language = Application.systemLanguage.ToString();

	//CrossPromotion
	public static int playCount = 0;
	public static int cloudEvent = 0;

	public static bool stageClear = false;

	public static bool isADInit = false;
}
