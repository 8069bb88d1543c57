/*
 * Runs a timed in-game offer whose start and end are stored as Unix seconds in player preferences,
 * so a running offer survives restarts. Start reloads the saved end and applies the saved offer
 * type again to both CoinHelper references. Update shows the remaining time on every Text and on
 * SpecialOffer, and moves the start time forward by real seconds until it reaches the end.
 * StartCounting or StartCountingDoubleCoinsOffer begins an offer, NewEndTime fixes its end, and
 * NoPromo clears it.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpecialOfferTimer : MonoBehaviour {

    /// <summary>
    /// Set in Awake, so the last instance to wake up is the one kept.
    /// </summary>
    public static SpecialOfferTimer instance;

    /// <summary>
    /// Length of an offer in hours; NewEndTime converts it to seconds.
    /// </summary>
    public double hoursBetweenSpins;
    public Text[] specialOfferTimerText;
    public static string specialOfferString;
    public static string specialOfferString2;

    public CoinHelper coinHelperStart;
    public CoinHelper coinHelperLevel;
    /// <summary>
    /// Unix seconds. Update moves timeStart forward as time passes, so timeEnd minus timeStart is
    /// the time left.
    /// </summary>
    long timeEnd;
    long timeStart;

    System.TimeSpan timeLeft;
    public bool showTimeLeft;

    private float secounds;
    System.DateTime epochStart;
    int time;

    private void Awake()
    {
        instance = this;
    }

    void Start () {
        epochStart = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
        // Example: a current time 1000 s after the epoch gives timeStart 1000.
        timeStart = (long)(System.DateTime.UtcNow - epochStart).TotalSeconds;
        PlayerPrefsX.SetLong("specialOfferStart", timeStart);

        // With no saved end, timeEnd stays 0 and the time left is negative, so no offer is shown.
        if (!PlayerPrefsX.GetLong("specialOfferEnd").Equals(0))
        {
            timeEnd = PlayerPrefsX.GetLong("specialOfferEnd");
        }

        timeLeft = System.TimeSpan.FromSeconds(timeEnd - timeStart);

        // An offer also counts as absent when exactly the full length is left. Example:
        // hoursBetweenSpins 24 and 86400 s left.
        if (timeLeft.TotalHours <= 0 || timeLeft.TotalHours == (double)hoursBetweenSpins)
        {
            showTimeLeft = false;

            NoPromo();
        }
        else
        {
            showTimeLeft = true;
        }

        // NoPromo stores 0 first, so an expired offer takes neither branch.
        if(PlayerPrefs.GetInt("current_offer") == 1)
        {
            coinHelperStart.ActivatePromo();
            coinHelperLevel.ActivatePromo();
        }else if(PlayerPrefs.GetInt("current_offer") == 2)
        {
            coinHelperStart.DoubleCoinsPromo();
            coinHelperLevel.DoubleCoinsPromo();
        }
	}
	
	// Update is called once per frame
	void Update () {
        // Uses the TimeSpan Hours component (0–23), so 90061 s left shows as 01:01:01. The value
        // shown is the one computed on the previous frame.
        string timeLeftString = string.Format("{0:00}", timeLeft.Hours) + ":" + string.Format("{0:00}", timeLeft.Minutes) + ":" + string.Format("{0:00}", timeLeft.Seconds);
        foreach(Text txt in specialOfferTimerText)
        {
            txt.text = timeLeftString;
        }

        SpecialOffer.instance.SetTimerText(timeLeftString);

        timeLeft = System.TimeSpan.FromSeconds(timeEnd - timeStart);
        if(showTimeLeft)
        {
            // Unscaled time keeps counting while Time.timeScale is 0.
            secounds += Time.unscaledDeltaTime;
            // A gap of 2 s or more is added in one step as rounded whole seconds; for example, 2.6
            // s adds 3.
            if (secounds >= 2.0f)
            {
                time += Mathf.RoundToInt(secounds);
                timeStart += Mathf.RoundToInt(secounds);
                // The start is saved on every tick so that the stored value stays current.
                PlayerPrefsX.SetLong("specialOfferStart", timeStart);
                secounds = 0;

                if (timeStart >= timeEnd)
                {
                    showTimeLeft = false;

                    NoPromo();
                }
            }
            else
            {
                // Otherwise one second is counted and the fraction is kept; for example, 1.3 s
                // adds 1 and keeps 0.3.
                if (secounds >= 1.0f)
                {
                    time++;
                    secounds--;
                    timeStart++;
                    PlayerPrefsX.SetLong("specialOfferStart", timeStart);
                    if (timeStart >= timeEnd)
                    {
                        showTimeLeft = false;

                        NoPromo();
                    }
                }
            }
           
        }        
    }

    void OnApplicationPause(bool pause)
    {
    }

    public void StartCounting()
    {
        // Ignored while an offer runs. The double-coins start below has no such check and replaces
        // any running offer.
        if (!showTimeLeft)
        {
            PlayerPrefs.SetInt("current_offer", 1);
            Debug.Log("current_offer" + PlayerPrefs.GetInt("current_offer"));
            secounds = 0;
            // The new offer starts now and ends hoursBetweenSpins later.
            timeStart = (long)(System.DateTime.UtcNow - epochStart).TotalSeconds;
            PlayerPrefsX.SetLong("specialOfferStart", timeStart);
            timeEnd = NewEndTime();

            showTimeLeft = true;

            coinHelperStart.ActivatePromo();
            coinHelperLevel.ActivatePromo();
        }
   }

    public void StartCountingDoubleCoinsOffer()
    {
        PlayerPrefs.SetInt("current_offer", 2);
        Debug.Log("current_offer" + PlayerPrefs.GetInt("current_offer"));
        secounds = 0;
        timeStart = (long)(System.DateTime.UtcNow - epochStart).TotalSeconds;
        PlayerPrefsX.SetLong("specialOfferStart", timeStart);
        timeEnd = NewEndTime();

        showTimeLeft = true;

        coinHelperStart.DoubleCoinsPromo();
        coinHelperLevel.DoubleCoinsPromo();

    }

    void NoPromo()
    {
        // Stores offer type 0, so Start applies no offer on the next launch.
        PlayerPrefs.SetInt("current_offer", 0);
        coinHelperStart.NoPromo();
        coinHelperLevel.NoPromo();
    }

    public long NewEndTime()
    {
        // Reads the timeStart field, so callers must set it first. Example: 24 hours adds 86400 s.
        long timeEnd = timeStart + (long)System.TimeSpan.FromHours(hoursBetweenSpins).TotalSeconds;
        PlayerPrefsX.SetLong("specialOfferEnd", timeEnd);
        return timeEnd;
    }

    public void ResetTimePrefs()
    {
        // With both values zeroed, the next Start treats the offer as absent.
        PlayerPrefsX.SetLong("specialOfferStart", 0);
        PlayerPrefsX.SetLong("specialOfferEnd", 0);
    }

    void ZakaziNotifikaciju()
    {
        // Runs only while an offer is active and the shared user_spender flag is set.
        if ((PlayerPrefs.GetInt("current_offer") != 0) && CommunicationController.user_spender)
        {
            // Example: with 3600 s left the notification is set 2700 s from now; with 900 s or
            // less left nothing is scheduled.
            int timeForNotif = (int)timeLeft.TotalSeconds - 15 * 60; //15 minuta pre isteka special offer
            if (timeForNotif <= 0) return;
            Debug.Log("+++ SPECIAL OFFER timeForNotif = " + timeForNotif);
            CommunicationController.communicationController.SqueduleNotif(1008, "text", (int)timeForNotif);
        }
    }

}
