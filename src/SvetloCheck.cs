/*
 * Handles two item actions. Check plays a sound. If any object in lampe is still active, it
 * reselects PetrolejAsset after 0.035 s; otherwise it destroys PetrolejMove and invokes that
 * object's onDestinationRelesed event. Sibica plays a sound. On its first call it reselects
 * SibicaAsset after 0.02 s; on later calls it invokes SibicaMove's onDestinationRelesed event,
 * destroys SibicaMove and hides SibicaAsset.
 */
using System;
using UnityEngine;

public class SvetloCheck : MonoBehaviour
{
	private bool finish;
	public GameObject SibicaAsset;
	public GameObject SibicaMove;
	public GameObject PetrolejMove;
	public GameObject PetrolejAsset;
	public GameObject[] lampe;
	public GameObject[] objsToTurnOn;
	public int count;

	private void Start()
	{
		count = 0;
	}

	public void Check()
	{
		SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.PETROLEUM_INTO_LANTERN);
		foreach (GameObject x in lampe)
		{
			if (x.activeSelf)
			{
				Invoke("SelectPetrolej", 0.035f);
				finish = false;
				break;
			}
			// finish is set to true for each inactive entry, and the loop stops at the first
			// active entry, so finish ends true only if every entry is inactive. An empty lampe
			// leaves finish at its previous value.
			finish = true;
		}
		if (finish)
		{
			UnityEngine.Object.Destroy(PetrolejMove);
			// Destroy takes effect after the current frame, so PetrolejMove still reads as
			// non-null here and its event can still be invoked.
			if (PetrolejMove != null)
			{
				PetrolejMove.GetComponent<AssetItemMouseController>().onDestinationRelesed.Invoke();
			}
		}
	}

	public void Sibica()
	{
		SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.MATCHES);
		// Start resets count to 0, so only the first call after Start reselects the asset.
		if (count == 0)
		{
			count++;
			Invoke("SelectSibica", 0.02f);
			return;
		}
		SibicaMove.GetComponent<AssetItemMouseController>().onDestinationRelesed.Invoke();
		UnityEngine.Object.Destroy(SibicaMove);
		SibicaAsset.SetActive(false);
	}

	private void SelectSibica()
	{
		Debug.Log("selected = " + AssetBar.selected, AssetBar.selected);
		// Nothing is selected again if AssetBar.selected already holds the asset.
		if (AssetBar.selected != SibicaAsset)
		{
			SibicaAsset.GetComponent<AssetBarItem>().Select();
		}
	}

	private void SelectPetrolej()
	{
		Debug.Log("selected = " + AssetBar.selected, AssetBar.selected);
		if (AssetBar.selected != PetrolejAsset)
		{
			PetrolejAsset.GetComponent<AssetBarItem>().Select();
		}
	}
}
