// Stand-in for the Unity engine: Application (scene loading through Engine, platform facts, quit, URLs).
using System;
using System.IO;

namespace UnityEngine {
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application {
		internal static string level = "";
		public static string loadedLevelName { get { return level; } }
		public static void LoadLevel(string name) { Engine.RequestScene(name, null); }
		public static AsyncOperation LoadLevelAsync(string name) { AsyncOperation op = new AsyncOperation(); Engine.RequestScene(name, op); return op; }

		public static bool Quitting { get; private set; }
		public static void Quit() { Quitting = true; Engine.Log("quit"); }
		public static void OpenURL(string url) { Engine.Log("url: " + url); }

		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static bool isEditor { get { return false; } }
		public static bool isPlaying { get { return true; } }
		public static bool isMobilePlatform { get { return true; } }
		public static SystemLanguage systemLanguage {
			get { SystemLanguage l; return Enum.TryParse(Environment.GetEnvironmentVariable("UNITY_LANGUAGE") ?? "Korean", out l) ? l : SystemLanguage.Korean; }
		}
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static int targetFrameRate = -1;
		public static bool runInBackground;

		static string dataDir;
		public static string persistentDataPath {
			get {
				if (dataDir == null) { dataDir = Path.Combine(Path.GetTempPath(), "unity-persistent"); Directory.CreateDirectory(dataDir); }
				return dataDir;
			}
		}
		public static string temporaryCachePath { get { return persistentDataPath; } }
		public static string dataPath { get { return AppContext.BaseDirectory; } }
	}
}
