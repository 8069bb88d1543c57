using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Counts the pieces put in the right place; onFinish runs when the count reaches target.
/// </summary>
public class Counter : MonoBehaviour {

	public int target;
	public UnityEvent onFinish;
	int count;

	public void IncriseCounter () {
		count++;
		if (count == target)
			onFinish.Invoke();
	}

	public void ResetCounter () {
		count = 0;
	}
}
