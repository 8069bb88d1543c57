/*
 * Plays a particle effect and its sound, using Unity Invoke for timing: PlayParticle either plays
 * BROOMING at once or calls Sound after 0.2 seconds, and Sound can schedule StopEarly.
 */
using UnityEngine;

public class WateringCanParticle : MonoBehaviour
{
	public ParticleSystem ps;
	public bool loop;
	public bool stopEarly;
	public bool playSemeSound;
	public void PlayParticle()
	{
		ps.Play();
		if (!playSemeSound)
		{
			Invoke("Sound", 0.2f);
		}
		else
		{
			SoundsController.soundsController.StopSound(SoundsController.SOUND_IDS.BROOMING);
			SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.BROOMING);
		}
	}

	public void StopParticle()
	{
		ps.Stop();
		if (!loop)
		{
			// With loop false the particle object is deactivated, so it must be reactivated before
			// it can show again.
			ps.gameObject.SetActive(false);
		}
	}

	void Sound()
	{
		SoundsController.soundsController.StopSound(SoundsController.SOUND_IDS.ZALIVANJE);
		SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.ZALIVANJE);

		if(stopEarly)
		{
			// The sound is cut 1.45 seconds after PlayParticle (0.2 + 1.25).
			Invoke("StopEarly", 1.25f);
		}
	}

	void StopEarly()
	{
		SoundsController.soundsController.StopSound(SoundsController.SOUND_IDS.ZALIVANJE);
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}
}
