/*
 * Each frame, copies one of four static strings into this object's Text component, choosing it by
 * the textType set on the instance. The strings are static, so assigning one updates every label
 * of that type on its next Update.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangeText : MonoBehaviour
{
	public ChangeText.TextType textType;
	public static string zoomText;
	public static string shakeText;
	public static string shakeMove;
	public static string tiltText;

	private void Update()
	{
		PromeniText();
	}

	public void PromeniText()
	{
		if (textType == ChangeText.TextType.ZOOM)
		{
			// GetComponent runs every frame, so the object must carry a Text component.
			GetComponent<Text>().text = zoomText;
			return;
		}
		if (textType == ChangeText.TextType.SHAKE)
		{
			GetComponent<Text>().text = shakeText;
			return;
		}
		if (textType == ChangeText.TextType.SHAKE_MOVE)
		{
			GetComponent<Text>().text = shakeMove;
			return;
		}
		if (textType == ChangeText.TextType.TILT)
		{
			GetComponent<Text>().text = tiltText;
		}
	}

	public enum TextType
	{
		ZOOM,
		SHAKE,
		SHAKE_MOVE,
		TILT
	}
}
