/*
 * Plays the main button click sound only when the "sound" preference is on; the preference is on
 * by default.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ContinueButtonHelper : MonoBehaviour
{
	public AudioSource audioSx;

	public void CheckIfPlaySound()
	{
		if (PlayerPrefsX.GetBool("sound", true))
		{
			SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.MAIN_BUTTON_CLICK);
		}
	}
}
