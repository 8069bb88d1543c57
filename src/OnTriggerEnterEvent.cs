using UnityEngine;
using UnityEngine.Events;

public class OnTriggerEnterEvent : MonoBehaviour {

	/// <summary>
	/// The object whose trigger this one entered last.
	/// </summary>
	public GameObject otherObj;
	/// <summary>
	/// Runs on each trigger entered (a traced LineShape collider calls LineShape.Enter).
	/// </summary>
	public UnityEvent onEnter;

	void OnTriggerEnter (Collider other) {
		otherObj = other.gameObject;
		onEnter.Invoke();
	}
}
