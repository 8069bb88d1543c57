using UnityEngine;

/// <summary>
/// Has no visible effect: the flag is set to false only when it is already false.
/// </summary>
public class StartScreenZoom : MonoBehaviour {

	// Update is called once per frame
	void Update () {
        if (!TouchController.zoomEnabled)
        {
            TouchController.zoomEnabled = false;
        }
    }
}
