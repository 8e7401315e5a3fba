// Stand-in for the Unity engine: Social and UnityEngine.SocialPlatforms. The local player signs in at once;
// reports and UIs print one line each and answer success.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public enum UserState { Online = 0, OnlineAndAway = 1, OnlineAndBusy = 2, Offline = 3, Playing = 4 }

	public interface IUserProfile
	{
		string userName { get; }
		string id { get; }
		bool isFriend { get; }
		UserState state { get; }
	}

	public interface ILocalUser : IUserProfile
	{
		void Authenticate(Action<bool> callback);
		void Authenticate(Action<bool, string> callback);
		bool authenticated { get; }
		bool underage { get; }
	}

	public class LocalUser : ILocalUser
	{
		public bool authenticated { get; set; }
		public string id => authenticated ? "local-player" : "0";
		public string userName => authenticated ? "Local Player" : "Uninitialized";
		public bool isFriend => false;
		public bool underage => false;
		public UserState state => authenticated ? UserState.Online : UserState.Offline;
		public void Authenticate(Action<bool> callback) { authenticated = true; if (callback != null) callback(true); }
		public void Authenticate(Action<bool, string> callback) { authenticated = true; if (callback != null) callback(true, null); }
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
