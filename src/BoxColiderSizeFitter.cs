/*
 * On each enable, waits until the end of the frame, then sets the box collider's x size to the
 * RectTransform's current width and keeps its y size.
 */
using UnityEngine;

public class BoxColiderSizeFitter : MonoBehaviour
{
	private RectTransform rect;
	private BoxCollider boxColider;

	private void OnEnable()
	{
		rect = gameObject.GetComponent<RectTransform>();
		boxColider = gameObject.GetComponent<BoxCollider>();
		StartCoroutine("FindWidth");
	}

	private System.Collections.IEnumerator FindWidth()
	{
		yield return new WaitForEndOfFrame();
		// If either component is missing from this object, nothing changes.
		if (this.rect != null && this.boxColider != null)
		{
			this.boxColider.size = new Vector2(this.rect.rect.width, this.boxColider.size.y);
		}
		yield break;
	}
}
