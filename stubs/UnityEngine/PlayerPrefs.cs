// Stand-in for the Unity engine: PlayerPrefs, kept in the file Engine.PrefsPath (read lazily, written on every change).
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public static class PlayerPrefs {
		internal static Dictionary<string, object> loaded;

		static Dictionary<string, object> Data {
			get {
				if (loaded != null) return loaded;
				loaded = new Dictionary<string, object>();
				if (File.Exists(Engine.PrefsPath))
					foreach (string line in File.ReadAllLines(Engine.PrefsPath)) {
						string[] p = line.Split('\t');
						if (p.Length != 3) continue;
						string key = Unescape(p[1]), v = Unescape(p[2]);
						loaded[key] = p[0] == "i" ? int.Parse(v, CultureInfo.InvariantCulture) : (object)v;
					}
				return loaded;
			}
		}
		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
		static string Unescape(string s) {
			var b = new System.Text.StringBuilder();
			for (int i = 0; i < s.Length; i++) {
				if (s[i] != '\\' || i + 1 == s.Length) { b.Append(s[i]); continue; }
				char c = s[++i];
				b.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
			}
			return b.ToString();
		}

		/// <summary>
		/// Every set rewrites the whole file; Unity keeps changes in memory until Save or quit.
		/// </summary>
		static void Set(string key, object v) { Data[key] = v; Save(); }
		public static void Save() {
			File.WriteAllLines(Engine.PrefsPath, Data.Select(p => (p.Value is int ? "i" : "s") + "\t" + Escape(p.Key) + "\t" + Escape(p.Value.ToString())));
		}

		public static void SetInt(string key, int v) { Set(key, v); }
		public static void SetString(string key, string v) { Set(key, v ?? ""); }
		public static int GetInt(string key, int def = 0) { object v; return Data.TryGetValue(key, out v) && v is int ? (int)v : def; }
		public static string GetString(string key, string def = "") { object v; return Data.TryGetValue(key, out v) && v is string ? (string)v : def; }
		public static void DeleteAll() { Data.Clear(); Save(); }
	}
}
