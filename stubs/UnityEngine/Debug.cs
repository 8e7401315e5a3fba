// Stand-in for the Unity engine: Debug (lines go to Engine.Log with the prefix "log: ").
namespace UnityEngine {
	public static class Debug {
		public static void Log(object message) { Engine.Log("log: " + message); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogWarning(object message) { Engine.Log("log: warning: " + message); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogError(object message) { Engine.Log("log: error: " + message); }
		public static void LogError(object message, Object context) { LogError(message); }
		public static void LogException(System.Exception e) { Engine.Log("log: exception: " + e.Message); }
		public static void LogFormat(string format, params object[] args) { Log(string.Format(format, args)); }
	}
}
