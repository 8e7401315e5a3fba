// Stand-in for the Unity engine: Time (fixed 0.02 s frames driven by Engine.Step).
namespace UnityEngine {
	public static class Time {
		public static float time { get; private set; }
		public static float deltaTime { get { return 0.02f; } }
		internal static int frameCount { get; private set; }

		internal static void Advance() { frameCount++; time += deltaTime; }
	}
}
