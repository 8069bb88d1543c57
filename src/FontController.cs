using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Gives the texts of the current room the font set for the game's language.
/// </summary>
public class FontController : MonoBehaviour {

	public static FontController instance;
	public Font font;

	void Awake() {
		instance = this;
	}

	public void SetFontForRoom() {
		foreach (Text text in LevelController.instance.parentForlRooms.GetComponentsInChildren<Text>()) {
			text.font = font;
		}
	}
}
