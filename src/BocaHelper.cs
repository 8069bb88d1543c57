/*
 * Turns the box colliders in bottles on or off, and shows or hides pointerDrag, through a static
 * instance that Awake sets. A lock flag, set by SetAndLockColliders and cleared by
 * SetAndUnlockColliders, makes SetAllColliders do nothing while it is held.
 */
using UnityEngine;

public class BocaHelper : MonoBehaviour
{
	public BoxCollider[] bottles;
	public static BocaHelper instance;
	public GameObject pointerDrag;
	private bool locked;

	private void Awake()
	{
		// If several instances exist, the one whose Awake runs last wins.
		instance = this;
	}

	public void SetAllColliders(bool enable)
	{
		if (locked)
		{
			return;
		}
		foreach (BoxCollider boxCollider in bottles)
		{
			if (boxCollider != null)
			{
				boxCollider.enabled = enable;
			}
		}
	}

	public void SetAndLockColliders(bool enable)
	{
		locked = true;
		foreach (BoxCollider boxCollider in bottles)
		{
			boxCollider.enabled = enable;
		}
	}

	public void SetAndUnlockColliders(bool enable)
	{
		locked = false;
		foreach (BoxCollider boxCollider in bottles)
		{
			boxCollider.enabled = enable;
		}
	}

	public void SetPointerDrag(bool active)
	{
		pointerDrag.SetActive(active);
	}
}
