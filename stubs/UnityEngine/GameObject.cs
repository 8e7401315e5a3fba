// Stand-in for the Unity engine: GameObject (components, activation, messages, Find), LayerMask, SendMessageOptions.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

	// layer names: Unity's built-in ones, and any other name gets the next free user layer (8..31)
	public struct LayerMask {
		static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };
		public static int NameToLayer(string name) {
			int i = names.IndexOf(name);
			// Unity gives -1 for any name not defined among the project's layers; here -1 comes
			// only for a null name or once 32 names are listed.
			if (i < 0 && names.Count < 32 && !string.IsNullOrEmpty(name)) { names.Add(name); i = names.Count - 1; }
			return i;
		}
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> comps = new List<Component>();
		internal bool activeFlag = true, inScene, keep;
		readonly Transform trans;
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, true) { }
		internal GameObject(string name, bool scene) {
			this.name = name;
			trans = new Transform();
			Attach(trans);
			if (scene) SetInScene(true);
		}

		public Transform transform { get { return trans; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeFlag; } }
		public bool activeInHierarchy { get { return activeFlag && (trans.parent == null || trans.parent.gameObject.activeInHierarchy); } }
		internal bool Live { get { return inScene && !destroyed && activeInHierarchy; } }
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

		public void SetActive(bool value) {
			if (destroyed || value == activeFlag) return;
			bool was = Live;
			activeFlag = value;
			if (was && !Live) Deactivate();
			else if (!was && Live) Activate();
		}

		internal void Attach(Component c) {
			c.go = this;
			comps.Add(c);
			if (c is Behaviour && inScene) Engine.behaviours.Add((Behaviour)c);
		}

		internal void SetInScene(bool scene) {
			if (inScene != scene) {
				inScene = scene;
				if (scene) Engine.objects.Add(this); else Engine.objects.Remove(this);
				foreach (Component c in comps)
					if (c is Behaviour) { if (scene) Engine.behaviours.Add((Behaviour)c); else Engine.behaviours.Remove((Behaviour)c); }
			}
			foreach (Transform c in trans.children) c.gameObject.SetInScene(scene);
		}

		// Awake / OnEnable for this object and its active children
		internal void Activate() {
			if (!Live || Engine.suspend) return;
			foreach (Component c in comps.ToArray()) {
				Behaviour b = c as Behaviour;
				if (b == null || b.destroyed) continue;
				if (!b.awakened) { b.awakened = true; Engine.Call(b, "Awake"); }
				if (b.enabledFlag && !b.enableCalled && Live && !b.destroyed) { b.enableCalled = true; Engine.Call(b, "OnEnable"); }
			}
			foreach (Transform ch in trans.children.ToArray()) if (Live) ch.gameObject.Activate();
		}

		internal void Deactivate() {
			foreach (Component c in comps.ToArray()) {
				Behaviour b = c as Behaviour;
				if (b == null) continue;
				if (b.enableCalled) { b.enableCalled = false; Engine.Call(b, "OnDisable"); }
				if (b is MonoBehaviour) ((MonoBehaviour)b).StopAllCoroutines();
			}
			foreach (Transform ch in trans.children.ToArray()) ch.gameObject.Deactivate();
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type t) {
			Component c = (Component)Activator.CreateInstance(t, true);
			Attach(c);
			if (c is Behaviour && Live && !Engine.suspend) {
				Behaviour b = (Behaviour)c;
				b.awakened = true; Engine.Call(b, "Awake");
				if (b.enabledFlag && !b.enableCalled && Live && !b.destroyed) { b.enableCalled = true; Engine.Call(b, "OnEnable"); }
			}
			return c;
		}

		public T GetComponent<T>() { return comps.OfType<T>().FirstOrDefault(); }
		public Component GetComponent(Type t) { return comps.FirstOrDefault(c => t.IsInstanceOfType(c)); }
		public T[] GetComponents<T>() { return comps.OfType<T>().ToArray(); }
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return Tree(includeInactive).SelectMany(g => g.comps.OfType<T>()).ToArray(); }
		internal IEnumerable<GameObject> Tree(bool includeInactive) {
			if (!includeInactive && !activeInHierarchy) yield break;
			yield return this;
			foreach (Transform ch in trans.children.ToArray())
				foreach (GameObject g in ch.gameObject.Tree(includeInactive)) yield return g;
		}

		public void SendMessage(string method) { SendMessage(method, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string method, object value) { SendMessage(method, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string method, SendMessageOptions options) { SendMessage(method, null, options); }
		public void SendMessage(string method, object value, SendMessageOptions options) {
			if (!Engine.Send(this, method, value) && options == SendMessageOptions.RequireReceiver)
				Engine.Log("log: error: SendMessage " + method + " has no receiver on " + name);
		}

		public static GameObject Find(string name) {
			bool rooted = name.StartsWith("/");
			string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
			foreach (GameObject g in Engine.objects.ToArray()) {
				if (g.name != parts[0] || !g.activeInHierarchy || (rooted && g.trans.parent != null)) continue;
				if (parts.Length == 1) return g;
				Transform t = g.trans.Find(parts[1]);
				if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
			}
			return null;
		}
	}
}
