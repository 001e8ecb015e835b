// The host: plays the part of the Unity player. It builds the scene, runs the frames and reads
// typed commands, one a line; after each it prints what the screen shows, then the lines that
// were logged (sounds, ads, share, leaderboard, store).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program {

	const string Help = "Commands: click NAME, tap, drag PIXELS, wait SECONDS, quit";

	// The middle of the 540 x 960 pixel screen, in the game area.
	static readonly Vector3 Pointer = new Vector3(270, 480, 0);

	static UIManager s_ui;
	static List<string> s_log = new List<string>();

	public static void Main() {
		Console.Write(Start());
		string line;
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit") {
			Console.Write(Run(line));
		}
		Quit();
	}

	public static string Start() {
		Application.logMessageReceived -= Log;
		Application.logMessageReceived += Log;
		s_log.Add(Help);
		s_ui = GameScene.Build();
		Engine.Load();
		Engine.Frame();
		return Screen();
	}

	// The app pauses, PlayerPrefs are saved, and the program ends.
	public static void Quit() {
		Engine.Quit();
	}

	public static string Run(string command) {
		string[] words = command.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		float number = 0;
		bool hasNumber = words.Length > 1 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out number);
		if (words.Length == 0) {
			return string.Empty;
		} else if (words[0] == "click" && words.Length > 1) {
			Click(words[1]);
		} else if (words[0] == "tap") {
			Press(Pointer);
			Release(Pointer);
		} else if (words[0] == "drag" && hasNumber) {
			Press(Pointer);
			for (int i = 1; i <= 10; i++) {
				Press(Pointer + new Vector3(number * i / 10, 0, 0));
			}
			Release(Pointer + new Vector3(number, 0, 0));
			Wait(0.5f);
		} else if (words[0] == "wait" && hasNumber) {
			Wait(number);
		} else {
			s_log.Add(Help);
		}
		return Screen();
	}

	static void Log(string condition, string stackTrace, LogType type) {
		s_log.Add(condition);
	}

	static void Press(Vector3 position) {
		Input.SetMouse(true, position);
		Engine.Frame();
	}

	static void Release(Vector3 position) {
		Input.SetMouse(false, position);
		Engine.Frame();
		Engine.Frame();
	}

	static void Wait(float seconds) {
		for (int frames = (int)Math.Round(seconds / Engine.FrameTime); frames > 0; frames--) {
			Engine.Frame();
		}
	}

	// Presses and releases the pointer over the active, interactable button or toggle of that name.
	static void Click(string name) {
		GameObject target = GameObject.Find(name);
		Selectable control = target == null ? null : target.GetComponent<Selectable>();
		if (control == null || !control.interactable) {
			s_log.Add("No active button or toggle named " + name);
			return;
		}
		EventSystem.current.Press(control);
		Press(Pointer);
		Release(Pointer);
	}

	// The active screens with their active texts and buttons, the player, then the log.
	static string Screen() {
		var text = new StringBuilder();
		GameObject[] screens = {
			s_ui.mainMenuUI.gameObject, s_ui.inGameUI.gameObject, s_ui.pauseGameUI.gameObject, s_ui.gameOverUI.gameObject,
			s_ui.newRecordUI.gameObject, s_ui.freeGiftUI.gameObject, s_ui.awardUI.gameObject,
			s_ui.characterListSelectUI.gameObject, s_ui.sceneryListSelectUI.gameObject, s_ui.gameOverTips
		};
		foreach (GameObject screen in screens) {
			if (screen.activeInHierarchy) {
				text.AppendLine("[" + screen.name + "]");
				Describe(screen.transform, text);
			}
		}
		GameObject player = GameObject.Find("Player(Clone)");
		if (player != null) {
			text.AppendLine("[Game] player at " + (Vector2)player.transform.position);
		}
		foreach (string line in s_log) {
			text.AppendLine("> " + line);
		}
		s_log.Clear();
		return text.ToString();
	}

	static void Describe(Transform parent, StringBuilder text) {
		for (int i = 0; i < parent.childCount; i++) {
			GameObject child = parent.GetChild(i).gameObject;
			if (!child.activeSelf) {
				continue;
			}
			Button button = child.GetComponent<Button>();
			Toggle toggle = child.GetComponent<Toggle>();
			Text label = child.GetComponent<Text>();
			Image image = child.GetComponent<Image>();
			if (button != null) {
				text.AppendLine("  (" + child.name + (button.interactable ? ")" : ", disabled)"));
			} else if (toggle != null) {
				text.AppendLine("  (" + child.name + ": " + (toggle.isOn ? "on" : "off") + ")");
			} else if (label != null) {
				text.AppendLine("  " + child.name + ": " + label.text);
			} else if (image != null) {
				text.AppendLine("  <" + child.name + (image.sprite == null ? "" : ": " + image.sprite.name) + (image.color.r < 0.5f ? ", grey>" : ">"));
			}
			Describe(child.transform, text);
		}
	}
}
