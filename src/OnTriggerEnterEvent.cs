using UnityEngine;

public class OnTriggerEnterEvent : MonoBehaviour {

	/// <summary>
	/// The object whose trigger this one entered last.
	/// </summary>
	public GameObject otherObj;

	void OnTriggerEnter (Collider other) {
		otherObj = other.gameObject;
	}
}
