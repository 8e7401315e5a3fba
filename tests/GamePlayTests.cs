// The GamePlay scene: the board classes, shots, special bubbles, items, missions, win and lose, played
// through the scene's own setup with taps as the start program sends them.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class GamePlayTests {

	/// <summary>
	/// The GameManager is looked up again on every use, so after a scene load it always gives the
	/// one in the scene now running.
	/// </summary>
	static GameManager gm { get { return UnityEngine.Object.FindObjectOfType<GameManager>(); } }
	static BubbleGrid grid { get { return gm.GetComponent<BubbleGrid>(); } }
	static Bubble At(int row, int col) { return grid.Get(row, col); }
	static bool Active(string name) { return GameObject.Find(name) != null; }

	// A fresh save on the given stage (past the tutorials and achievements).
	static void Fresh(int stage) {
		// Prefs and the static Vars outlive a test, so the saved file is wiped and the counters
		// zeroed before LoadVars.Init runs on the empty save.
		PlayerPrefs.DeleteAll();
		Vars.snd = 1;
		Vars.clearStage = Vars.myGold = Vars.myKey = Vars.mySkull = 0;
		Vars.myItem_0 = Vars.myItem_1 = Vars.myItem_2 = Vars.myItem_3 = 0;
		Array.Clear(Vars.score, 0, Vars.score.Length);
		Array.Clear(Vars.star, 0, Vars.star.Length);
		Singleton<LoadVars>.Instance.Init();
		Vars.stage = stage;
	}

	// The scene, and the mode card played out until the game starts.
	static void Start() {
		World.Load("GamePlay", false);
		// The 6.5 s of simulated time covers the mode card, and the assert stops the test here if
		// the card has not gone.
		Engine.Run(6.5f);
		Assert.Null(GameObject.Find("Panel_showMode"));
	}

	// Stage 60 with a map of level codes (rows from the ceiling down, "." for none).
	static void Play(string mission, params string[] rows) {
		Fresh(60);
		// The Levels statics are written directly and Levels.Load is never called, so the scene
		// builds this map rather than stage 60's data.
		Levels.mission = mission;
		Levels.star = "[100,200,300]";
		// A new array is all zeros, and code 0 means an empty cell, as the first board test
		// checks.
		Levels.bubbls = new int[G.rows, G.cols];
		Levels.ladybugCount = 0;
		for( int i = 0; i < rows.Length; i++ ) {
			string[] codes = rows[i].Split(' ');
			for( int j = 0; j < codes.Length; j++ ) {
				if( codes[j] == "." ) continue;
				Levels.bubbls[i, j] = int.Parse(codes[j]);
				// Ladybugs (code 15) are counted while the map is read, so a BUG map sets its own
				// total.
				if( codes[j] == "15" ) Levels.ladybugCount++;
			}
		}
		Levels.totalLine = rows.Length;
		Start();
	}

	// A tap at a point of the 768x1280 design space (the shooter sits at 0,-400), with the shooter's colour set first.
	static void Shoot(int colour, float x = 0, float y = 260, float wait = 3) {
		// Colour 0 keeps whatever the shooter already holds, which is how the item tests fire a
		// loaded rainbow, fire or cat bomb.
		if( colour != 0 ) gm.shooter.setImg(colour);
		// x and y are offsets from the screen centre 384,640, so the defaults aim straight up.
		// Press and release fall on separate steps, then wait seconds let the flight, pops and
		// falls finish.
		Engine.SetPointer(384 + x, 640 + y, true);
		Engine.Step();
		Engine.SetPointer(384 + x, 640 + y, false);
		Engine.Step();
		Engine.Run(wait);
	}

	static int Count(Func<Bubble, bool> match = null) {
		int n = 0;
		for( int i = 0; i < G.rows; i++ ) for( int j = 0; j < G.cols; j++ ) if( At(i, j) != null && (match == null || match(At(i, j))) ) n++;
		return n;
	}

	// ---- the board (issue 4)

	[Fact]
	public void StageFromTheDataBuildsItsRowsAndTheModeCardShowsItsMission() {
		Fresh(169);
		Singleton<Levels>.Instance.Load();
		string[] data = System.IO.File.ReadAllLines(System.IO.Path.Combine(AppContext.BaseDirectory, "Resources", "levels.txt"));
		// Stage 169's rows start three lines after its "#169" header and run to the next blank
		// line or header.
		string[] rows = data.SkipWhile(l => l != "#169").Skip(3).TakeWhile(l => l.Length > 0 && l[0] != '#').ToArray();
		Assert.Equal(rows.Length, Levels.totalLine);
		for( int i = 0; i < rows.Length; i++ )
			Assert.Equal(rows[i], string.Join(" ", Enumerable.Range(0, G.cols - i % 2).Select(j => Levels.bubbls[i, j])));
		World.Load("GamePlay", false);
		Engine.Run(1);
		Assert.Equal("MOVE", World.Find<UILabel>("missionName1").text);
		// Field 1 of the mission is the count: ["SHOOT",10,...] split on commas gives "10" at
		// index 1.
		Assert.Equal(Levels.mission.Split(',')[1], World.Find<UILabel>("moveCount").text);   // a SHOOT stage: its shots
		Engine.Run(6);
		Assert.Null(GameObject.Find("Panel_showMode"));
		Assert.Equal(MissionData.MissionType.SHOOT, MissionData.m_type);
		LBRect rect = new LBRect(-384, gm.rect.transform.localPosition.y, 768, 0);
		for( int i = 0; i < G.rows; i++ ) {
			for( int j = 0; j < G.cols; j++ ) {
				int code = Levels.bubbls[i, j];
				Bubble b = At(i, j);
				Assert.Equal(code == 0, b == null);
				if( b == null ) continue;
				// Codes over 1000 are bombs, with the colour in the last digit and the countdown
				// in the middle two digits. Codes 101 to 999 are iced colours, and the rest are
				// plain. For example, 1052 gives colour 2 showing 5, and 104 gives an iced colour
				// 4.
				int type = code > 1000 ? code % 10 : code > 100 ? code - 100 : code;
				Assert.Equal((Bubble.Type)type, b.type);
				Assert.Equal(code > 1000, b.isBomb);
				if( b.isBomb ) Assert.Equal((code / 10 % 100).ToString(), b.bombTxt.text);
				Assert.Equal(code > 100 && code < 1000, b.isIce);
				Assert.Equal(Misc.IndexToPosition(rect, new Index(i, j), 0), b.transform.localPosition);
			}
		}
	}

	[Fact]
	public void AHoleBouncesBackToRestEachTime() {
		Play("[\"SHOOT\",10,\"CLEAR\",0]", "3 . . . . . . . . . 3");
		Transform hole = Program.Find("holePoint/2").transform;
		// The test waits for the opening bounce so that rest is the settled height; setHoleScale
		// must then lift the hole more than 10 units within 0.15 s and return it within a second.
		Engine.Run(1);   // the start's bounce ends
		float rest = hole.localPosition.y;
		World.Send("holePoint/2", "setHoleScale");
		Engine.Run(0.15f);
		Assert.True(hole.localPosition.y > rest + 10);
		Engine.Run(1);
		Assert.Equal(rest, hole.localPosition.y, 2);
	}

	[Fact]
	public void MiscMapsEveryCellToItsPositionAndBackAndNamesItsSixNeighbours() {
		LBRect rect = new LBRect(-384, 500, 768, 0);
		for( int r = 0; r < G.rows; r++ ) {
			for( int c = 0; c < G.cols - r % 2; c++ ) {
				Vector3 p = Misc.IndexToPosition(rect, new Index(r, c), 0);
				Assert.InRange(p.x, G.minX, G.maxX);
				// Each nudge moves the point about 0.64 or 0.9 radius off the centre, and every
				// one must still map back to the same cell.
				foreach( Vector3 nudge in new[] { Vector3.zero, new Vector3(0.45f, 0.45f) * G.radius, new Vector3(-0.9f, 0) * G.radius } ) {
					Index back = Misc.PositionToIndex(rect, p + nudge);
					Assert.Equal((r, c), (back.row, back.col));
				}
			}
		}
		// Neighbours come clockwise from the upper left. An even row uses columns c-1 and c in the
		// rows above and below, while an odd row uses c and c+1.
		Assert.Equal(new[] { (1, 4), (1, 5), (2, 6), (3, 5), (3, 4), (2, 4) }, Misc.GetNeighbours(new Index(2, 5)).Select(i => (i.row, i.col)));
		Assert.Equal(new[] { (2, 5), (2, 6), (3, 6), (4, 6), (4, 5), (3, 4) }, Misc.GetNeighbours(new Index(3, 5)).Select(i => (i.row, i.col)));
		foreach( Index n in Misc.GetNeighbours(new Index(3, 5)) )
			Assert.Equal(2 * G.radius, Vector3.Distance(Misc.IndexToPosition(rect, n, 0), Misc.IndexToPosition(rect, new Index(3, 5), 0)), 3);
	}

	[Fact]
	public void GridIsEmptyOutsideAndCountsItsColoursAndTheBubblesLeftToClear() {
		Play("[\"SHOOT\",10,\"CLEAR\",0]", "1 1 104 1052 31 10 16 9 . . 3");
		Assert.Null(grid.Get(-1, 0));
		Assert.Null(grid.Get(0, -1));
		Assert.Null(grid.Get(G.rows, 0));
		Assert.Null(grid.Get(0, G.cols));
		var colours = grid.GetAllUniqueTypes();
		// Only types 1 to 4 count as colours: the iced 104 adds 4 and the bomb 1052 adds 2, while
		// codes 9, 10, 16 and 31 add none.
		Assert.Equal(new[] { 1, 2, 3, 4 }, colours.Select(t => (int)t).OrderBy(t => t));
		Assert.Contains(gm.shooter.type, colours);
		Assert.False(grid.checkMatch(Bubble.Type.Color5));
		Assert.Equal(7, grid.InvalidBubbleCount);   // the thorn and the empty Null bubble are not to clear
	}

	[Fact]
	public void ThreeOfAColourPopAndWhatTheyHeldFalls() {
		Play("[\"SHOOT\",10,\"CLEAR\",0]",
			"3 . . . . 1 . . . . .",
			". . . . 1 2 . . . .",
			". . . . . . 4 . . . .");
		// Shot straight up, the 1 pops with the 1s at (0,5) and (1,4). The 2 at (1,5) and the 4 at
		// (2,6) hang from that group and fall, leaving the 3 at (0,0).
		Shoot(1);
		Assert.Equal(1, Count());
		Assert.NotNull(At(0, 0));
		Assert.Equal(500, gm.gameUI.getScoreCount);   // three popped and two fallen, 100 each
		// There is one FallEffect per removed bubble, popped or dropped: 3 + 2 = 5.
		Assert.Equal(5, GameObject.Find("bubblePanel").GetComponentsInChildren<FallEffect>().Length);
		Assert.Equal(9, MissionData.mCount);
		Assert.Equal(new Vector3(0, -400, 0), gm.shooter.transform.localPosition);
		Assert.False(Active("Panel_win"));
	}

	[Fact]
	public void GuideDotsFollowTheFingerAndStopAtTheFirstBubbleAndSwapExchangesTheColours() {
		Play("[\"SHOOT\",10,\"CLEAR\",0]", "3 . . . . 4 . . . . 3");
		foreach( int c in new[] { 5, 6, 5, 6 } ) Shoot(c);   // a column hanging down to 0,-177
		// A dot's board position is the cannon's position plus its own, and it touches when it
		// lies within 1.6 radii of a bubble centre.
		Func<UISprite, bool> hits = p => Count(b => Vector3.Distance(gm.cannon.transform.localPosition + p.transform.localPosition, b.transform.localPosition) <= 1.6f * G.radius) > 0;
		Engine.SetPointer(384, 900, true);
		Engine.Step();
		UISprite[] dots = gm.cannon.points.Where(p => p.enabled).ToArray();
		Assert.Equal(7, dots.Length);
		Assert.True(hits(dots[6]) && !dots.Take(6).Any(hits));
		Engine.SetPointer(584, 900, true);   // past the column: all eight, to the right
		Engine.Step();
		dots = gm.cannon.points.Where(p => p.enabled).ToArray();
		Assert.Equal(8, dots.Length);
		Assert.True(dots.All(p => p.transform.localPosition.x > 0) && !dots.Any(hits));
		Engine.SetPointer(384, 300, false);   // let go too low: the line hides, no shot
		Engine.Step();
		Assert.False(gm.cannon.gameObject.activeSelf);
		gm.shooter.setImg(1);
		gm.next.setImg(2);
		World.Send("GameManager", "changeNext");
		Assert.Equal((Bubble.Type.Color2, Bubble.Type.Color1), (gm.shooter.type, gm.next.type));
	}

	[Fact]
	public void NoneMissionDropsTheCeilingARowEveryNShots() {
		Play("[\"NONE\",2,\"CLEAR\",0]", "3 . . . . . . . . 4 4");
		float y = gm.rect.transform.localPosition.y;
		// These shots are aimed left at screen height; 1 and 2 match no mapped colour, so nothing
		// pops.
		Shoot(1, -300, 0);
		Assert.Equal(y, gm.rect.transform.localPosition.y);
		Shoot(2, -300, 0);
		// Each drop is one row, sqrt(3) times the radius, which is the vertical step between rows
		// of touching bubbles in a hexagonal grid.
		Assert.Equal(y - Mathf.Sqrt(3) * G.radius, gm.rect.transform.localPosition.y, 2);
		Assert.Equal(Misc.IndexToPosition(new LBRect(-384, gm.rect.transform.localPosition.y, 768, 0), new Index(0, 0), 0), At(0, 0).transform.localPosition);
	}

	[Fact]
	public void WinningSavesProgressThatSurvivesARestart() {
		Play("[\"SHOOT\",5,\"CLEAR\",0]", ". . . . 1 1 . . . . .");
		Shoot(1, wait: 12);
		Assert.True(Active("winPanel"));
		Assert.Equal("LEVEL 60", World.Find<UILabel>("Panel_win/winPanel/stage").text);
		int score = gm.gameUI.getScoreCount;
		Assert.True(score >= 300 + 4 * 1000);   // the bubbles and 1000 for each shot left
		Assert.Equal(score.ToString(), World.Find<UILabel>("Panel_win/winPanel/score").text);
		Transform bubbles = Program.Find("winparticle").transform;   // rising bubbles that remove themselves
		GameObject first = bubbles.GetChild(0).gameObject;
		Engine.Run(4.5f);
		Assert.False(first);
		Assert.True(bubbles.childCount > 0);

		// Zeroing the in-memory copies means the next asserts can only pass if Init reads the
		// values back from the saved file.
		Vars.clearStage = Vars.myKey = 0;
		Vars.score[60] = Vars.star[60] = 0;
		Engine.PrefsPath = Engine.PrefsPath;   // the saved file read again, as on a new start
		Singleton<LoadVars>.Instance.Init();
		Assert.Equal(60, Vars.clearStage);
		Assert.Equal(score, Vars.score[60]);
		// The score earns three stars because it is far over the top threshold of 300 in
		// "[100,200,300]".
		Assert.Equal(3, Vars.star[60]);
		Assert.Equal(1, Vars.myKey);

		World.Send("Panel_win", "next");
		Assert.Equal(61, Vars.repayStage);
		Engine.Run(0.5f);
		Assert.Equal("Main", Application.loadedLevelName);
		Vars.repayStage = 0;
	}

	// ---- special bubbles, items, missions (issue 5)

	[Fact]
	public void ThunderBubbleClearsItsWholeRowButNotThorns() {
		Play("[\"SHOOT\",10,\"CLEAR\",0]",
			"3 3 . . . 11 . . 3 3 31",
			". . . . . . . . 2 .");
		// The 1 hits the thunder bubble at (0,5), which clears its row except the thorn at (0,10).
		// The 2 at (1,8) then falls.
		Shoot(1);
		Assert.Equal(1, Count());
		Assert.True(At(0, 10).isThorn);
		Assert.Equal(600, gm.gameUI.getScoreCount);   // the row of five and the bubble it held
	}

	[Fact]
	public void RainbowPopsEveryBubbleOfTheColourItHitsAndCancelRefundsIt() {
		Play("[\"SHOOT\",10,\"CLEAR\",0]",
			"3 . 4 . . 4 . . 4 . 3",
			". . . . . . . . 5 .");
		Vars.myItem_1 = 1;
		Bubble.Type colour = gm.shooter.type;
		// item_2 is paid from myItem_1, and a second press cancels the rainbow, restores the
		// colour and refunds the item.
		World.Send("Panel_GameUI", "useItem", "item_2");
		Assert.Equal(Bubble.Type.RAIN, gm.shooter.type);
		Assert.Equal(0, Vars.myItem_1);
		World.Send("Panel_GameUI", "useItem", "item_2");
		Assert.Equal(colour, gm.shooter.type);
		Assert.Equal(1, Vars.myItem_1);

		World.Send("Panel_GameUI", "useItem", "item_2");
		// The rainbow hits a 4 and takes all three, and the 5 under (0,8) falls, leaving the two
		// 3s.
		Shoot(0, wait: 4);
		Assert.False(grid.checkMatch(Bubble.Type.Color4));
		Assert.Null(At(1, 8));
		Assert.Equal(2, Count());
		Assert.Equal(0, PlayerPrefs.GetInt("myItem_1", -1));
	}

	[Fact]
	public void FireBurnsThroughUntilAThunderBubbleAndParksAfterTwoBounces() {
		Play("[\"SHOOT\",10,\"CLEAR\",0]",
			". . . . . 1 . . . . 3",
			". . . . . 1 . . . .",
			". . . . . 11 . . . . .",
			". . . . . 2 . . . .",
			". . . . . 2 . . . . .");
		Vars.myItem_2 = 2;
		World.Send("Panel_GameUI", "useItem", "item_3");
		Assert.Equal(Bubble.Type.FIRE, gm.shooter.type);
		// Fire burns the two 2s up the column and stops at the thunder bubble at (2,5), which
		// clears its own row and keeps both 1s.
		Shoot(0, wait: 4);
		Assert.Null(At(4, 5));
		Assert.Null(At(3, 5));
		Assert.Null(At(2, 5));   // the thunder bubble stopped the fire and cleared its row
		Assert.NotNull(At(1, 5));
		Assert.Equal(3, Count());

		World.Send("Panel_GameUI", "useItem", "item_3");
		Engine.Lines.Clear();
		// With nothing in its path, the fire is spent after two wall bounces. Two uses take
		// myItem_2 from 2 to 0.
		Shoot(0, 300, -260, 4);   // low: off the right wall, off the left one, then it stops
		Assert.Equal(2, Engine.Lines.Count(l => l.StartsWith("audio: snd_rebound")));
		Assert.Equal(3, Count());
		Assert.Equal(0, PlayerPrefs.GetInt("myItem_2", -1));
		Assert.Equal(new Vector3(0, -400, 0), gm.shooter.transform.localPosition);
	}

	[Fact]
	public void TimeBombCountsDownToALossAndContinueGivesTheOthersMoreTurns() {
		Play("[\"SHOOT\",10,\"CLEAR\",0]", "3 . . . . . . . . 1022 1052");
		// Each shot counts every bomb down by one: 1022 goes from 2 to 1 and reaches zero on the
		// next shot, while 1052 drops from 5 to 3.
		Shoot(5);
		Assert.Equal("1", At(0, 9).bombTxt.text);
		Assert.False(Active("Panel_lose"));
		Shoot(6, wait: 3);
		Assert.False(At(0, 9).isBomb);
		Assert.Equal(3, At(0, 10).bombCount);
		Assert.True(Active("continuePanel"));
		Assert.Equal("continue_3", World.Find<UILabel>("continuePanel/title").text);

		Vars.myGold = 9;
		World.Send("Panel_lose", "continueGame", "btn_continue");
		Engine.Run(0.5f);
		Assert.Equal(0, PlayerPrefs.GetInt("myGold"));
		// The continue spends all 9 gold and adds 5 turns to the remaining bomb (3 + 5 = 8), which
		// drops to 7 after the next shot.
		Assert.Equal(8, At(0, 10).bombCount);
		Assert.Equal("8", At(0, 10).bombTxt.text);
		Shoot(7);
		Assert.Equal("7", At(0, 10).bombTxt.text);
	}

	[Fact]
	public void SlimeSpreadsToTheBubbleOnItsLeftAfterTenTurns() {
		Play("[\"SHOOT\",30,\"CLEAR\",0]", "1 18 3 . . . . . . . .");
		for( int shot = 1; shot <= 9; shot++ ) Shoot(5);   // one to the ceiling, one under it, and the third pops the three
		Assert.Equal(Bubble.Type.Color1, At(0, 0).type);
		Assert.Equal(3, Count());
		Shoot(5);
		// On the tenth shot the left neighbour becomes slime, while the 3 on the right is
		// untouched.
		Assert.Equal(Bubble.Type.SLIME, At(0, 0).type);
		Assert.True(At(0, 0).isSlime);
		Assert.False(At(0, 1).isSlime);
		Assert.Equal(Bubble.Type.Color3, At(0, 2).type);
	}

	[Fact]
	public void ThornStopsAShotAndSlidesAwayWhenTheRowsAboveItAreGone() {
		Play("[\"SHOOT\",10,\"CLEAR\",0]",
			"3 . . . . 2 . . . . .",
			". . . . 2 . . . . .",
			". . . . . . . . . . .",
			". . . . . . . . 31 .");
		// The 4 is aimed at the thorn and breaks on it, so the four mapped bubbles are all that
		// remain.
		Shoot(4, 244, 65);
		Assert.Equal(4, Count());   // the shot broke on the thorn and stayed out of the grid
		Assert.True(At(3, 8).isThorn);
		GameObject thorn = At(3, 8).gameObject;

		// The 2 pops with the two mapped 2s, which leaves nothing holding the thorn at (3,8); it
		// leaves the grid, and its object is destroyed within 2.5 s.
		Shoot(2, wait: 2);
		Assert.Null(At(3, 8));
		Assert.Equal(1, Count());
		Engine.Run(2.5f);
		Assert.True(thorn == null);
	}

	[Fact]
	public void IceBreaksFirstAndItsBubbleStays() {
		Play("[\"SHOOT\",10,\"CLEAR\",0]",
			"3 . . . . 104 . . . . .",
			". . . . 4 . . . . .");
		Shoot(4);
		Bubble iced = At(0, 5);
		// The 4 only breaks the ice: (0,5) stays as a plain 4 without its ice effect, while the 4
		// at (1,4) is gone.
		Assert.NotNull(iced);
		Assert.False(iced.isIce);
		Assert.Equal(Bubble.Type.Color4, iced.type);
		Assert.Null(iced.transform.Find("iceEffect"));
		Assert.Null(At(1, 4));
		Assert.Equal(200, gm.gameUI.getScoreCount);
	}

	[Fact]
	public void OutOfShotsLosesAndContinueForNineGoldGivesFiveMore() {
		Play("[\"SHOOT\",1,\"CLEAR\",0]", "3 . . . . . . . . . 1");
		Shoot(5);
		Assert.Equal(1, gm.continueType);
		Assert.Equal("continue_1", World.Find<UILabel>("continuePanel/title").text);

		World.Send("Panel_lose", "continueGame", "btn_continue");
		Engine.Run(0.5f);
		// With no gold, continue opens the not-enough panel and spends nothing. With 10 gold it
		// costs 9 and gives 5 shots.
		Assert.True(Active("Panel_notEnough"));   // no gold: nothing spent
		Vars.myGold = 10;
		World.Send("Panel_GameUI", "closeNotEnough");
		World.Send("Panel_lose", "continueGame", "btn_continue");
		Engine.Run(0.5f);
		Assert.Equal(1, Vars.myGold);
		Assert.Equal(5, MissionData.mCount);
		Assert.Equal("5", World.Find<UILabel>("modeCount/count").text);
		Shoot(6);
		Assert.Equal(4, MissionData.mCount);
		Assert.False(gm.gameEnd);
	}

	[Fact]
	public void PauseStopsPlayEscapeClosesItTheSoundToggleIsSavedAndReplayGoesToMain() {
		Play("[\"TIMER\",60,\"CLEAR\",0]", "3 . . . . 4 . . . . 3");
		World.Send("Panel_GameUI", "pauseBtnClick", "btn_pause");
		Engine.Run(0.5f);
		Assert.True(Active("pauseObj"));
		int time = MissionData.mCount;
		Shoot(5);
		Assert.Equal((time, 3), (MissionData.mCount, Count()));   // no clock, no shot
		World.Send("Panel_pause", "resume", "btn_resume");
		Engine.Run(2);
		Assert.False(Active("Panel_pause"));
		Assert.True(MissionData.mCount < time);
		Engine.PressKey(KeyCode.Escape);
		Engine.Step();
		Assert.True(Active("pauseObj"));
		World.Send("Panel_pause", "optionBtnClick", "btn_option");
		Engine.Run(0.5f);
		World.Send("Panel_pause", "setSnd", "btn_snd");
		// Each setSnd toggles both the sound flag and its saved pref. The GetInt defaults differ
		// from the expected values, so a missing key would fail the check.
		Assert.Equal((0, 0), (Vars.snd, PlayerPrefs.GetInt("snd", 1)));
		World.Send("Panel_pause", "setSnd", "btn_snd");
		Assert.Equal((1, 1), (Vars.snd, PlayerPrefs.GetInt("snd", 0)));
		Engine.PressKey(KeyCode.Escape);
		Engine.Step();
		Assert.False(Active("Panel_pause"));
		Engine.PressKey(KeyCode.Escape);
		Engine.Step();
		World.Send("Panel_pause", "replay", "btn_replayOk");
		Engine.Run(0.5f);
		Assert.Equal(("Main", 60), (Application.loadedLevelName, Vars.repayStage));
		Vars.repayStage = 0;
	}

	[Fact]
	public void BugMissionWinsWhenItsLadybugFallsAndFliesHome() {
		Play("[\"SHOOT\",10,\"BUG\",1]",
			"3 . . . 1 1 . . . . .",
			". . . . 15 . . . . .");
		// This angled shot pops the pair of 1s, and the ladybug at (1,4), which hung from them,
		// falls.
		Shoot(1, 69.8f, 125.6f, 2);
		Assert.Equal(0, Count(r => r.type == Bubble.Type.TARGET));
		Assert.True(gm.gameEnd);
		Transform bug = Program.Find("bugPrefab(Clone)").transform;   // circling: it heads along its travel
		Vector3 from = bug.localPosition;
		Engine.Step();
		// 57.29578 is degrees per radian, and adding 360 then taking the remainder keeps the
		// heading in 0 to 360. For example, moving straight left gives atan2(0, negative) = 180.
		Assert.Equal((Mathf.Atan2(bug.localPosition.y - from.y, bug.localPosition.x - from.x) * 57.29578f + 360) % 360, bug.localEulerAngles.z, 1);
		Engine.Run(12);
		Assert.Equal(1, gm.gameUI.getBugCount);
		Assert.Equal("1/1", World.Find<UILabel>("mission/bugCount").text);
		Assert.True(Active("winPanel"));
	}

	[Fact]
	public void CatBombGaugeFillsFromFiveChainsAndItsBombBurnsOneBubble() {
		Play("[\"SHOOT\",30,\"CLEAR\",0]", "3 . . . . . . . . . 3");
		for( int shot = 1; shot <= 15; shot++ ) Shoot(5);   // five pops, three tails each
		Assert.Equal(1f, gm.gameUI.bombGuage.fillAmount);
		Assert.True(gm.gameUI.catBombReady.activeSelf);
		Shoot(5);
		// The 5 reaches the ceiling at (0,5) and the 6 hangs under it.
		Shoot(6);
		World.Send("Panel_GameUI", "bombReady");
		Assert.True(gm.shooter.isCatBoom);
		Shoot(0);
		// The cat bomb burns only the bubble it hits: both cells under (0,5) are empty, the 5
		// stays and the gauge empties.
		Assert.Null(At(1, 4) ?? At(1, 5));
		Assert.Equal(Bubble.Type.Color5, At(0, 5).type);
		Assert.Equal(0f, gm.gameUI.bombGuage.fillAmount);
	}
}
