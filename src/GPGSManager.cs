/*
 * Google Play Games sign-in, achievements and leaderboard through Unity's Social API. The Title
 * and Main scenes reach it with Singletons<GPGSManager>.GetInstance; it is kept across scene loads
 * because GamePlay reports achievements through it too. bLogin turns true once sign-in succeeds.
 */
using UnityEngine;

public class GPGSManager : MonoBehaviour {

	public bool bLogin = false;

	void Awake () {
		DontDestroyOnLoad(gameObject);
	}

	public void InitializeGPGS () {
		Social.localUser.Authenticate((bool success) => {
			bLogin = success;
		});
	}

	public string GetUserIdGPGS () {
		return Social.localUser.id;
	}

	public void LogoutGPGS () {
		((UnityEngine.SocialPlatforms.Impl.LocalUser)Social.localUser).SetAuthenticated(false);
		bLogin = false;
	}

	// Unlocks an achievement (full progress).
	public void SetAchievement (string id) {
		Social.ReportProgress(id, 100.0, (bool success) => {
		});
	}

	public void SetLeaderboard (string id, int score) {
		Social.ReportScore(score, id, (bool success) => {
		});
	}

	public void ShowAchievements () {
		Social.ShowAchievementsUI();
	}

	public void ShowLeaderboard () {
		Social.ShowLeaderboardUI();
	}
}
