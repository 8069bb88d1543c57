using UnityEngine;

/// <summary>
/// Turns the BoxCollider back on each frame, undoing any disable made elsewhere by the next frame.
/// </summary>
public class TriggerUpdate : MonoBehaviour {

	// Update is called once per frame
	void Update () {
        GetComponent<BoxCollider>().enabled = true;
    }
}
