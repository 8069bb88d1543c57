/*
 * Invokes onEnable each time this component is enabled and onDisable each time it is disabled.
 */
using UnityEngine;
using UnityEngine.Events;

public class OnStart : MonoBehaviour {

	public UnityEvent onEnable, onDisable;

	void OnEnable () {
		onEnable.Invoke();
	}

	void OnDisable () {
		onDisable.Invoke();
	}
}
