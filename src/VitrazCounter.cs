using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// The stained-glass window; helpers are its slots, and onFinish runs once every slot holds its
/// own colour.
/// </summary>
public class VitrazCounter : MonoBehaviour {

	public static VitrazCounter instance;
	public GameObject[] helpers;
	public UnityEvent onFinish;
	bool finished;

	void Awake () {
		instance = this;
	}

	public void CheckFinish () {
		foreach (GameObject h in helpers)
			if (!h.GetComponent<VitrazHelper>().goodPlace)
				return;
		if (!finished) {
			finished = true;
			onFinish.Invoke();
		}
	}

	/// <summary>
	/// Stops the pulse of every piece.
	/// </summary>
	public void DeactivateAllAnimations () {
		foreach (VitrazPiece p in GetComponentsInChildren<VitrazPiece>(true))
			p.GetComponent<Animator>().SetBool("pulse", false);
	}
}
