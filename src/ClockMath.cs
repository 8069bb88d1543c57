/*
 * Drives a clock face from the system time: each frame the second, minute and hour arms are
 * rotated from DateTime.Now. The hour arm also gets an offset that grows with the minute. Start
 * and Update both recompute that offset into the shared hourMark field before posing the arms.
 * Update reads the second arm's rotation before re-posing it, and checkSecond uses that value to
 * tick the ART_CLOCK sound when the arm has moved. checkSecond stops the sound while time is
 * paused or while the fourth child of LoadingScreenHelper.instance is active.
 */
using System;
using UnityEngine;
using UnityEngine.Audio;
using Random = UnityEngine.Random;

public class ClockMath : MonoBehaviour
{

    public GameObject secondArm;
    public GameObject minuteArm;
    public GameObject hourArm;
    public float asd;
    public float old;

    /// <summary>
    /// Degrees subtracted from the hour arm angle, 6 more for each full 12 minutes: 0 for minutes 0
    /// to 11, up to 24 for minutes 48 to 59.
    /// </summary>
    private int hourMark;
    private void Start()
    {

        if (DateTime.Now.Minute >= 0 && DateTime.Now.Minute < 12)
        {
            hourMark = 0;
        }
        else if (DateTime.Now.Minute >= 12 && DateTime.Now.Minute < 24)
        {
            hourMark = 6;
        }
        else if (DateTime.Now.Minute >= 24 && DateTime.Now.Minute < 36)
        {
            hourMark = 12;
        }
        else if (DateTime.Now.Minute >= 36 && DateTime.Now.Minute < 48)
        {
            hourMark = 18;
        }
        else if (DateTime.Now.Minute >= 48 && DateTime.Now.Minute <= 60)
        {
            hourMark = 24;
        }
        else if (DateTime.Now.Minute == 60)
        {
            hourMark = 30;
        }

        SoundsController.soundsController.StopSound(SoundsController.SOUND_IDS.ART_CLOCK);
        secondArm.transform.localRotation = Quaternion.Euler(0, 0, -(DateTime.Now.Second   / 60f) * 360);
        minuteArm.transform.localRotation = Quaternion.Euler(0, 0, -(DateTime.Now.Minute / 60f) * 360);
        // Arms turn clockwise, hence the negative angles. Example at 15:30: -(15/12)*360 = -450,
        // plus 122 minus 12 gives -340 degrees, the same orientation as 20.
        hourArm.transform.localRotation = Quaternion.Euler(0, 0, -(DateTime.Now.Hour / 12f) * 360 + 122f- hourMark);
    }


    private void Update()
    {
        if (DateTime.Now.Minute >= 0 && DateTime.Now.Minute < 12)
        {
            hourMark = 0;
        }
        else if (DateTime.Now.Minute >= 12 && DateTime.Now.Minute < 24)
        {
            hourMark = 6;
        }
        else if (DateTime.Now.Minute >= 24 && DateTime.Now.Minute < 36)
        {
            hourMark = 12;
        }
        else if (DateTime.Now.Minute >= 36 && DateTime.Now.Minute < 48)
        {
            hourMark = 18;
        }
        else if (DateTime.Now.Minute >= 48 && DateTime.Now.Minute <= 60)
        {
            hourMark = 24;
        }
        else if (DateTime.Now.Minute == 60)
        {
            hourMark = 30;
        }

        // Read before the arms are re-posed below, so this is the quaternion z left by the
        // previous pose; it changes only when the second arm has actually moved.
        asd = secondArm.transform.localRotation.z;
        checkSecond();
        secondArm.transform.localRotation = Quaternion.Euler(0, 0, -(DateTime.Now.Second / 60f) * 360);
        minuteArm.transform.localRotation = Quaternion.Euler(0, 0, -(DateTime.Now.Minute / 60f) * 360);
        hourArm.transform.localRotation = Quaternion.Euler(0, 0, -(DateTime.Now.Hour / 12f) * 360 + 122f- hourMark );
    }

    private void checkSecond()
    {
        if (old != asd)
        {
            old = asd;
            // Checks the GameSounds entry at index 77 so a tick that is still playing is not
            // restarted.
            if (SoundsController.soundsController.GameSounds[77].Clip.isPlaying==false)
                SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.ART_CLOCK);
        }
        if (Time.timeScale == 0f)
        {
            SoundsController.soundsController.StopSound(SoundsController.SOUND_IDS.ART_CLOCK);
        }
        // Needs LoadingScreenHelper.instance to exist with at least four children; while that
        // child is shown the sound is cut.
        if (LoadingScreenHelper.instance.gameObject.transform.GetChild(3).gameObject.activeSelf
            && SoundsController.soundsController.GameSounds[77].Clip.isPlaying)
        {
            SoundsController.soundsController.StopSound(SoundsController.SOUND_IDS.ART_CLOCK);
        }
    }
}
