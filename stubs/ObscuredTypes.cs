// Replacement for the anti-cheat toolkit's obscured types (CodeStage.AntiCheat.ObscuredTypes):
// the same calls, kept in plain PlayerPrefs under the keys that the game passes. Nothing is
// obscured.
using System.Globalization;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes {

	public struct ObscuredFloat {

		float m_value;

		public static implicit operator ObscuredFloat(float value) {
			return new ObscuredFloat { m_value = value };
		}

		public static implicit operator float(ObscuredFloat value) {
			return value.m_value;
		}
	}

	public static class ObscuredPrefs {

		public static int GetInt(string key, int defaultValue) {
			return PlayerPrefs.GetInt(key, defaultValue);
		}

		public static void SetInt(string key, int value) {
			PlayerPrefs.SetInt(key, value);
		}

		public static bool GetBool(string key, bool defaultValue) {
			return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) == 1;
		}

		public static void SetBool(string key, bool value) {
			PlayerPrefs.SetInt(key, value ? 1 : 0);
		}

		public static long GetLong(string key, long defaultValue) {
			long value;
			return long.TryParse(PlayerPrefs.GetString(key, ""), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
		}

		public static void SetLong(string key, long value) {
			PlayerPrefs.SetString(key, value.ToString(CultureInfo.InvariantCulture));
		}

		public static float GetFloat(string key, float defaultValue) {
			return PlayerPrefs.GetFloat(key, defaultValue);
		}

		public static void SetFloat(string key, float value) {
			PlayerPrefs.SetFloat(key, value);
		}

		public static void DeleteAll() {
			PlayerPrefs.DeleteAll();
		}

		public static void Save() {
			PlayerPrefs.Save();
		}
	}
}
