using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// On a Button: Escape presses it while listenEscape is on.
/// </summary>
public class BackButton : MonoBehaviour {

	public static bool listenEscape = true;

	void Update () {
		if (listenEscape && Input.GetKeyDown(KeyCode.Escape))
			Pressed();
	}

	public void Pressed () {
		GetComponent<Button>().onClick.Invoke();
	}
}
