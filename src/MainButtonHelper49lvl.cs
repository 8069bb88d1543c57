/*
 * Plays the main button click sound through SoundsController when playSound is called.
 */
using UnityEngine;

public class MainButtonHelper49lvl : MonoBehaviour
{
    public void playSound()
    {
        SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.MAIN_BUTTON_CLICK);
    }
}
