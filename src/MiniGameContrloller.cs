using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// A mini-game window; Close runs the onClose listeners that are on and closes the open mini-game.
/// </summary>
public class MiniGameContrloller : MonoBehaviour {

	public UnityEvent onClose;

	public void Close () {
		onClose.Invoke();
		if (BackgroundController.instance != null)
			BackgroundController.instance.CloseOpenedObject();
	}

	public void DeactivateListenerOnClose (int index) {
		onClose.SetPersistentListenerState(index, UnityEventCallState.Off);
	}
}
