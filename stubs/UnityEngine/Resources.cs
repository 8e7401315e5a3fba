// Stand-in for the Unity engine: Resources.Load (files under <app dir>/Resources).
using System;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public static class Resources {
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		public static Object Load(string path, Type type) {
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
			string name = Path.GetFileName(path);
			if (!Directory.Exists(dir)) return null;
			string file = Directory.GetFiles(dir).Where(f => Path.GetFileNameWithoutExtension(f) == name).OrderBy(f => f).FirstOrDefault();
			if (file == null) return null;
			Object o;
			// Unity loads any asset's data; here only TextAsset reads the file, and prefabs give
			// null.
			if (type == typeof(Object) || type == typeof(TextAsset)) o = new TextAsset(File.ReadAllBytes(file));
			else if (typeof(Object).IsAssignableFrom(type) && !typeof(Component).IsAssignableFrom(type) && type != typeof(GameObject)) o = (Object)Activator.CreateInstance(type, true);
			else return null;
			o.name = name;
			return o;
		}
	}
}
