/*
 * After a delay in seconds given by the caller, swaps the sprite renderer's material to mat.
 */
using UnityEngine;

public class ChangeMaterial : MonoBehaviour
{
	public Material mat;
	public SpriteRenderer sr;

	public void Change(float delay)
	{
		Invoke("test", delay);
	}

	private void test()
	{
		sr.material = mat;
	}
}
