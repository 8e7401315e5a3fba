// Title start-up, saved state, sound.
using UnityEngine;
using Xunit;

public class TitleTests {

	[Fact]
	public void StartUpLoadsEverySavedKeyAndReachesMain() {
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetInt("clearStage", 3);
		PlayerPrefs.SetString("getScore", "0,100,200,300,");
		// getStar lists per-stage stars after a leading 0, so totalStar is 3+2+1 = 6; score[2] and
		// star[3] index those lists by stage.
		PlayerPrefs.SetString("getStar", "0,3,2,1,");
		PlayerPrefs.SetInt("myGold", 42);
		PlayerPrefs.SetInt("myItem_2", 7);
		PlayerPrefs.SetInt("snd", 0);
		World.Load("Title", false);
		Assert.Equal(3, Vars.clearStage);
		Assert.Equal(200, Vars.score[2]);
		Assert.Equal(1, Vars.star[3]);
		Assert.Equal(6, Vars.totalStar);
		Assert.Equal(42, Vars.myGold);
		Assert.Equal(7, Vars.myItem_2);
		Assert.Equal(0, Vars.snd);
		Engine.Run(1);
		Assert.Equal("Main", Application.loadedLevelName);
		// Vars is static, so sound is switched back on for the tests that follow.
		Vars.snd = 1;
	}

	[Fact]
	public void ANewDayFreesTheRoulette() {
		PlayerPrefs.DeleteAll();
		// A saved date long past makes Init count today as a new day and reset the spin; the
		// second Init runs on the same day and keeps 3.
		PlayerPrefs.SetString("date", "20000101");
		PlayerPrefs.SetInt("dailyEvent", 3);
		Singleton<LoadVars>.Instance.Init();
		Assert.Equal(0, Vars.dailyEvent);
		PlayerPrefs.SetInt("dailyEvent", 3);
		Singleton<LoadVars>.Instance.Init();
		Assert.Equal(3, Vars.dailyEvent);     // same day: still spun
	}

	[Fact]
	public void EscapeOpensAndClosesTheExitPopupWhileSigningIn() {
		// Signed out, so Title is still signing in when Escape is pressed; Main still loads after
		// the popup has been opened and closed.
		if( Singletons<GPGSManager>.GetInstance != null ) Singletons<GPGSManager>.GetInstance.LogoutGPGS();
		World.Load("Title");
		GameObject exit = Program.Find("TitleManager/Panel_exit");
		Engine.PressKey(KeyCode.Escape);
		Engine.Step();
		Assert.True(exit.activeSelf);
		Engine.PressKey(KeyCode.Escape);
		Engine.Step();
		Assert.False(exit.activeSelf);
		Assert.Equal("Title", Application.loadedLevelName);
		Engine.Run(0.5f);
		Assert.Equal("Main", Application.loadedLevelName);
	}

	[Fact]
	public void AudioObeysTheSoundAndMusicSwitches() {
		World.Load("Title");
		AudioManager audio = Singleton<AudioManager>.Instance;
		Assert.Equal("snd_btn", Vars.sound.getSnd("snd_btn").name);
		Vars.snd = 0;
		// With snd 0 Play returns null and plays nothing; with snd 1 it returns non-null and
		// AudioCount grows by one.
		Assert.Null(audio.Play(Vars.sound.getSnd("snd_btn")));
		Vars.snd = 1;
		int playing = audio.AudioCount();
		Assert.NotNull(audio.Play(Vars.sound.getSnd("snd_btn")));
		Assert.Equal(playing + 1, audio.AudioCount());
		audio.PlayMusic(Vars.sound.getSnd("bgm_main"), 0.5f);
		Engine.Lines.Clear();
		Vars.bgm = 0;
		Engine.Step();
		Vars.bgm = 1;
		Engine.Step();
		Assert.Contains("audio: bgm_main 0.5", Engine.Lines);   // stopped at bgm 0, back at 1
	}
}
