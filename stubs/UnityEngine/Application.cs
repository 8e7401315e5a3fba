// Stand-in for the Unity engine: Application (scene loading through Engine, platform facts, quit, URLs).
using System;

namespace UnityEngine {
	public static class Application {
		internal static string level = "";
		public static string loadedLevelName { get { return level; } }
		public static void LoadLevel(string name) { Engine.RequestScene(name, null); }
		public static AsyncOperation LoadLevelAsync(string name) { AsyncOperation op = new AsyncOperation(); Engine.RequestScene(name, op); return op; }

		public static void Quit() { Engine.Log("quit"); }
		public static void OpenURL(string url) { Engine.Log("url: " + url); }

		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static SystemLanguage systemLanguage {
			// Taken from UNITY_LANGUAGE, else Korean; Unity reports the system's language.
			get { SystemLanguage l; return Enum.TryParse(Environment.GetEnvironmentVariable("UNITY_LANGUAGE") ?? "Korean", out l) ? l : SystemLanguage.Korean; }
		}
	}
}
