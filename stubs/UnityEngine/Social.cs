// Stand-in for the Unity engine: Social and UnityEngine.SocialPlatforms. The local player signs in after a moment;
// reports and UIs print one line each and answer success.
using System;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.Impl;

namespace UnityEngine.SocialPlatforms
{
	public interface IUserProfile
	{
		string id { get; }
	}

	public interface ILocalUser : IUserProfile
	{
		void Authenticate(Action<bool> callback);
		bool authenticated { get; }
	}

}

namespace UnityEngine.SocialPlatforms.Impl
{
	public class LocalUser : ILocalUser
	{
		public bool authenticated { get; private set; }
		public string id => authenticated ? "local-player" : "0";
		// The local player is signed in half a second after asking, as a real sign-in takes a moment.
		public void Authenticate(Action<bool> callback)
		{
			if (authenticated) { if (callback != null) callback(true); return; }
			SignIn signIn = new GameObject("SignIn").AddComponent<SignIn>();
			Object.DontDestroyOnLoad(signIn.gameObject);
			signIn.answer = () => { authenticated = true; if (callback != null) callback(true); };
		}
		public void SetAuthenticated(bool value) { authenticated = value; }
	}

	internal class SignIn : MonoBehaviour
	{
		internal Action answer;
		void Start() { Invoke("Answer", 0.5f); }
		void Answer() { Destroy(gameObject); answer(); }
	}
}

namespace UnityEngine
{
	public static class Social
	{
		public static ILocalUser localUser { get; } = new LocalUser();
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Engine.Log("social: progress " + achievementID + " " + progress.ToString(System.Globalization.CultureInfo.InvariantCulture));
			if (callback != null) callback(true);
		}
		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			Engine.Log("social: score " + board + " " + score);
			if (callback != null) callback(true);
		}
		public static void ShowAchievementsUI() { Engine.Log("social: achievements"); }
		public static void ShowLeaderboardUI() { Engine.Log("social: leaderboard"); }
	}
}
