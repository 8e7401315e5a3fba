/*
 * Holds the static helpers that sit on the shared state in Vars. It scales objects by Vars.AppSize
 * and maps bomb levels to blast range and skull cost. It hit-tests a touch point against the fixed
 * stage-button centres. The rest runs the life recharge clock. Use and add change Vars.myHeart and
 * start or clear the clock, and the time text settles any finished charge periods through
 * getChargeHeartCount. Heart count and clock start are written to PlayerPrefs on every change.
 */
using UnityEngine;
using System;


public class Util : MonoBehaviour {

	/// <summary>
	/// Parallel to btnPosY: index i holds the centre of the button that getBtnName reports as
	/// "stageBtn_" + (i+1).
	/// </summary>
	public static int[] btnPosX={43,161,264,138,-68,-175,-105,
		47,163,308,277,220,246,-32,-165,-277,-129,
		38,159,195,227,113,-48,-228,-235,-160,
		43,-82,-238,-295,-241,-152,-18,61,157,282,296,178,
		47,-91,-135,-35,-126,-256,-171,
		25,146,293,109,-26,-306,-133,
		7,184,4,-88,-184,
		-89,16,148,251,169,
		61,54,170,241,66,-65,-205,-281,-122,
		9,81,153,19,
		-102,-38,-28,
		104,55,-68,-175,-70,
		17,137,148,
		52,178,286,156,64,
		-78,
		-10,
		-28,-137,-241,-152,
		-148,-230,-91,
		102,150,269,
		304,277,293,
		233,156,13,
		-205,
		-154,
		-329,
		-165,-32,138,
		22,-101,
		-258,-178,
		39,75,192,
		253,
		314,
		218,255,142,
		-153,
		-298,
		-243,-160,-63,
		23,130,312,
		333,269,54,
		-107,-205,-292,
		-172,74,124,
		310,166,17,
		-184,
		-329,
		-154,13,192,
		43,-128,-93,
		64,294,181,
		230,-107,
		-246,
		-315,
		-165,-232,-15,
		75,182,269,
		182,-40,
		-186,
		-298,
		-240,-101,-7,
		93,165,304,
		281,121,-16,
		-138,
		-246,
		-295,-54,84,
		192,321,337,
		203,66,-79,
		-210,-41,104,242,269,
		47,-181,
		-201,
		-32,95,-102,
		-281,
		-57,139,284,
		163,-7,-152,
		-268,-195,-44,75,166,
		280,
		168,
		103,29,-62,
		-205,
		-262,-95,23,
		75,
		-36,-113,
		118,251,
		76,
		130,183,105,
		195,262,156,51,
		-113,
		-160,-232,-310,
		-184,-50,
		-41,74,281,184,103,
		-7,-135,-238,-319,-277,-159,
		-10,108,3,
		-142,
		-79,-63,
		-220,-325,
		-319,-211,-62,
		78,138,185,135,333
	};


