using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The hints-and-skips screen: adds them through PlayerPrefsController and shows the counts left.
/// </summary>
public class HelpScreen : MonoBehaviour {

	public Text hintsText;
	public Text skipsText;

	public void AddHints(int n) {
		PlayerPrefsController.instance.AddHints(n);
		RefreshCounts();
	}

	public void AddSkips(int n) {
		PlayerPrefsController.instance.AddSkips(n);
		RefreshCounts();
	}

	void RefreshCounts() {
		hintsText.text = PlayerPrefs.GetInt("hintsLeft").ToString();
		skipsText.text = PlayerPrefs.GetInt("skipsLeft").ToString();
	}
}
