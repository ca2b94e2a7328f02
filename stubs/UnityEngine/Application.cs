// Stand-in for UnityEngine's Application, PlayerPrefs, Resources, TextAsset (engine not on this machine).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class Application
	{
		public static int loadedLevel { get; private set; }
		public static string loadedLevelName { get; private set; }
		public static int targetFrameRate = -1;

		static Application() { loadedLevelName = ""; }

		// No scenes here: the level asked for is recorded and logged.
		public static void LoadLevel(int index) { loadedLevel = index; loadedLevelName = "Level" + index; Debug.Log("Application.LoadLevel(" + index + ")"); }
		/// <summary>
		/// Loading by name leaves loadedLevel at its last value, unlike Unity, which sets it to the
		/// index of the scene that was loaded.
		/// </summary>
		public static void LoadLevel(string name) { loadedLevelName = name; Debug.Log("Application.LoadLevel(\"" + name + "\")"); }
	}

	public class TextAsset : Object
	{
		string content;
		internal TextAsset(string name, string text) { objName = name; content = text; }
		public string text { get { return content; } }
		public override string ToString() { return content; }
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
		internal static void Reset() { cache.Clear(); }

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static Object Load(string path, Type type)
		{
			if (type == null) type = typeof(Object);
			if (typeof(Component).IsAssignableFrom(type))
			{
				GameObject holder = Load(path, typeof(GameObject)) as GameObject;
				return holder == null ? null : holder.GetComponent(type);
			}
			GameObject prefab;
			if (Engine.prefabs.TryGetValue(path, out prefab) && prefab && type.IsAssignableFrom(typeof(GameObject))) return prefab;
			string key = type.Name + ":" + path;
			Object o;
			if (cache.TryGetValue(key, out o) && o) return o;
			o = Make(path, type);
			if (o != null) cache[key] = o;
			return o;
		}

		static Object Make(string path, Type type)
		{
			string last = path.Substring(path.LastIndexOf('/') + 1);
			if (type == typeof(Object) || type == typeof(TextAsset))
			{
				foreach (string ext in new[] { ".xml", ".txt", ".json", ".bytes", "" })
				{
					string file = Path.Combine(Engine.ResourcesPath, path + ext);
					if (File.Exists(file)) return new TextAsset(last, File.ReadAllText(file));
				}
				if (type == typeof(TextAsset)) return null;
			}
			// Any AudioClip path gives a new silent clip named after its last part, even where
			// Unity would find no asset and return null.
			if (type == typeof(AudioClip) || (type == typeof(Object) && path.StartsWith("Sounds/")))
			{
				AudioClip clip = new AudioClip();
				clip.name = last;
				return clip;
			}
			// With no registered prefab and no file, a new empty prefab named after the last path
			// part is made and cached, where Unity returns null.
			if (type == typeof(Object) || type == typeof(GameObject))
			{
				GameObject go = Engine.CreatePrefab(last);
				return go;
			}
			return null;
		}

		public static void UnloadUnusedAssets() { }
	}

	// Values kept in a text file at Engine.PrefsPath: one "kind<TAB>key<TAB>value" line each, \ \t \n escaped.
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;
		static string loadedFrom;

		static Dictionary<string, object> Values
		{
			get
			{
				if (values == null || loadedFrom != Engine.PrefsPath) Load();
				return values;
			}
		}
		static void Load()
		{
			values = new Dictionary<string, object>();
			loadedFrom = Engine.PrefsPath;
			if (!File.Exists(loadedFrom)) return;
			foreach (string line in File.ReadAllLines(loadedFrom))
			{
				string[] p = line.Split('\t');
				if (p.Length != 3) continue;
				string k = Unescape(p[1]), v = Unescape(p[2]);
				if (p[0] == "i") values[k] = int.Parse(v, System.Globalization.CultureInfo.InvariantCulture);
				else if (p[0] == "f") values[k] = float.Parse(v, System.Globalization.CultureInfo.InvariantCulture);
				else values[k] = v;
			}
		}
		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
		static string Unescape(string s)
		{
			StringBuilder b = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] == '\\' && i + 1 < s.Length)
				{
					char c = s[++i];
					b.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
				}
				else b.Append(s[i]);
			}
			return b.ToString();
		}
		public static void Save()
		{
			StringBuilder b = new StringBuilder();
			foreach (KeyValuePair<string, object> kv in Values)
			{
				string kind = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
				string v = kv.Value is float ? ((float)kv.Value).ToString("R", System.Globalization.CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, System.Globalization.CultureInfo.InvariantCulture);
				b.Append(kind).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(v)).Append('\n');
			}
			string dir = Path.GetDirectoryName(Path.GetFullPath(Engine.PrefsPath));
			if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
			File.WriteAllText(Engine.PrefsPath, b.ToString());
		}

		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value ?? ""); }
		/// <summary>
		/// Every change is written to the file at once, where Unity keeps changes in memory until
		/// Save is called or the application quits.
		/// </summary>
		static void Set(string key, object value)
		{
			object old;
			if (Values.TryGetValue(key, out old) && old.Equals(value)) return;
			Values[key] = value;
			Save();
		}
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { object v; return Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { object v; return Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
		public static void DeleteKey(string key) { if (Values.Remove(key)) Save(); }
		public static void DeleteAll() { Values.Clear(); Save(); }
	}
}
