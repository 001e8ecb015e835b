// Replacement for the Localizatron localization asset: Localizatron translates keys from the
// language files under Resources/Localization/ (one "key=text" a line), and LocalizatronText fills
// the Text beside it with the translation of its key.
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class HESingleton<T> where T : class, new() {

	static T s_instance;

	public static T Instance {
		get {
			if (s_instance == null) {
				s_instance = new T();
			}
			return s_instance;
		}
	}
}

public class Localizatron : HESingleton<Localizatron> {

	Dictionary<string, string> m_texts;

	public Localizatron() {
		SetLanguage("en");
	}

	public void SetLanguage(string language) {
		m_texts = new Dictionary<string, string>();
		string path = Path.Combine(System.AppContext.BaseDirectory, "Resources", "Localization", language + ".txt");
		foreach (string line in File.ReadAllLines(path)) {
			int separator = line.IndexOf('=');
			if (separator > 0) {
				m_texts[line.Substring(0, separator)] = line.Substring(separator + 1);
			}
		}
	}

	// A key with no text translates to itself.
	public string Translate(string key) {
		string text;
		return m_texts.TryGetValue(key, out text) ? text : key;
	}
}

public class LocalizatronText : MonoBehaviour {

	public string localizatronKey;

	string m_name;
	string m_value;

	void Start() {
		if (!string.IsNullOrEmpty(localizatronKey)) {
			Refresh();
		}
	}

	public void SetLocalizatronKey(string key) {
		SetLocalizatronKey(key, null, null);
	}

	public void SetLocalizatronKey(string key, string name, string value) {
		localizatronKey = key;
		ReplaceKeyInString(name, value);
	}

	// Shows the translation with the {name} placeholder replaced by value.
	public void ReplaceKeyInString(string name, string value) {
		m_name = name;
		m_value = value;
		Refresh();
	}

	void Refresh() {
		string text = Localizatron.Instance.Translate(localizatronKey);
		if (m_name != null) {
			text = text.Replace("{" + m_name + "}", m_value);
		}
		GetComponent<Text>().text = text;
	}
}
