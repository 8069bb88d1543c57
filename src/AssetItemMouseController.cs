using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// An item dragged from the asset bar; onDestinationRelesed runs when it is let go on its
/// destination.
/// </summary>
public class AssetItemMouseController : MonoBehaviour {

	public static int counter;
	public UnityEvent onDestinationRelesed;
}
