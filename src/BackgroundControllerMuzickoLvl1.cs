using UnityEngine;

/// <summary>
/// The background of the first music room level; opened is its open mini-game, or null.
/// </summary>
public class BackgroundControllerMuzickoLvl1 : MonoBehaviour {

	public static BackgroundControllerMuzickoLvl1 instance;
	public GameObject opened;

	void Awake () {
		instance = this;
	}
}
