// Stands in for PreviewLabs.PlayerPrefs: preferences kept in memory, loaded lazily from and written by Flush to a file under Application.persistentDataPath.
using System;
using System.Collections;
using System.IO;
using System.Text;

namespace PreviewLabs {
	public static class PlayerPrefs {
		static Hashtable prefs;
		static string loadedFrom;

		static string FilePath {
			get { return Path.Combine(UnityEngine.Application.persistentDataPath, "PreviewLabsPlayerPrefs.txt"); }
		}

		// One line a key: type letter (s, i), key and value, both escaped, tab-separated.
		static Hashtable Prefs {
			get {
				// Read again when the device's folder changes (a test starting another device).
				if(prefs == null || loadedFrom != FilePath) {
					prefs = new Hashtable();
					loadedFrom = FilePath;
					if(File.Exists(FilePath)) {
						foreach(string line in File.ReadAllLines(FilePath)) {
							string[] p = line.Split('\t');
							if(p.Length != 3) continue;
							string v = Uri.UnescapeDataString(p[2]);
							prefs[Uri.UnescapeDataString(p[1])] = p[0] == "i" ? int.Parse(v) : (object)v;
						}
					}
				}
				return prefs;
			}
		}

		public static void Flush() {
			StringBuilder sb = new StringBuilder();
			foreach(DictionaryEntry e in Prefs) {
				string t = e.Value is int ? "i" : "s";
				string v = e.Value.ToString();
				sb.Append(t).Append('\t').Append(Uri.EscapeDataString((string)e.Key)).Append('\t').Append(Uri.EscapeDataString(v)).Append('\n');
			}
			Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
			File.WriteAllText(FilePath, sb.ToString());
		}

		public static string GetString(string key, string defaultValue) {
			return Prefs[key] is string ? (string)Prefs[key] : defaultValue;
		}

		public static void SetString(string key, string value) {
			Prefs[key] = value;
		}

		public static int GetInt(string key, int defaultValue) {
			return Prefs[key] is int ? (int)Prefs[key] : defaultValue;
		}

		public static int GetInt(string key) {
			return GetInt(key, 0);
		}

		public static void SetInt(string key, int value) {
			Prefs[key] = value;
		}
	}
}
