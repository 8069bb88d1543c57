using UnityEngine;

public class openSef1 : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Start runs only once, so a later re-enable stays visible.
		gameObject.SetActive(false);
	}
}
