// Main scene (MenuManager and its panels), driven as a player does: taps, buttons, Escape.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class MainTests {

	public MainTests() {
		// xUnit builds a new instance for each test, so this runs before every test and no test
		// inherits a replay stage left in the static Vars.
		Vars.repayStage = 0;
	}

	// Saved state first (every key the scene reads), then the Main scene.
	static void Open(params object[] kv) {
		var d = new Dictionary<string, object> { { "clearStage", 0 }, { "cloudEvent", 0 }, { "myHeart", 5 }, { "maxHeart", 5 },
			{ "lastHeartChargeTime", 0 }, { "myGold", 0 }, { "mySkull", 0 }, { "myKey", 0 }, { "bombLevel", 0 }, { "snd", 1 }, { "bgm", 1 },
			{ "myItem_0", 0 }, { "myItem_1", 0 }, { "myItem_2", 0 }, { "myItem_3", 0 }, { "getStar", "" }, { "getScore", "" } };
		// kv alternates key and value; a later pair overwrites the default of the same key, and an
		// odd count throws IndexOutOfRangeException on kv[i + 1].
		for( int i = 0; i < kv.Length; i += 2 ) d[(string)kv[i]] = kv[i + 1];
		PlayerPrefs.DeleteAll();
		foreach( var p in d ) {
			// Any value that is not an int is cast to string, so another type throws
			// InvalidCastException; each string gets 272 more "0," entries so the per-stage lists
			// run well past the stages a test sets.
			if( p.Value is int ) PlayerPrefs.SetInt(p.Key, (int)p.Value);
			else PlayerPrefs.SetString(p.Key, (string)p.Value + string.Concat(Enumerable.Repeat("0,", 272)));
		}
		// false keeps World.Load from deleting the prefs just written.
		World.Load("Main", false);
	}

	/// <summary>
	/// GameObject.Find returns only active objects, so this reports whether the named object is
	/// active.
	/// </summary>
	static bool Active(string name) { GameObject go = GameObject.Find(name); return go != null; }
	/// <summary>
	/// One sum over items, gold and hearts lets a test see that some prize was paid without knowing
	/// which kind.
	/// </summary>
	static int Goods() { return Vars.myItem_0 + Vars.myItem_1 + Vars.myItem_2 + Vars.myItem_3 + Vars.myGold + Vars.myHeart; }

	// A finger on the stage button where the map shows it now, then the map's touch area click and release.
	static void TapStage(int stage) {
		// The button's map y plus the scroll's current offset gives where it shows now, so the tap
		// still lands after the map has been scrolled or dragged.
		float y = Util.btnPosY[stage - 1] + Program.Find("scroll").transform.localPosition.y;
		Engine.SetPointer(384 + Util.btnPosX[stage - 1], y, true);
		Engine.Step();
		Engine.SetPointer(384 + Util.btnPosX[stage - 1], y, false);
		World.Send("touchArea", "OnClick");
		World.Send("touchArea", "OnPress", "false");
		Engine.Run(0.5f);
	}

	[Fact]
	public void StageMapShowsStagesUpToClearStagePlusOneAndTheTappedStagesPopup() {
		// With clearStage 3 the map has buttons for stages 1 to 4 and shows stage 5 as a locked
		// button.
		Open("clearStage", 3, "getStar", "0,2,", "getScore", "0,4200,");
		Assert.NotNull(GameObject.Find("stageBtn_4"));
		Assert.Null(GameObject.Find("stageBtn_5"));
		Assert.NotNull(GameObject.Find("nonStageBtn_5"));
		// Skip(1) drops the first sprite GetComponentsInChildren returns, leaving the three star
		// sprites compared next.
		UISprite[] stars = GameObject.Find("stageBtn_1").GetComponentsInChildren<UISprite>().Skip(1).ToArray();
		Assert.Equal(new[] { "main_star_on", "main_star_off", "main_star_on" }, stars.Select(s => s.spriteName));

		TapStage(1);
		Assert.Equal("01", World.Find<UILabel>("stageLabel").text);
		Assert.Equal("4200", World.Find<UILabel>("bestScore").text);
		Assert.True(Active("star_2") && !Active("star_3"));
	}

	// The map opens at the current stage, far above stage 3; a drag brings stage 3 back on screen.
	[Fact]
	public void DraggingTheMapReachesAFarStageAndMarksTheTouch() {
		Open("clearStage", 60);
		Engine.Run(2);
		Transform map = Program.Find("scroll").transform;
		Assert.True(Util.btnPosY[2] + map.localPosition.y < 0);
		World.Send("touchArea", "OnDrag", "0 2200");
		Assert.InRange(Util.btnPosY[2] + map.localPosition.y, 0, Screen.height);
		TapStage(3);
		Assert.Equal("03", World.Find<UILabel>("stageLabel").text);
		Assert.Equal(GameObject.Find("stageBtn_3").transform.localPosition, Program.Find("touchPoint(Clone)").transform.localPosition);
	}

	[Fact]
	public void PlaySpendsAHeartAndWithoutOneShowsNotEnough() {
		// A charge time of now keeps any heart from coming back while the scene loads, so the
		// first start finds none.
		Open("myHeart", 0, "lastHeartChargeTime", Util.curTimeToInt());
		TapStage(1);
		World.Send("Panel_stageSelect", "startGame");
		Engine.Run(0.5f);
		Assert.True(Active("Panel_notEnough"));
		Assert.Equal("notEnoughstrawberry", World.Find<UILabel>("titleTxt").text);
		Assert.Equal("Main", Application.loadedLevelName);

		Vars.myHeart = 2;
		World.Send("Panel_stageSelect", "startGame");
		Engine.Run(1);
		Assert.Equal("GamePlay", Application.loadedLevelName);
		Assert.Equal(1, PlayerPrefs.GetInt("myHeart"));
	}

	[Fact]
	public void HeartsComeBackOnePer300SecondsUpToTheMax() {
		int now = Util.curTimeToInt();
		// 650 seconds at one heart per 300: two hearts come back (1 to 3) and the 50 left over
		// stay counted, so the charge time becomes now - 50 and the next heart is 250 s, 4:10,
		// away; the pattern allows a couple of seconds spent loading.
		Open("myHeart", 1, "lastHeartChargeTime", now - 650);
		Assert.Equal(3, Vars.myHeart);
		Assert.Equal(now - 50, Vars.lastHeartChargeTime);
		Assert.Matches("^4:(10|09|08)$", World.Find<UILabel>("heartTimeTxt").text);

		// 3000 more seconds is far more than the two missing hearts need, so the count stops at
		// maxHeart 5, the charge time is saved as 0 and the label reads FULL.
		Vars.lastHeartChargeTime -= 3000;
		Engine.Run(0.1f);
		Assert.Equal(5, Vars.myHeart);
		Assert.Equal(0, PlayerPrefs.GetInt("lastHeartChargeTime"));
		Assert.Equal("FULL", World.Find<UILabel>("heartTimeTxt").text);
	}

	[Fact]
	public void HeartShopFillsFor10GoldAndRaisesTheMaxFor100() {
		// 115 gold: the fill costs 10 (115 to 105) and raising the max costs 100 (105 to 5),
		// leaving too little for a second max.
		Open("myGold", 115, "myHeart", 1, "lastHeartChargeTime", Util.curTimeToInt());
		World.Send("Panel_TopUI", "heartShop", "heartBtn");
		Engine.Run(0.3f);
		World.Send("Panel_shop", "buyHeart", "FillBtn");
		Assert.Equal(new[] { 105, 5, 0 }, new[] { Vars.myGold, Vars.myHeart, Vars.lastHeartChargeTime });
		World.Send("Panel_shop", "buyHeart", "MaxBtn");
		Assert.Equal(new[] { 5, 6 }, new[] { PlayerPrefs.GetInt("myGold"), PlayerPrefs.GetInt("maxHeart") });
		Assert.True(Active("Panel_complete"));

		World.Send("Panel_shop", "buyHeart", "MaxBtn");
		Assert.True(Active("Panel_notEnough"));
		Assert.Equal(new[] { 5, 6 }, new[] { Vars.myGold, Vars.maxHeart });
	}

	[Fact]
	public void SkullShopSellsSkullsForGoldOrSaysNotEnough() {
		Open("myGold", 25);
		World.Send("Panel_TopUI", "skullShop", "skullBtn");
		Engine.Run(0.5f);
		World.Send("Panel_Shop_Item", "selectSkull", "skl2");
		// skl2 turns 20 of the 25 gold into 4 skulls; skl1 then costs more than the 5 left.
		Assert.Equal(new[] { 5, 4 }, new[] { PlayerPrefs.GetInt("myGold"), PlayerPrefs.GetInt("mySkull") });
		World.Send("Panel_Shop_Item", "selectSkull", "skl1");
		Assert.True(Active("Panel_notEnough"));
		Assert.Equal(new[] { 5, 4 }, new[] { Vars.myGold, Vars.mySkull });
	}

	[Fact]
	public void RouletteSpinsOnceADayAndPaysItsPrize() {
		Open();
		for( int spin = 0; spin < 2; spin++ ) {
			// prize keeps the value from before this spin, so on the second pass it holds the
			// first spin's result.
			int before = Goods(), prize = Vars.dailyEvent;
			World.Send("Panel_MainUI", "roullet", "roulletBtn");
			Engine.Run(1);
			World.Send("spinBtn", "OnClick");
			Engine.Run(7);
			if( spin == 0 ) {
				Assert.InRange(Vars.dailyEvent, 1, 8);
				Assert.Equal(Vars.dailyEvent, PlayerPrefs.GetInt("dailyEvent"));
				Assert.True(Goods() > before);
			}
			else Assert.Equal(new[] { prize, before }, new[] { Vars.dailyEvent, Goods() });
			World.Send("Panel_roullet", "closeGiftPopUp");
			World.Send("Panel_roullet", "close");
			Engine.Run(0.5f);
		}
	}

	[Fact]
	public void TreasureBoxSpendsAKeyForAnItemOrNothing() {
		Open("myKey", 1);
		World.Send("Panel_MainUI", "treasure", "treasureBtn");
		Engine.Run(0.5f);
		World.Send("Panel_Treasure", "onClickBox", "box1");
		Engine.Run(5);
		Assert.Equal(0, PlayerPrefs.GetInt("myKey"));
		// Open leaves Goods at 5 (the hearts); == binds tighter than ^, so exactly one holds: one
		// unit more was paid, or the box shows blank.
		Assert.True(Goods() == 6 ^ Active("box1/blank"));

		World.Send("Panel_Treasure", "onClickBox", "box2");
		Engine.Run(5);
		Assert.Equal(0, Vars.myKey);
		Assert.False(World.Find<TreasureBoxShake>("box2").getOpenBox());
	}

	[Fact]
	public void LevelUpSpendsTheLevelsSkullCost() {
		Open("mySkull", 8, "bombLevel", 2);
		World.Send("Panel_MainUI", "levelUp", "levelUpBtn");
		Engine.Run(0.5f);
		// At bomb level 2 the next level costs 5 skulls, so 8 become 3 and the level becomes 3;
		// the second try with 3 skulls is refused.
		Assert.Equal("5", World.Find<UILabel>("needCount").text);
		World.Send("Panel_LevelUp", "levelUpClick", "btnLevelUp");
		Engine.Run(1);
		Assert.Equal(new[] { 3, 3 }, new[] { PlayerPrefs.GetInt("mySkull"), PlayerPrefs.GetInt("bombLevel") });

		World.Send("Panel_LevelUp", "levelUpClick", "btnLevelUp");
		Engine.Run(1);
		Assert.True(Active("Panel_notEnough"));
		Assert.Equal(new[] { 3, 3 }, new[] { Vars.mySkull, Vars.bombLevel });
	}

	[Fact]
	public void SoundOffIsSavedAndSilencesTheButtons() {
		Open();
		World.Send("Panel_MainUI", "option", "optionBtn");
		World.Send("Panel_MainUI", "setSnd");
		Assert.Equal(0, PlayerPrefs.GetInt("snd"));
		Engine.Lines.Clear();
		World.Send("Panel_TopUI", "heartShop", "heartBtn");
		Assert.DoesNotContain(Engine.Lines, l => l.StartsWith("audio:"));
	}

	[Fact]
	public void EscapeClosesTheTopPopupThenAsksToExit() {
		Open();
		World.Send("Panel_MainUI", "openHelp");
		for( int i = 0; i < 3; i++ ) World.Send("Panel_help", "next");
		Assert.Equal("4/4", World.Find<UILabel>("pageTxt").text);
		Assert.True(Active("page_4") && !Active("page_3"));
		// The first Escape closes the help, the second opens the exit popup, the third closes it
		// again.
		foreach( bool exitShown in new[] { false, true, false } ) {
			Engine.PressKey(KeyCode.Escape);
			Engine.Run(0.5f);
			Assert.False(Active("Panel_help"));
			Assert.Equal(exitShown, Active("Panel_exit"));
		}
	}

	[Fact]
	public void CloudsLiftOnceAtStages26_75_116_168_216() {
		int[] stages = { 25, 26, 74, 75, 116, 167, 168, 216 }, events = { 0, 1, 1, 2, 3, 3, 4, 5 };
		for( int i = 0; i < stages.Length; i++ ) {
			// cloudEvent is saved one below the expected value, or 0, so each load shows the
			// single step that stage reaches: at 74 it lifts only to 1, at 167 only to 3.
			Open("clearStage", stages[i], "cloudEvent", events[i] > 1 ? events[i] - 1 : 0);
			Assert.Equal(events[i], PlayerPrefs.GetInt("cloudEvent"));
			// Clouds numbered at or above the event stay and lower ones are gone, e.g. event 2
			// leaves clouds 2 to 5.
			for( int c = 1; c <= 5; c++ ) Assert.Equal(c >= events[i], Active("Panel_Cloud_" + c));
		}
		Engine.Run(10);
		Assert.False(Active("Panel_Cloud_5"));
		Open("clearStage", 216, "cloudEvent", 5);
		Assert.False(Vars.stageClear);
	}

	[Fact]
	public void ReplayOrNextReopensTheStagePopup() {
		Vars.repayStage = 2;   // as GamePlay's replay leaves it
		Open("clearStage", 3);
		Engine.Run(1.5f);
		Assert.True(Active("Panel_stageSelect"));
		Assert.Equal("02", World.Find<UILabel>("stageLabel").text);
		Assert.Equal(0, Vars.repayStage);
	}
}
