// Stand-in for the Unity engine: Time (fixed 0.02 s frames driven by Engine.Step).
namespace UnityEngine {
	public static class Time {
		public static float time { get; private set; }
		public static float unscaledTime { get; private set; }
		public static float deltaTime { get { return 0.02f * timeScale; } }
		public static float fixedDeltaTime = 0.02f;
		public static float timeScale = 1f;
		public static int frameCount { get; private set; }

		internal static void Advance() { frameCount++; time += deltaTime; unscaledTime += 0.02f; }
	}
}
