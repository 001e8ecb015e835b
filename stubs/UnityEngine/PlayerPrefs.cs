// Stand-in for Unity (UnityEngine.PlayerPrefs): values kept in a file under persistentDataPath,
// read at first use and written by Save (Engine.Quit saves too).
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine {

	public static class PlayerPrefs {

		static Dictionary<string, string> s_values;

		static string FilePath {
			get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); }
		}

		static Dictionary<string, string> Values {
			get {
				if (s_values == null) {
					s_values = new Dictionary<string, string>();
					if (File.Exists(FilePath)) {
						foreach (string line in File.ReadAllLines(FilePath)) {
							int tab = line.IndexOf('\t');
							s_values[line.Substring(0, tab)] = line.Substring(tab + 1);
						}
					}
				}
				return s_values;
			}
		}

		public static int GetInt(string key, int defaultValue = 0) {
			int value;
			string text;
			return Values.TryGetValue(key, out text) && int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value) {
			Values[key] = value.ToString(CultureInfo.InvariantCulture);
		}

		public static float GetFloat(string key, float defaultValue = 0f) {
			float value;
			string text;
			return Values.TryGetValue(key, out text) && float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
		}

		public static void SetFloat(string key, float value) {
			Values[key] = value.ToString("R", CultureInfo.InvariantCulture);
		}

		public static string GetString(string key, string defaultValue = "") {
			string text;
			return Values.TryGetValue(key, out text) ? text : defaultValue;
		}

		public static void SetString(string key, string value) {
			Values[key] = value;
		}

		public static void DeleteAll() {
			Values.Clear();
		}

		public static void Save() {
			var lines = new List<string>();
			foreach (KeyValuePair<string, string> pair in Values) {
				lines.Add(pair.Key + "\t" + pair.Value);
			}
			File.WriteAllLines(FilePath, lines);
		}

		internal static void Reset() {
			s_values = null;
		}
	}
}
