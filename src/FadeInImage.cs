/*
 * FadeIn starts a coroutine that raises this Image's alpha from 0 to 1 over duration seconds.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class FadeInImage : MonoBehaviour {

	public float duration = 0.5f;

	public void FadeIn () {
		StartCoroutine(Fade());
	}

	IEnumerator Fade () {
		Image image = GetComponent<Image>();
		Color c = image.color;
		for (c.a = 0; c.a < 1; c.a += Time.deltaTime / duration) {
			image.color = c;
			yield return null;
		}
		// The loop leaves before showing 1, so full alpha is set here.
		c.a = 1;
		image.color = c;
	}
}
