/*
 * The EventSystem calls the three pointer handlers, and each forwards to its UnityEvent unless
 * disabled is set; an event that comes while disabled is dropped, not replayed after EnableAll.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

/// <summary>
/// Pointer events of a UI object; DisableAll switches them off until EnableAll.
/// </summary>
public class UIObjectClickEvents : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler {

	public UnityEvent onPressedEvent, onRelesedEvent, onClick;
	/// <summary>
	/// Starts false; it is a plain flag, so one EnableAll undoes any number of DisableAll calls.
	/// </summary>
	bool disabled;

	public void OnPointerDown (PointerEventData eventData) {
		if (!disabled)
			onPressedEvent.Invoke();
	}

	public void OnPointerUp (PointerEventData eventData) {
		if (!disabled)
			onRelesedEvent.Invoke();
	}

	public void OnPointerClick (PointerEventData eventData) {
		if (!disabled)
			onClick.Invoke();
	}

	public void DisableAll () {
		disabled = true;
	}

	public void EnableAll () {
		disabled = false;
	}
}
