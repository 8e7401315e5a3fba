// Stand-in for the Unity engine: Input (pointer, touches and keys fed by Engine.SetPointer / PressKey).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public enum KeyCode { None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow, Menu = 319, Mouse0 = 323, Mouse1, Mouse2 }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch {
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public int tapCount { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input {
		internal static readonly Queue<Vector3> queue = new Queue<Vector3>();
		internal static readonly HashSet<KeyCode> pendingKeys = new HashSet<KeyCode>();
		static HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();
		static Vector3 pos, lastPos;
		static bool held, down, up;

		internal static void NextFrame() {
			down = up = false;
			lastPos = pos;
			if (queue.Count > 0) {
				Vector3 s = queue.Dequeue();
				bool d = s.z > 0;
				pos = new Vector3(s.x, s.y, 0);
				down = d && !held; up = !d && held; held = d;
			}
			keysUp = keysDown;
			keysDown = new HashSet<KeyCode>(pendingKeys);
			pendingKeys.Clear();
		}

		public static Vector3 mousePosition { get { return pos; } }
		public static bool GetMouseButton(int b) { return b == 0 && held; }
		public static bool GetMouseButtonDown(int b) { return b == 0 && down; }
		public static bool GetMouseButtonUp(int b) { return b == 0 && up; }
		public static bool GetKeyDown(KeyCode k) { return keysDown.Contains(k); }
		public static bool GetKey(KeyCode k) { return keysDown.Contains(k); }
		public static bool GetKeyUp(KeyCode k) { return keysUp.Contains(k); }
		public static bool anyKeyDown { get { return keysDown.Count > 0 || down; } }
		public static bool multiTouchEnabled = true;

		public static Touch[] touches {
			get {
				if (!held && !up) return new Touch[0];
				var list = new List<Touch> { new Touch { position = pos, deltaPosition = pos - lastPos, deltaTime = Time.deltaTime, tapCount = 1,
					phase = down ? TouchPhase.Began : up ? TouchPhase.Ended : pos != lastPos ? TouchPhase.Moved : TouchPhase.Stationary } };
				if (held) list.AddRange(Engine.ExtraTouches.Select((p, i) => new Touch { fingerId = i + 1, position = p, tapCount = 1, phase = TouchPhase.Moved }));
				return list.ToArray();
			}
		}
		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int i) { return touches[i]; }
	}
}
