using UnityEngine;
using UnityEngine.UI;
using UPersian.Utils;

/// <summary>
/// Shows the text of xmlTag from LanguageControllerNew on this Text, with "***" replaced by the
/// level the player is on (the level label). Arabic and Farsi texts are put in right-to-left
/// order here, because ArabicFixerUIText leaves tagged texts alone.
/// </summary>
public class LocalizedText : MonoBehaviour {

	public string xmlTag = "";

	void OnEnable() {
		if (LanguageControllerNew.instance != null) {
			Refresh();
		}
	}

	public void Refresh() {
		string text = LanguageControllerNew.instance.GetText(xmlTag);
		if (text == null) {
			return;
		}
		if (PlayerPrefsController.instance != null) {
			text = LanguageControllerNew.ReplaceConstChars(text, PlayerPrefsController.instance.lastPlayedText.ToString());
		}
		string language = PlayerPrefs.GetString("language");
		if (language.Equals("arabic") || language.Equals("farsi")) {
			text = UPersianUtils.RtlFix(text);
		}
		GetComponent<Text>().text = text;
	}
}
