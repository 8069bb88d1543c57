using UnityEngine;

/// <summary>
/// The zoom of a mini-game; sprites are the ones that fade out with it.
/// </summary>
public class ZoomAnimation : MonoBehaviour {

	public SpriteRenderer[] sprites;

	public void GetNewSpritesForFadeOut () {
		sprites = GetComponentsInChildren<SpriteRenderer>();
	}
}
