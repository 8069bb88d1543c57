using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Loads the texts of the saved "language" from Languages/&lt;language&gt;.txt beside the game's
/// assembly, one "key=value" line each ("\n" in a value is a line break); a language with no file
/// uses english.txt. Keys named Class.field fill the static texts the scripts show; other keys
/// are the tags of LocalizedText. "***" in a text is the place of a value (ReplaceConstChars).
/// </summary>
public class LanguageControllerNew : MonoBehaviour {

	public static LanguageControllerNew instance;
	const string constChars = "***";
	Dictionary<string, string> texts = new Dictionary<string, string>();

	void Awake() {
		instance = this;
		LoadTexts();
	}

	public static string ReplaceConstChars(string text, string value) {
		return text.Replace(constChars, value);
	}

	/// <summary>
	/// The text of a key, or null when the language file has none.
	/// </summary>
	public string GetText(string key) {
		string text;
		return texts.TryGetValue(key, out text) ? text : null;
	}

	void LoadTexts() {
		string folder = Path.Combine(AppContext.BaseDirectory, "Languages");
		string file = Path.Combine(folder, PlayerPrefs.GetString("language") + ".txt");
		if (!File.Exists(file)) {
			file = Path.Combine(folder, "english.txt");
		}
		foreach (string line in File.ReadAllLines(file)) {
			int eq = line.IndexOf('=');
			if (eq > 0) {
				texts[line.Substring(0, eq)] = line.Substring(eq + 1).Replace("\\n", "\n");
			}
		}

		LevelController.percentText1 = GetText("LevelController.percentText1");
		LevelController.percentText3 = GetText("LevelController.percentText3");
		LevelController.ToastMsgComplete = GetText("LevelController.ToastMsgComplete");
		LevelController.ToastMsgToPassLevel = GetText("LevelController.ToastMsgToPassLevel");
		Timer.freeSpinText = GetText("Timer.freeSpinText");
		Tutorial.tapToContinue = GetText("Tutorial.tapToContinue");
		Tutorial.dialog1 = GetText("Tutorial.dialog1");
		Tutorial.dialog2 = GetText("Tutorial.dialog2");
		Tutorial.dialog3 = GetText("Tutorial.dialog3");
		Tutorial.dialog4 = GetText("Tutorial.dialog4");
		Tutorial.dialog5 = GetText("Tutorial.dialog5");
		Tutorial.dialog6 = GetText("Tutorial.dialog6");
		Tutorial.dialog7 = GetText("Tutorial.dialog7");
		Tutorial.dialog8 = GetText("Tutorial.dialog8");
		Tutorial.dialog9 = GetText("Tutorial.dialog9");
		Tutorial.dialog10 = GetText("Tutorial.dialog10");
		Tutorial.dialog11 = GetText("Tutorial.dialog11");
		Tutorial.dialog12 = GetText("Tutorial.dialog12");
		Tutorial.dialog13 = GetText("Tutorial.dialog13");
		Tutorial.dialog14 = GetText("Tutorial.dialog14");
		TextHints.text1 = GetText("TextHints.text1");
		TextHints.text2 = GetText("TextHints.text2");
		TextHints.text3 = GetText("TextHints.text3");
		TextHints.text4 = GetText("TextHints.text4");
		TextHints.text5 = GetText("TextHints.text5");
		TextHints.text6 = GetText("TextHints.text6");
		TextHints.text7 = GetText("TextHints.text7");
		TextHints.text8 = GetText("TextHints.text8");
		ChangeText.zoomText = GetText("ChangeText.zoomText");
		ChangeText.shakeText = GetText("ChangeText.shakeText");
		ChangeText.shakeMove = GetText("ChangeText.shakeMove");
		ChangeText.tiltText = GetText("ChangeText.tiltText");
		SaveLoadSlot.empty_slot = GetText("SaveLoadSlot.empty_slot");
		SettingsController.music1 = GetText("SettingsController.music1");
		SettingsController.music2 = GetText("SettingsController.music2");
		SettingsController.sound1 = GetText("SettingsController.sound1");
		SettingsController.sound2 = GetText("SettingsController.sound2");
	}
}
