using UnityEngine;

/// <summary>
/// The shop's offer panel; without a connection it shows the no-connection message.
/// </summary>
public class OnEnableOnDisable : MonoBehaviour {

	public GameObject noInternet;

	public void NoInternetShop() {
		noInternet.SetActive(true);
	}
}
