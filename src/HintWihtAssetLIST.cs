using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// A level's hints as a list: each PlayHint plays the next one, and the last one again once all
/// have played.
/// </summary>
public class HintWihtAssetLIST : MonoBehaviour {

	public static HintWihtAssetLIST instance;
	public static Button useHintBtn;

	public UnityEvent[] hints;
	public bool playHint, pointerAtEnd;
	int next;

	void Awake () {
		instance = this;
		useHintBtn = LevelController.instance.useHintBtn;
	}

	public void PlayHint () {
		playHint = true;
		hints[next].Invoke();
		if (next < hints.Length - 1)
			next++;
	}
}
