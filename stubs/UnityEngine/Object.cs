// Stand-in for the Unity engine: Object (base of every engine object), with Destroy, Instantiate and FindObjectOfType; ScriptableObject.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		static int nextId;
		int id = ++nextId;
		string objName = "";
		internal bool destroyed;

		public virtual string name { get { return objName; } set { objName = value; } }
		public int GetInstanceID() { return id; }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		static bool IsNull(Object o) { return (object)o == null || o.destroyed; }
		public static bool operator ==(Object a, Object b) {
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o) {
			if (o != null && !(o is Object)) return false;
			return this == (Object)o;
		}
		public override int GetHashCode() { return id; }

		public static void Destroy(Object o) { Destroy(o, 0f); }
		public static void Destroy(Object o, float t) { if (!IsNull(o)) Engine.destroyQueue.Add(new KeyValuePair<Object, float>(o, Time.time + t)); }
		public static void DontDestroyOnLoad(Object o) {
			GameObject g = o as GameObject ?? (o is Component ? ((Component)o).gameObject : null);
			if (g != null) g.transform.root.gameObject.keep = true;
		}

		public static Object FindObjectOfType(Type t) { return FindObjectsOfType(t).FirstOrDefault(); }
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }
		public static Object[] FindObjectsOfType(Type t) {
			var list = new List<Object>();
			foreach (GameObject g in Engine.objects.ToArray()) {
				if (!g.activeInHierarchy) continue;
				if (t.IsInstanceOfType(g)) list.Add(g);
				foreach (Component c in g.comps) if (t.IsInstanceOfType(c)) list.Add(c);
			}
			return list.ToArray();
		}

		public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original); }

		static readonly MethodInfo memberwise = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

		static Object Clone(Object original) {
			if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original is Component ? ((Component)original).gameObject : null);
			if (src == null) {
				Object copy = (Object)memberwise.Invoke(original, null);
				copy.id = ++nextId;
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject root = CloneTree(src, map);
			foreach (var pair in map.ToArray())
				if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
			root.name = src.name + "(Clone)";
			root.transform.localPosition = src.transform.localPosition; root.transform.localRotation = src.transform.localRotation;
			root.SetInScene(true);
			root.Activate();
			return (Object)map[original];
		}

		static GameObject CloneTree(GameObject src, Dictionary<object, object> map) {
			GameObject g = new GameObject(src.name, false);
			map[src] = g;
			map[src.transform] = g.transform;
			g.tag = src.tag; g.layer = src.layer; g.activeFlag = src.activeSelf;
			Transform t = g.transform, st = src.transform;
			t.localPosition = st.localPosition; t.localRotation = st.localRotation; t.localScale = st.localScale;
			foreach (Component c in src.comps) {
				if (c is Transform) continue;
				Component k = (Component)Activator.CreateInstance(c.GetType(), true);
				if (c is Behaviour) ((Behaviour)k).enabledFlag = ((Behaviour)c).enabledFlag;
				g.Attach(k);
				map[c] = k;
			}
			foreach (Transform ch in st.children) CloneTree(ch.gameObject, map).transform.SetParent(t, false);
			return g;
		}

		/// <summary>
		/// Every instance field, public or private, is copied except delegates; Unity's Instantiate
		/// copies only serialized fields, so other fields keep their initial values in a Unity
		/// clone.
		/// </summary>
		static void CopyFields(object from, object to, Dictionary<object, object> map) {
			for (Type t = from.GetType(); IsOuterType(t); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					f.SetValue(to, CloneValue(f.GetValue(from), map));
				}
			}
		}
		// stub types beyond the core ones (UILabel, AudioSource...) keep their own fields too
		static bool IsOuterType(Type t) {
			return t != null && t != typeof(object) && t != typeof(Object) && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(GameObject) && t != typeof(Transform);
		}

		static object CloneValue(object v, Dictionary<object, object> map) {
			if (v == null || v is string || v.GetType().IsValueType) return v;
			object mapped;
			if (map.TryGetValue(v, out mapped)) return mapped;
			if (v is Object) return v;
			Type t = v.GetType();
			if (v is Array) {
				Array a = (Array)((Array)v).Clone();
				map[v] = a;
				for (int i = 0; i < a.Length; i++) a.SetValue(CloneValue(a.GetValue(i), map), i);
				return a;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) {
				IList l = (IList)Activator.CreateInstance(t);
				map[v] = l;
				foreach (object e in (IList)v) l.Add(CloneValue(e, map));
				return l;
			}
			if (t.IsSerializable && t.Assembly != typeof(object).Assembly && !(t.Namespace ?? "").StartsWith("System")) {
				object c = memberwise.Invoke(v, null);
				map[v] = c;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					if (!typeof(Delegate).IsAssignableFrom(f.FieldType)) f.SetValue(c, CloneValue(f.GetValue(v), map));
				return c;
			}
			return v;
		}
	}

	public class ScriptableObject : Object {
		public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
		public static ScriptableObject CreateInstance(Type t) { ScriptableObject o = (ScriptableObject)Activator.CreateInstance(t, true); o.name = ""; return o; }
	}
}
