/*
 * FadeOut starts a coroutine that lowers this sprite's alpha from 1 to 0 over duration seconds.
 */
using System.Collections;
using UnityEngine;

public class FadeInSprite : MonoBehaviour {

	public float duration = 0.5f;

	public void FadeOut () {
		StartCoroutine(Fade());
	}

	IEnumerator Fade () {
		SpriteRenderer sprite = GetComponent<SpriteRenderer>();
		Color c = sprite.color;
		for (c.a = 1; c.a > 0; c.a -= Time.deltaTime / duration) {
			sprite.color = c;
			yield return null;
		}
		// The loop leaves before showing 0, so full transparency is set here.
		c.a = 0;
		sprite.color = c;
	}
}
