using UnityEngine;

public class BocaHelper : MonoBehaviour
{
	public BoxCollider[] bottles;
	public static BocaHelper instance;
	public GameObject pointerDrag;
	private bool locked;

	private void Awake()
	{
		instance = this;
	}

	public void SetAllColliders(bool b)
	{
		if (locked)
		{
			return;
		}
		foreach (BoxCollider boxCollider in bottles)
		{
			if (boxCollider != null)
			{
				boxCollider.enabled = b;
			}
		}
	}

	public void SetAndLockColliders(bool b)
	{
		locked = true;
		foreach (BoxCollider boxCollider in bottles)
		{
			boxCollider.enabled = b;
		}
	}

	public void SetAndUnlockColliders(bool b)
	{
		locked = false;
		foreach (BoxCollider boxCollider in bottles)
		{
			boxCollider.enabled = b;
		}
	}

	public void SetPointerDrag(bool b)
	{
		pointerDrag.SetActive(b);
	}
}
