using UnityEngine;

/// <summary>
/// Bridge to the cloud save service (not rebuilt); saving goes to SaveLoadControll.
/// </summary>
public class GPlaySkripta : MonoBehaviour {

	public static GPlaySkripta gPlaySkripta;

	void Awake() {
		gPlaySkripta = this;
	}

	public void AutoSave() {
		SaveLoadControll.control.AutoSave();
	}
}
