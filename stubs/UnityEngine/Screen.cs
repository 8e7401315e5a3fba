// Stand-in for the Unity engine: Screen (768x1280 portrait unless UNITY_SCREEN=WxH says otherwise).
using System;

namespace UnityEngine {
	public enum ScreenOrientation { Portrait = 1, AutoRotation = 5 }

	public static class Screen {
		static int[] size;
		static int[] Size {
			get {
				if (size == null) {
					string[] s = (Environment.GetEnvironmentVariable("UNITY_SCREEN") ?? "768x1280").Split('x');
					size = new[] { int.Parse(s[0]), int.Parse(s[1]) };
				}
				return size;
			}
		}
		public static int width { get { return Size[0]; } }
		public static int height { get { return Size[1]; } }
		public static ScreenOrientation orientation = ScreenOrientation.Portrait;
	}
}
