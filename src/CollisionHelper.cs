/*
 * Plays sounds chosen by the name of the object collided with. Walls plays PAD_KNJIGA_NA_POD. Any
 * name other than Walls, wRight or wasd plays ODSKAKANJE_LOPTE, which is stopped 0.2 s later.
 */
using System;
using UnityEngine;

public class CollisionHelper : MonoBehaviour
{
	private void OnCollisionEnter(Collision col)
	{
		if (col.gameObject.name.Equals("Walls"))
		{
			SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.PAD_KNJIGA_NA_POD);
		}
		else if (col.gameObject.name != "wRight" && col.gameObject.name != "wasd")
		{
			SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.ODSKAKANJE_LOPTE);
			Invoke("test", 0.2f);
		}
		// This check is separate from the one above, so blocker plays both ODSKAKANJE_LOPTE and
		// FALLING_KEY.
		if (col.gameObject.name.Equals("blocker"))
		{
			SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.FALLING_KEY);
		}
	}

	private void test()
	{
		SoundsController.soundsController.StopSound(SoundsController.SOUND_IDS.ODSKAKANJE_LOPTE);
	}
}
