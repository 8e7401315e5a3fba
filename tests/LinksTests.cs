// Main's links out: sign-in, achievements and leaderboard, more games, the TV app check, the Video, AR and
// MultiPlay scenes, and the AdMob banner with level-up.
using UnityEngine;
using Xunit;

public class LinksTests {

	[Fact]
	public void GooglePlayOpensAndReportsAchievementsAndStars() {
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetInt("clearStage", 20);
		PlayerPrefs.SetString("getStar", "0,3,3," + string.Concat(System.Linq.Enumerable.Repeat("0,", 270)));
		World.Load("Main", false);
		World.Send("Panel_MainUI", "googlePlay");
		Assert.Equal(Vector3.zero, Program.Find("googleMenu").transform.localPosition);
		World.Send("Panel_MainUI", "ShowAchievements");
		World.Send("Panel_MainUI", "ShowLeaderboard");
		Assert.Contains("social: achievements", Engine.Lines);
		Assert.Contains("social: score YOUR_LEADERBOARD_ID 6", Engine.Lines);
		World.Send("Panel_MainUI", "googlePlay");    // closes the menu
		World.Send("Panel_MainUI", "Logout");
		Assert.False(Social.localUser.authenticated);
		Engine.Lines.Clear();
		World.Send("Panel_MainUI", "googlePlay");    // signs in again and reports what was reached
		Engine.Run(0.6f);
		Assert.True(Singletons<GPGSManager>.GetInstance.bLogin);
		Assert.Contains("social: progress ACHIEVEMENT_ID_STAGE_20 100", Engine.Lines);
		Assert.DoesNotContain("social: progress ACHIEVEMENT_ID_STAGE_30 100", Engine.Lines);
		Assert.Contains("social: score LEADERBOARD_ID_TOTAL_STAR 6", Engine.Lines);
	}

	[Fact]
	public void LinksOpenTheirPageOrScene() {
		World.Load("Main");
		Vars.bgm = 1;
		World.Send("Panel_MainUI", "MoreGame");
		Assert.Contains(Engine.Lines, l => l.StartsWith("url: https://play.google.com/store/apps/dev"));
		World.Send("Panel_TopUI", "PororoTV");
		Assert.Contains(Engine.Lines, l => l.EndsWith("CheckApplication"));
		Program.Find("MenuManager").SendMessage("multi");
		Engine.Run(0.5f);
		Assert.Contains("scene MultiPlay is not in the build", Engine.Lines);
		while (Engine.invokes.Exists(i => i.method == "DelayReadyAD")) Engine.Step();    // Main asks for an ad,
		float answered = Time.time + 1f;    // answered a second later
		while (Time.time + Time.deltaTime < answered) Engine.Step();
		World.Send("Panel_MainUI", "Video");    // the ad SDK object goes before that frame
		Assert.Equal("Video", Application.loadedLevelName);
		Assert.Contains("webview: load http://www.video-host.example/video/animation01_05.mp4", Engine.Lines);
		Assert.Equal(0, Vars.bgm);
		Engine.Run(1.5f);    // the ad Main asked for is not answered here
		Engine.PressKey(KeyCode.Escape);
		Engine.Run(0.1f);
		Assert.Equal("Main", Application.loadedLevelName);
		Assert.Equal(1, Vars.bgm);
		Engine.Run(2.5f);
		Transform video = GameObject.Find("videoBtn").transform;
		Vector3 at = video.localPosition;
		Engine.Run(0.5f);
		Assert.NotEqual(at, video.localPosition);   // the button drifts
		World.Send("Panel_MainUI", "openAR");
		Assert.Equal("ARTest", Application.loadedLevelName);
	}

	[Fact]
	public void BannerShowsWithLevelUpAndHidesWhenItCloses() {
		World.Load("Main");
		World.Send("MenuManager", "levelUp");
		Assert.Contains("ad: banner show", Engine.Lines);
		World.Send("MenuManager", "closeLevelUp");
		Assert.Equal("ad: banner hide", Engine.Lines.FindLast(l => l.StartsWith("ad: banner")));
	}
}
