// Stand-in for the Unity engine: Input (pointer, touches and keys fed by Engine.SetPointer / PressKey).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public enum KeyCode { Escape = 27, A = 97, S = 115 }

	public struct Touch {
		public Vector2 position { get; set; }
	}

	public static class Input {
		internal static readonly Queue<Vector3> queue = new Queue<Vector3>();
		internal static readonly HashSet<KeyCode> pendingKeys = new HashSet<KeyCode>();
		static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		static Vector3 pos;
		static bool held, down, up;

		internal static void NextFrame() {
			down = up = false;
			if (queue.Count > 0) {
				Vector3 s = queue.Dequeue();
				bool d = s.z > 0;
				pos = new Vector3(s.x, s.y, 0);
				down = d && !held; up = !d && held; held = d;
			}
			keysDown = new HashSet<KeyCode>(pendingKeys);
			pendingKeys.Clear();
		}

		public static Vector3 mousePosition { get { return pos; } }
		/// <summary>
		/// Only button 0 can be down in this stub; Unity also reports buttons 1 and 2.
		/// </summary>
		public static bool GetMouseButton(int b) { return b == 0 && held; }
		public static bool GetMouseButtonDown(int b) { return b == 0 && down; }
		public static bool GetMouseButtonUp(int b) { return b == 0 && up; }
		public static bool GetKeyDown(KeyCode k) { return keysDown.Contains(k); }

		public static Touch[] touches {
			get {
				if (!held && !up) return new Touch[0];
				var list = new List<Touch> { new Touch { position = pos } };
				if (held) list.AddRange(Engine.ExtraTouches.Select(p => new Touch { position = p }));
				return list.ToArray();
			}
		}
		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int i) { return touches[i]; }
	}
}
