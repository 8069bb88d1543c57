using UnityEngine;
using UnityEngine.UI;

namespace BelrirenGames {

	/// <summary>
	/// Shows a short message on toastText for showTime seconds, then hides it.
	/// </summary>
	public class ToastController : MonoBehaviour {

		public static ToastController instance;
		public Text toastText;
		public float showTime = 2f;

		void Awake() {
			instance = this;
		}

		public void ShowToast(string text) {
			toastText.text = text;
			toastText.gameObject.SetActive(true);
			CancelInvoke();
			Invoke("HideToast", showTime);
		}

		void HideToast() {
			toastText.gameObject.SetActive(false);
		}
	}
}