	public static int[] btnPosY={144,114,184,241,253,330,425,
		440,383,273,383,515,653,618,596,653,710,
		710,749,866,992,961,884,851,992,1100,1209,1357,1390,1483,1571,1612,1612,1464,1357,1402,1555,1642,
		1716,1779,1883,1922,1987,2008,2099,2044,2008,2099,2187,2141,2219,2242,2276,
		2362,2418,2504,2595,2631,2556,2496,2595,2652,2697,2816,2797,2889,2934,2921,2951,3027,3023,3008,
		3095,3204,3221,3334,3452,3565,3523,3631,3713,3790,3819,3928,3916,
		4049,4087,4176,4312,4283,4176,4119,4233,4340,4415,4532,4612,4727,4798,4855,4826,4698,4589,4687,
		4855,4955,5056,5140,4999,5012,5155,5212,5269,5197,5233,5290,
		5435,5443,5569,5451,5572,5531,5390,5466,5621,5750,5840,5722,5706,
		5959,6086,5948,5882,5987,5943,6188,6286,6256,6213,6286,6379,
		6414,6440,6555,6609,6666,6706,6572,6552,6694,
		6835,6911,6926,6926,7023,7049,7088,7110,7188,7134,7110,7203,
		7245,7384,7338,7302,7292,7410,7544,7544,7574,7631,7726,7681,7827,7756,7631,7726,
		7884,7907,7978,7933,8065,8169,8148,8148,8054,8008,8177,8343,8356,8320,8400,8500,8466,8466,8579,
		8600,8642,8753,8714,8801,8848,8905,8936,9007,9047,9163,9104,9064,9093,
		9181,9231,9273,9354,9397,
		9464,9577,9647,9543,9600,9704,9761,9777,
		9862,9908,9990,10070,10070,10175,10288,10402,10507,10575,
		10656,10675,10629,10540,10416,10564,10620,10656,10675,10788,10881,10870,10961,11058,11119,11138,11209,11314,11452,11481,
		11482,11463,11591,11637,11739,11860,11761,11722,11880,11988,12034,11954,11880,11998,12135,12091
	};


	//-----
	// 자주 사용하는 함수들...
	//-----
	public static void reposition(GameObject obj) {
		// Only x is scaled; y and z are kept. Vars.AppSize starts at 0, so it must be set first or
		// x collapses to 0.
		obj.transform.localPosition = new Vector3(obj.transform.localPosition.x * Vars.AppSize, obj.transform.localPosition.y, obj.transform.localPosition.z);
	}
	public static void resize(GameObject obj) {
		// Scales x and y and forces the z scale to 0.
		obj.transform.localScale = new Vector3(obj.transform.localScale.x * Vars.AppSize, obj.transform.localScale.y * Vars.AppSize, 0);
	}
	public static void resizeWid(GameObject obj) {
		obj.transform.localScale = new Vector3(obj.transform.localScale.x * Vars.AppSize, obj.transform.localScale.y, 0);
	}

	//-----
	// 게임 로직 관련 함수들...
	//-----
	public static int getBombRange() {
		// Bands of five levels: 0–4 give 1, 5–9 give 2, 15–19 give 4, 20 and up give 5. For
		// example, level 7 gives 2, and a negative level gives 1.
		int range = 0;
		if(Vars.bombLevel < 5)
			range = 1;
		else if(Vars.bombLevel < 10)
			range = 2;
		else if(Vars.bombLevel < 15)
			range = 3;
		else if(Vars.bombLevel < 20)
			range = 4;
		else
			range = 5;

		return range;
	}
	public static int getNeedSkullCount() {
		// Cost of the next bomb level. Levels outside 0–19 fall through the switch and return 0,
		// and levels 4 and 5 both cost 10.
		int count = 0;
		switch(Vars.bombLevel)
		{
		case 0:
			count = 1;
			break;


		case 1:
			count = 2;
			break;

		case 2:
			count = 5;
			break;

		case 3:
			count = 7;
			break;


		case 4:
			count = 10;
			break;

		case 5:
			count = 10;
			break;

		case 6:
			count = 12;
			break;

		case 7:
			count = 14;
			break;

		case 8:
			count = 16;
			break;

		case 9:
			count = 17;
			break;

		case 10:
			count = 20;
			break;
		case 11:
			count = 25;
			break;

		case 12:
			count = 30;
			break;

		case 13:
			count = 32;
			break;

		case 14:
			count = 34;
			break;

		case 15:
			count = 36;
			break;

		case 16:
			count = 38;
			break;

		case 17:
			count = 40;
			break;

		case 18:
			count = 40;
			break;

		case 19:
			count = 45;
			break;
		}

		return count;
	}

