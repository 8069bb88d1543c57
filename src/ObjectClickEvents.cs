using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Events of a scene object that TouchController presses and releases; onDrag is invoked every
/// frame from the press until the release.
/// </summary>
public class ObjectClickEvents : MonoBehaviour {

	public UnityEvent onPressedEvent, onRelesedEvent, onClick, onDrag;
	bool dragging;

	void Awake () {
		onPressedEvent.AddListener(() => dragging = true);
		onRelesedEvent.AddListener(() => dragging = false);
	}

	void Update () {
		if (dragging && onDrag != null)
			onDrag.Invoke();
	}
}
