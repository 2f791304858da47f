// Stand-in for the Unity engine's PlayerPrefs (kept in PlayerPrefs.txt in Application.persistentDataPath,
// one `KEY=TYPE:VALUE` a line) and Resources.Load (files beside the program, else the prefabs of src/Scenes).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine.StandIn;

namespace UnityEngine {
	/// <summary>
	/// Only the int accessors, HasKey and Save exist here, unlike Unity, which also has float and
	/// string getters and setters and DeleteKey and DeleteAll; float and string entries read from
	/// the file can be held but GetInt returns the default for them.
	/// </summary>
	public sealed class PlayerPrefs {
		static Dictionary<string, object> store;
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		static Dictionary<string, object> Store {
			get {
				if (store != null) return store;
				store = new Dictionary<string, object>();
				try {
					if (File.Exists(FilePath))
						foreach (string line in File.ReadAllLines(FilePath)) {
							int eq = line.IndexOf('='), colon = eq < 0 ? -1 : line.IndexOf(':', eq);
							if (colon != eq + 2) continue;
							string key = Unescape(line.Substring(0, eq)), val = line.Substring(colon + 1);
							char type = line[eq + 1];
							if (type == 'i') store[key] = int.Parse(val, CultureInfo.InvariantCulture);
							else if (type == 'f') store[key] = float.Parse(val, CultureInfo.InvariantCulture);
							else store[key] = Unescape(val);
						}
				} catch (Exception e) { Debug.LogError("PlayerPrefs: " + e.Message); }
				return store;
			}
		}
		internal static void Unload() { store = null; }
		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\n", "\\n").Replace("\r", "\\r").Replace("=", "\\e"); }
		static string Unescape(string s) {
			StringBuilder b = new StringBuilder();
			for (int i = 0; i < s.Length; i++) {
				if (s[i] != '\\' || i + 1 == s.Length) { b.Append(s[i]); continue; }
				char c = s[++i];
				b.Append(c == 'n' ? '\n' : c == 'r' ? '\r' : c == 'e' ? '=' : c);
			}
			return b.ToString();
		}
		static string Text(object v) { return v is float ? ((float)v).ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(v, CultureInfo.InvariantCulture); }

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { object v; return Store.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static void SetInt(string key, int value) { Store[key] = value; }
		public static bool HasKey(string key) { return Store.ContainsKey(key); }
		public static void Save() {
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> kv in Store)
				lines.Add(Escape(kv.Key) + "=" + (kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + ":" + (kv.Value is string ? Escape((string)kv.Value) : Text(kv.Value)));
			lines.Sort(StringComparer.Ordinal);
			try {
				Directory.CreateDirectory(Application.persistentDataPath);
				File.WriteAllLines(FilePath, lines);
			} catch (Exception e) { Debug.LogError("PlayerPrefs.Save: " + e.Message); }
		}
		internal static List<string> Lines() {
			List<string> keys = new List<string>(Store.Keys);
			keys.Sort(StringComparer.Ordinal);
			return keys.ConvertAll(k => k + "=" + Text(Store[k]));
		}
	}

	public sealed class Resources {
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		public static Object Load(string path) { return Load(path, null); }
		public static Object Load(string path, Type systemTypeInstance) {
			Type want = systemTypeInstance ?? typeof(Object);
			string key = path + "|" + want.FullName;
			Object o;
			if (loaded.TryGetValue(key, out o) && o) return o;
			o = Find(path, want);
			if (o) loaded[key] = o;
			return o;
		}
		static Object Find(string path, Type want) {
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			string name = Path.GetFileName(path);
			if (want.IsAssignableFrom(typeof(TextAsset)))
				foreach (string ext in new string[] { ".xml", ".txt" })
					if (File.Exists(file + ext)) return new TextAsset(name, File.ReadAllBytes(file + ext));
			if (want.IsAssignableFrom(typeof(Texture2D)) && File.Exists(file + ".png")) {
				// The png's contents are never read: the stub returns a blank 2x2 texture named
				// after the file, whereas Unity loads the image itself.
				Texture2D t = new Texture2D(2, 2);
				t.name = name;
				return t;
			}
			GameObject g = Engine.Prefab(path);
			if ((object)g != null && want.IsInstanceOfType(g)) return g;
			if ((object)g != null && typeof(Component).IsAssignableFrom(want)) return g.GetComponent(want);
			return null;
		}
	}
}
