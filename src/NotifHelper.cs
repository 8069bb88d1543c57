using UnityEngine;

/// <summary>
/// The notification badge on a button.
/// </summary>
public class NotifHelper : MonoBehaviour {

	public GameObject badge;

	public void SetShowBool(bool show) {
		badge.SetActive(show);
	}
}
