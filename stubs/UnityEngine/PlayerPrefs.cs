// Unity engine stand-in: UnityEngine.PlayerPrefs, kept in PlayerPrefs.json under Application.persistentDataPath.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		internal static Dictionary<string, string> prefs;
		static string file;

		static Dictionary<string, string> All
		{
			get {
				string f = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
				if (prefs == null || f != file) {
					file = f;
					prefs = File.Exists(f) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(f)) : new Dictionary<string, string>();
				}
				return prefs;
			}
		}
		// Values are kept as "i:", "f:" or "s:" and the text, so a key read as another kind gives the default.
		static string Get(string key, char kind) { string v; return All.TryGetValue(key, out v) && v[0] == kind ? v.Substring(2) : null; }
		/// <summary>
		/// Each set writes the file at once, while Unity writes its prefs to disk only on Save or
		/// when the application quits.
		/// </summary>
		static void Set(string key, char kind, string value) { All[key] = kind + ":" + value; Save(); }

		public static int GetInt(string key, int defaultValue = 0) { string v = Get(key, 'i'); return v == null ? defaultValue : int.Parse(v); }
		public static float GetFloat(string key, float defaultValue = 0f) { string v = Get(key, 'f'); return v == null ? defaultValue : float.Parse(v, CultureInfo.InvariantCulture); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, 's') ?? defaultValue; }
		public static void SetInt(string key, int value) { Set(key, 'i', value.ToString()); }
		public static void SetFloat(string key, float value) { Set(key, 'f', value.ToString("R", CultureInfo.InvariantCulture)); }
		public static void SetString(string key, string value) { Set(key, 's', value); }
		public static bool HasKey(string key) { return All.ContainsKey(key); }
		public static void DeleteKey(string key) { All.Remove(key); Save(); }
		public static void DeleteAll() { All.Clear(); Save(); }
		public static void Save()
		{
			string json = JsonSerializer.Serialize(All);
			Directory.CreateDirectory(Path.GetDirectoryName(file));
			File.WriteAllText(file, json);
		}
	}
}
