// Stand-in for the Unity engine: the host loop (frames, lifecycle calls, scenes, placeholders, log, input feeding).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		public static Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		public static List<string> Lines = new List<string>();
		public static bool Rethrow;   // tests may ask for exceptions from game code to be thrown instead of logged
		public static List<Vector2> ExtraTouches = new List<Vector2>();   // touches 1.. while the pointer is down (pinch)

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Behaviour> behaviours = new List<Behaviour>();
		internal static List<Coroutine> routines = new List<Coroutine>();
		internal static List<Invocation> invokes = new List<Invocation>();
		internal static List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		internal static List<GameObject> prefabs = new List<GameObject>();
		internal static bool suspend, inFrame;
		static string pendingScene;
		static AsyncOperation pendingOp;

		internal class Invocation { public MonoBehaviour owner; public string method; public float at, repeat; }

		static string prefsPath;
		public static string PrefsPath {
			get { return prefsPath ?? (prefsPath = Environment.GetEnvironmentVariable("UNITY_PREFS") ?? "playerprefs.txt"); }
			set { prefsPath = value; PlayerPrefs.loaded = null; }
		}

		public static void Log(string line) { Console.WriteLine(line); Lines.Add(line); }

		public static GameObject NewPrefab(string name) { GameObject g = new GameObject(name, false); prefabs.Add(g); return g; }
		public static IEnumerable<GameObject> Roots() { return objects.Where(g => g.transform.parent == null).ToArray(); }

		public static void SetPointer(float x, float y, bool down) { Input.queue.Enqueue(new Vector3(x, y, down ? 1 : 0)); }
		public static void PressKey(KeyCode k) { Input.pendingKeys.Add(k); }

		// ---- scenes
		public static void LoadScene(string name) {
			if (!Scenes.ContainsKey(name)) { Log("scene " + name + " is not in the build"); return; }
			DestroyDue();   // as a frame's end does
			foreach (GameObject g in Roots()) if (!g.keep) DestroyNow(g);
			destroyQueue.RemoveAll(p => !p.Key);
			prefabs.Clear();
			routines.RemoveAll(r => !r.owner);
			invokes.RemoveAll(i => !i.owner);
			Application.level = name;
			Log("scene: " + name);
			suspend = true;
			try { Scenes[name](); Placeholders(); }
			finally { suspend = false; }
			foreach (GameObject g in Roots()) g.Activate();
		}

		internal static void RequestScene(string name, AsyncOperation op) {
			if (!Scenes.ContainsKey(name)) { Log("scene " + name + " is not in the build"); if (op != null) { op.isDone = true; op.progress = 1; } return; }
			// A plain load outside a frame happens at once. A load asked for inside a frame, or
			// any async request, waits until the end of the current Step, or of the next one when
			// no frame is running. Unity never finishes a load within the call.
			if (!inFrame && op == null) { LoadScene(name); return; }
			pendingScene = name; pendingOp = op;
		}

		/// <summary>
		/// After a scene builds, null serialized fields of game scripts are filled in: strings
		/// become empty and one-dimensional arrays and Lists become empty, much as Unity's
		/// serializer does. Fields of engine object types instead get blank objects named after the
		/// field, where Unity leaves an unassigned reference null. GameObjects and components go on
		/// a new child of a "(placeholders)" root, which is kept across loads when the script's
		/// root is. GameObject and component fields of prefab scripts, and fields typed exactly
		/// Component, Behaviour or MonoBehaviour, stay null.
		/// </summary>
		static void Placeholders() {
			GameObject holder = null, keptHolder = null;
			var stubs = typeof(Object).Assembly;
			var all = behaviours.Concat(prefabs.SelectMany(p => p.Tree(true)).SelectMany(g => g.comps.OfType<Behaviour>()));
			foreach (Behaviour b in all.ToArray()) {
				if (!(b is MonoBehaviour) || b.GetType().Assembly == stubs || b.destroyed) continue;
				bool prefab = !b.gameObject.inScene;
				for (Type t = b.GetType(); t != null && t.Assembly != stubs; t = t.BaseType) {
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						if (!(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.IsInitOnly || f.IsNotSerialized || f.GetValue(b) != null) continue;
						Type ft = f.FieldType;
						object v = null;
						if (ft == typeof(string)) v = "";
						else if (ft.IsArray && ft.GetArrayRank() == 1) v = Array.CreateInstance(ft.GetElementType(), 0);
						else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) v = Activator.CreateInstance(ft);
						else if (ft.Assembly == stubs && typeof(Object).IsAssignableFrom(ft) && !ft.IsAbstract) {
							if (ft == typeof(GameObject) || typeof(Component).IsAssignableFrom(ft)) {
								if (prefab || ft == typeof(Component) || ft == typeof(Behaviour) || ft == typeof(MonoBehaviour)) continue;
								bool kept = b.transform.root.gameObject.keep;
								GameObject h = kept ? keptHolder : holder;
								if (h == null) {
									h = new GameObject("(placeholders)");
									if (kept) { h.keep = true; keptHolder = h; } else holder = h;
								}
								GameObject g = new GameObject(f.Name);
								g.transform.SetParent(h.transform, false);
								v = ft == typeof(GameObject) ? g : ft == typeof(Transform) ? g.transform : (object)g.AddComponent(ft);
							} else {
								ConstructorInfo c = ft.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
								Object o = (Object)(c != null ? c.Invoke(null) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(ft));
								o.name = f.Name;
								v = o;
							}
						}
						if (v != null) f.SetValue(b, v);
					}
				}
			}
		}

		// ---- frames
		public static void Run(float seconds) { int n = (int)Math.Round(seconds / 0.02); for (int i = 0; i < n; i++) Step(); }

		public static void Step() {
			inFrame = true;
			try {
				Time.Advance();
				Input.NextFrame();
				Starts();
				// FixedUpdate runs exactly once per Step, before Update; Unity runs it zero or
				// more times per frame to keep a fixed timestep.
				Pass("FixedUpdate");
				Starts();
				Pass("Update");
				foreach (Coroutine c in routines.ToArray()) if (Alive(c) && c.Ready(false)) c.Advance();
				foreach (Invocation i in invokes.ToArray()) {
					if (!i.owner) { invokes.Remove(i); continue; }
					if (Time.time < i.at - 0.0001f || !invokes.Contains(i)) continue;
					if (i.repeat < 0) invokes.Remove(i); else i.at += Math.Max(i.repeat, 0.0001f);
					CallWith(i.owner, i.method, null, true);
				}
				Pass("LateUpdate");
				foreach (Coroutine c in routines.ToArray()) if (Alive(c) && c.Ready(true)) c.Advance();
				DestroyDue();
			} finally { inFrame = false; }
			if (pendingScene != null) {
				string s = pendingScene; AsyncOperation op = pendingOp;
				pendingScene = null; pendingOp = null;
				LoadScene(s);
				if (op != null) { op.progress = 1; op.isDone = true; }
			}
		}

		static bool Alive(Coroutine c) {
			if (c.done) return false;
			if (!c.owner || !c.owner.gameObject.Live) { c.Stop(); return false; }
			return true;
		}

		static void Starts() {
			foreach (Behaviour b in behaviours.ToArray())
				if (!b.started && b.awakened && b.enabledFlag && !b.destroyed && b.gameObject.Live) { b.started = true; Call(b, "Start"); }
		}

		static void Pass(string method) {
			foreach (Behaviour b in behaviours.ToArray())
				if (b.started && b.enabledFlag && !b.destroyed && b.gameObject.Live && Find(b.GetType(), method, 0) != null) Call(b, method);
		}

		// ---- destroy
		static void DestroyDue() {
			while (true) {
				var due = destroyQueue.Where(p => Time.time >= p.Value - 0.0001f).ToList();
				if (due.Count == 0) break;
				destroyQueue.RemoveAll(p => due.Contains(p));
				foreach (var p in due) DestroyNow(p.Key);
			}
		}

		internal static void DestroyNow(Object o) {
			if (!o) return;
			GameObject g = o as GameObject;
			if (g != null) {
				if (g.Live) g.Deactivate();
				if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
				Tear(g);
				return;
			}
			Component c = o as Component;
			if (c is Transform) { Log("log: error: Can't destroy Transform component of '" + c.name + "'."); return; }
			if (c != null) {
				Behaviour b = c as Behaviour;
				if (b != null && b.enableCalled) { b.enableCalled = false; Call(b, "OnDisable"); }
				if (b != null && b.awakened) Call(b, "OnDestroy");
				Drop(c);
				return;
			}
			o.destroyed = true;
		}

		static void Tear(GameObject g) {
			foreach (Component c in g.comps.ToArray()) if (c is Behaviour && ((Behaviour)c).awakened && !c.destroyed) Call((Behaviour)c, "OnDestroy");
			foreach (Transform ch in g.transform.children.ToArray()) Tear(ch.gameObject);
			foreach (Component c in g.comps.ToArray()) Drop(c);
			if (g.inScene) objects.Remove(g);
			g.destroyed = true;
		}

		static void Drop(Component c) {
			if (c.destroyed) return;
			c.gameObject.comps.Remove(c);
			if (c is Behaviour) behaviours.Remove((Behaviour)c);
			if (c is MonoBehaviour) { routines.RemoveAll(r => ReferenceEquals(r.owner, c)); invokes.RemoveAll(i => ReferenceEquals(i.owner, c)); }
			c.destroyed = true;
		}

		// ---- calls by name
		static readonly Dictionary<Type, Dictionary<string, MethodInfo[]>> cache = new Dictionary<Type, Dictionary<string, MethodInfo[]>>();

		static MethodInfo[] Methods(Type type, string name) {
			Dictionary<string, MethodInfo[]> d;
			if (!cache.TryGetValue(type, out d)) cache[type] = d = new Dictionary<string, MethodInfo[]>();
			MethodInfo[] m;
			if (!d.TryGetValue(name, out m)) {
				var list = new List<MethodInfo>();
				for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
					foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (mi.Name == name && mi.GetParameters().Length <= 1 && !mi.IsGenericMethodDefinition && !list.Any(x => x.GetBaseDefinition() == mi.GetBaseDefinition() && x.GetParameters().Length == mi.GetParameters().Length)) list.Add(mi);
				d[name] = m = list.ToArray();
			}
			return m;
		}
		static MethodInfo Find(Type type, string name, int args) { return Methods(type, name).FirstOrDefault(m => m.GetParameters().Length == args); }

		internal static void Call(Behaviour b, string method) {
			MethodInfo m = Find(b.GetType(), method, 0);
			if (m != null) Invoke(b, m, null);
		}

		// calls method with value (or none); returns its result; false when there is no such method
		internal static object CallWith(MonoBehaviour b, string method, object value, bool logMissing) {
			MethodInfo[] ms = Methods(b.GetType(), method);
			MethodInfo one = ms.FirstOrDefault(m => m.GetParameters().Length == 1 && value != null && m.GetParameters()[0].ParameterType.IsInstanceOfType(value))
				?? ms.FirstOrDefault(m => m.GetParameters().Length == 1), none = ms.FirstOrDefault(m => m.GetParameters().Length == 0);
			if (one == null && none == null) {
				if (logMissing) Log("log: error: Trying to Invoke method: " + b.GetType().Name + "." + method + " couldn't be called.");
				return false;
			}
			if (one != null && (value != null || none == null)) {
				Type pt = one.GetParameters()[0].ParameterType;
				object arg = value;
				if (arg == null) { if (pt.IsValueType) arg = Activator.CreateInstance(pt); }
				else if (!pt.IsInstanceOfType(arg)) {
					try { arg = pt.IsEnum ? Enum.Parse(pt, arg.ToString()) : Convert.ChangeType(arg, pt, System.Globalization.CultureInfo.InvariantCulture); }
					catch (Exception) { if (none == null) { Log("log: error: SendMessage " + method + ": wrong argument " + value); return true; } arg = null; one = null; }
				}
				if (one != null) return Invoke(b, one, new[] { arg }) ?? true;
			}
			return Invoke(b, none, null) ?? true;
		}

		static object Invoke(Behaviour b, MethodInfo m, object[] args) {
			object r;
			try { r = m.Invoke(b, args); }
			catch (TargetInvocationException e) { Report(e.InnerException); return null; }
			if (r is IEnumerator && b is MonoBehaviour && m.ReturnType == typeof(IEnumerator) && args == null && m.Name == "Start") StartRoutine((MonoBehaviour)b, (IEnumerator)r);
			return r;
		}

		internal static void Report(Exception e) {
			if (Rethrow) System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e).Throw();
			string at = (e.StackTrace ?? "").Split('\n').Select(l => l.Trim()).FirstOrDefault(l => l.Length > 0) ?? "";
			Log("log: exception: " + e.GetType().Name + ": " + e.Message + " " + at);
		}

		// SendMessage to every MonoBehaviour of an active object; true when one received it
		internal static bool Send(GameObject g, string method, object value) {
			if (!g || !g.activeInHierarchy) return false;
			bool any = false;
			foreach (Component c in g.comps.ToArray()) {
				MonoBehaviour b = c as MonoBehaviour;
				if (b == null || b.destroyed || Methods(b.GetType(), method).Length == 0) continue;
				any = true;
				object r = CallWith(b, method, value, false);
				if (r is IEnumerator) StartRoutine(b, (IEnumerator)r);
			}
			return any;
		}

		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator it) {
			Coroutine c = new Coroutine { owner = owner, it = it };
			if (!owner.gameObject.Live) { Log("log: error: Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!"); c.done = true; return c; }
			routines.Add(c);
			c.Advance();
			return c;
		}
	}
}
