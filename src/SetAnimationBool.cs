/*
 * Lets a UnityEvent set a named Animator bool on this object to false.
 */
using UnityEngine;

public class SetAnimationBool : MonoBehaviour {

	public void setBoolFalse (string name) {
		GetComponent<Animator>().SetBool(name, false);
	}
}
