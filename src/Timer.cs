/*
 * Runs a cooldown between free spins, counted in Unix seconds and persisted through PlayerPrefsX
 * under "timeStart" and "timeEnd". Start rebuilds the remaining time from the stored end and
 * chooses between showing the spin object and showing the countdown. Update then advances
 * timeStart once per accumulated real second until it reaches timeEnd, and re-enables the spin at
 * that point. StartCounting begins a new cooldown, and OnApplicationPause schedules a notification
 * on pause and resynchronises timeStart with the wall clock on resume. Only timeEnd is read back
 * from storage; timeStart comes from the clock.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class Timer : MonoBehaviour
{
    public static int FREE_SPIN_NOTIFICATION_ID = 1000;
    public static int FREE_SPIN_NOT_COLLECTED_NOTIFICATION_ID = 999;


    public static string FREE_SPIN_NOTIFICATION_TEXT = "Free Spin Available";

    public Text timeLeftText;
    public Text timeLeftYouWin;
    public GameObject spin;
    public GameObject moreRewards;
    public GameObject notification;
    public double hoursBetweenSpins;
    long timeEnd;
    long timeStart;
    TimeSpan timeLeft;
	
	
	bool showTimeLeft;
	float secounds;

    DateTime epochStart ;
    public static string freeSpinText;
    public static string spinerFailTxt;
    public static string spinerFailTxt2;
    public static string freeSpinText3;
    public static bool timerStarted = false;

    private int time;

    public string timeCounter;

    private void Awake()
    {
        Timer.timerStarted = true;

    }

    private void Start()
    {
        epochStart = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        timeStart = (long)(System.DateTime.UtcNow - epochStart).TotalSeconds ;
        PlayerPrefsX.SetLong("timeStart", timeStart);

        // A stored end of 0, either never set or cleared by ResetTimePrefs, leaves timeEnd at 0,
        // so timeLeft is negative and the spin is shown.
        if (!PlayerPrefsX.GetLong("timeEnd").Equals(0))
        {
            timeEnd = PlayerPrefsX.GetLong("timeEnd");

        }

        timeLeft = TimeSpan.FromSeconds(timeEnd - timeStart);
        // A remaining time exactly equal to the full interval falls to the else branch and shows
        // the spin.
        if (timeLeft.TotalHours > 0 && timeLeft.TotalHours != hoursBetweenSpins)
        {
            spin.SetActive(false);
            moreRewards.SetActive(false);

            showTimeLeft = true;

            if (PlayerPrefs.GetInt("notifSpin") == 1)
            {
                notification.GetComponent<NotifHelper>().SetShowBool(false);
            }
            else notification.GetComponent<NotifHelper>().SetShowBool(true);


        }
        else
        {
            spin.SetActive(true);
            moreRewards.SetActive(false);
            showTimeLeft = false;
        }
    }

    private void Update()
    {
        // Hours drops whole days, so 3 h 5 min 9 s reads 3:05:09. The timeLeft used here is the
        // one computed on the previous frame.
        timeCounter = timeLeft.Hours + ":" + String.Format("{0:00}", timeLeft.Minutes) + ":" + String.Format("{0:00}", timeLeft.Seconds);

        timeLeftText.text = LanguageControllerNew.ReplaceConstChars(freeSpinText, timeCounter);
        timeLeft = TimeSpan.FromSeconds(timeEnd - timeStart);

        if (showTimeLeft)
        {
            secounds += Time.deltaTime;
            if (secounds > 1)
              {
                time++;
                // Subtracting rather than zeroing keeps the fraction, so 1.02 s carries 0.02 s
                // into the next second.
                secounds --;
                timeStart += 1;
                PlayerPrefsX.SetLong("timeStart", timeStart);

                if (timeStart >= timeEnd)
                {
                    spin.SetActive(true);
                    spin.GetComponentInChildren<Button>().interactable = true;
                    moreRewards.SetActive(false);
                    showTimeLeft = false;
                }
              }
        }
    }

    private void OnApplicationPause(bool pause)
    {       


        if (pause)
        {
            if (showTimeLeft)
            {

                int interval = (int)timeLeft.TotalSeconds;
                // Short waits are raised to 60 s, so with 12 s left the notification is scheduled
                // 60 s ahead.
                interval = interval < 60 ? 60 : interval;
                string title = "";


                CommunicationController.communicationController.SqueduleNotif(FREE_SPIN_NOTIFICATION_ID, title, interval);
            }
        }
        else {
            // The wall clock gives the time spent away; the seconds counted in the foreground are
            // already in timeStart.
            timeStart = (long)(System.DateTime.UtcNow - epochStart).TotalSeconds;
            time = 0;
            PlayerPrefsX.SetLong("timeStart", timeStart);
            if (timeStart >= timeEnd)
            {
                spin.SetActive(true);
                moreRewards.SetActive(false);
                showTimeLeft = false;
            }
        }



    }

    public void StartCounting()
    {
        timeStart = (long)(System.DateTime.UtcNow - epochStart).TotalSeconds;
        PlayerPrefsX.SetLong("timeStart", timeStart);
        // NewEndTime reads timeStart, so timeStart must be set before this call.
        timeEnd = NewEndTime();
        spin.SetActive(false);
        moreRewards.SetActive(false);
        notification.GetComponent<NotifHelper>().SetShowBool(false);
		showTimeLeft = true;
        PlayerPrefs.SetInt("notifSpin", 1);
    }

    public long NewEndTime()
    {
        // With hoursBetweenSpins = 4, the end is timeStart + 14400.
        long end = timeStart + (long)TimeSpan.FromHours(hoursBetweenSpins).TotalSeconds;
        PlayerPrefsX.SetLong("timeEnd", end);
        return end;
    }

    public void ResetTimePrefs()
    {
        // Zeroing timeEnd makes the next Start skip loading it and show the spin.
        PlayerPrefsX.SetLong("timeStart", 0);
        PlayerPrefsX.SetLong("timeEnd", 0);
    }
}