	public static string getBtnName(int max, Vector2 p) {
		// Hit box is a square of half-width 30 around each centre, with strict comparisons. For
		// example, centre (43,144) accepts x 14–72 and y 115–173 but not x 13 or 73. Only the
		// first max entries are scanned, so max must not exceed the array length. The first match
		// wins, and the result is empty when nothing matches.
		int radius = 30;

		for(int i = 0; i<max; i++) {
			if(p.y > btnPosY[i] - radius && p.y < btnPosY[i] + radius && p.x > btnPosX[i] - radius && p.x < btnPosX[i] + radius) {
				return "stageBtn_" + (i+1);
			}
		}

		return string.Empty;
	}

	public static string Heart_TimeText() {
		// Returns the countdown to the next heart as m:ss. For example, with chargeTime 300 and
		// 125 s elapsed, curTime is 175, giving "2:55".
		if(Vars.myHeart >= Vars.maxHeart)
			return "FULL";

		int curTime = Vars.chargeTime - (curTimeToInt() - Vars.lastHeartChargeTime);

		if(curTime <= 0)
		{
			// The countdown has run out, so the hearts earned are granted before "0:00" is shown.
			getChargeHeartCount();
			return "0:00";
		}

		int sec = curTime%60;
		int min = curTime/60;

		return string.Format("{0:0}:{1:00}", min, sec);
	}


	public static void getChargeHeartCount() {
		// Grants one heart per whole chargeTime elapsed, capped at maxHeart. lastHeartChargeTime
		// moves forward by chargeTime per heart so leftover seconds count toward the next one. For
		// example, with last 1000, now 1700, chargeTime 300 and 2 hearts, two hearts are added and
		// last becomes 1600, 100 s into the next.
		int chargeHeartCount = 0;

		for(int i=0; i < Vars.maxHeart; i++)
		{
			if( Vars.myHeart + chargeHeartCount >= Vars.maxHeart )
				continue;

			if( Vars.lastHeartChargeTime + Vars.chargeTime <= curTimeToInt() )
			{
				chargeHeartCount++;
				Vars.lastHeartChargeTime = Vars.lastHeartChargeTime + Vars.chargeTime;
			}
		}

		Vars.myHeart = Vars.myHeart + chargeHeartCount;
		// Zero marks the clock as idle once hearts are full.
		if( Vars.myHeart >= Vars.maxHeart )
			Vars.lastHeartChargeTime = 0;

		PlayerPrefs.SetInt("myHeart", Vars.myHeart);
		PlayerPrefs.SetInt("lastHeartChargeTime", Vars.lastHeartChargeTime);
	}

	public static int curTimeToInt() {
		// Seconds since a fixed UTC instant, cut to int; every stored charge time uses this scale.
		var epoc = new DateTime(2015, 10, 01, 08, 0, 0, DateTimeKind.Utc);
		return (int)(DateTime.UtcNow - epoc).TotalSeconds;
	}

	public static void UseHeart() {
		Vars.myHeart--;
		PlayerPrefs.SetInt("myHeart", Vars.myHeart);

		// Starts the recharge clock if this use leaves hearts below max and no countdown is
		// running.
		setHeartCargeTime();
	}

	public static void AddHeart() {
		Vars.myHeart++;
		PlayerPrefs.SetInt("myHeart", Vars.myHeart);

		setHeartCargeTime();
	}

	public static void setHeartCargeTime() {
		// A running countdown (non-zero) is kept, so spending another heart does not restart it;
		// at or above max the clock is cleared.
		if( Vars.myHeart < Vars.maxHeart )
		{
			if( Vars.lastHeartChargeTime == 0 )
			{
				Vars.lastHeartChargeTime = curTimeToInt();
				PlayerPrefs.SetInt("lastHeartChargeTime", Vars.lastHeartChargeTime);
			}
		}
		else
		{
			Vars.lastHeartChargeTime = 0;
			PlayerPrefs.SetInt("lastHeartChargeTime", Vars.lastHeartChargeTime);
		}
		
	}

	public static void reSetHeartCargeTime() {
		Vars.lastHeartChargeTime = 0;
		PlayerPrefs.SetInt("lastHeartChargeTime", Vars.lastHeartChargeTime);
	}




}
