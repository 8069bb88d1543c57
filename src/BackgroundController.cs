using UnityEngine;

/// <summary>
/// The level background behind its mini-games. A mini-game is open while its Animator's "Front"
/// bool is on.
/// </summary>
public class BackgroundController : MonoBehaviour {

	public static BackgroundController instance;
	public GameObject[] miniGames;
	/// <summary>
	/// The open mini-game, null when none is open.
	/// </summary>
	public GameObject opened;

	void Awake () {
		instance = this;
	}

	void Update () {
		opened = null;
		foreach (GameObject g in miniGames)
			if (g.GetComponent<Animator>() != null && g.GetComponent<Animator>().GetBool("Front"))
				opened = g;
	}

	public void CloseOpenedObject () {
		if (opened != null)
			opened.GetComponent<Animator>().SetBool("Front", false);
		opened = null;
	}
}
