/*
 * Reacts to clicks on garden spots by checking which item AssetBar.selected holds. Each handler
 * accepts one item name, fires the shared OnLopaticaClick event and clears the selection, so the
 * item is used once. DisableDirt and EnableDirt toggle the dirt object.
 */
using UnityEngine;
using UnityEngine.Events;

public class LopaticaZemlja : MonoBehaviour
{
    public GameObject dirt;
    public UnityEvent OnLopaticaClick;
    public void DisableDirt()
    {
        dirt.SetActive(false);
    }

    public void EnableDirt()
    {
        dirt.SetActive(true);
    }

    public void CheckIfLopatica()
    {
        if (AssetBar.selected != null && AssetBar.selected.name == "14.2.AB-lopatica")
        {
            OnLopaticaClick.Invoke();
            // Both calls go by method name: the digging sound starts 0.3 s after the click and is
            // stopped at 0.8 s, so it lasts about half a second.
            Invoke("Sound", 0.3f);
            Invoke("SoundOff", 0.8f);
            AssetBar.selected = null;
        }
    }

    public void CheckIfLopaticaZemlja()
    {
        if (AssetBar.selected != null && AssetBar.selected.name == "14.2.AB-lopatica-Zemlja")
        {
            OnLopaticaClick.Invoke();
            AssetBar.selected = null;
        }
    }

    public void OnSemeClick()
    {
        if (AssetBar.selected != null && AssetBar.selected.name == "14.2.AB-seme")
        {
            OnLopaticaClick.Invoke();
            AssetBar.selected = null;
        }
    }
    public void OnFlowerClick()
    {
        if (AssetBar.selected != null && AssetBar.selected.name == "14.2-kantica-skrivena")
        {
            OnLopaticaClick.Invoke();
            AssetBar.selected = null;
        }
    }

    void Sound()
    {
        SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.SHOVEL_DIGGING);
    }
        void SoundOff()
    {
        SoundsController.soundsController.StopSound(SoundsController.SOUND_IDS.SHOVEL_DIGGING);
    }
}
