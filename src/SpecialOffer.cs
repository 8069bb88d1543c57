/*
 * Shows a special-offer popup in one of three variants (double coins, 3000 or 20000), fills its
 * prices from CommunicationController's price texts and starts the matching SpecialOfferTimer
 * countdown. ProveriIUpaliSpecialOffer decides whether to show a variant, and which one, from the
 * store mode, whether the player can pay for the hint or skip, the country, the level and the
 * saved offer state. PozoviKupovinu forwards a purchase and closes the popup. SetTimerText writes
 * the countdown into both timer labels.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class SpecialOffer : MonoBehaviour {

    public static SpecialOffer instance;

    public Text timerText;
    public Text timerText2;
    public Text coinsTxt;
    public Text cenaTxt;
    public GameObject doubleCoins;
    public GameObject special_3000;

    public GameObject special_20000;

    public static string forLimitedTime = "For limited time";

    public Text old_cena_3000;
    public Text cena_3000;
    public Text coins_3000;

    public Text old_cena_20000;
    public Text cena_20000;
    public Text coins_20000;

    public Text specialOfferText;
    public Text doubleCoinsText;
    public Image coinsImg;

    public Animator levelUIShop;
    public Animator normal;

    /// <summary>
    /// instance points at the most recently constructed popup.
    /// </summary>
    public SpecialOffer(){
        instance = this;
    }

    // Use this for initialization
    void Start () {
        PodesiCenu();
        IskljuciBoldZaKO();
    }

    void OnEnable(){
        // Each time the popup becomes active, CommunicationController's interstitial clock is
        // reset to now and its call count to 0.
        CommunicationController.lastInterstitialTime = DateTime.Now;
        CommunicationController.timesCalled = 0;
    }

    void OnDisable()
    {

        if (levelUIShop != null)
        {
            // Layer -1 with normalized time 0 restarts the BrojCoinaPrecrtavanje state from its
            // beginning on whichever animators are assigned.
            levelUIShop.Play("BrojCoinaPrecrtavanje", -1, 0f);
        }

        if (normal != null)
        {
            normal.Play("BrojCoinaPrecrtavanje", -1, 0f);
        }
        
    }

    private void PodesiCenu()
    {

        // Reads element 0 of each CommunicationController list, so each list must hold at least
        // one Text. The 3000 offer's old price comes from paket1, and the 20000 offer's old price
        // comes from paket3.
        cenaTxt.text = CommunicationController.communicationController.paket3_old_cenaText[0].text;
        old_cena_3000.text = CommunicationController.communicationController.paket1cenaText[0].text;
        cena_3000.text = CommunicationController.communicationController.paketSpecialCenaText[0].text;
        old_cena_20000.text = CommunicationController.communicationController.paket3cenaText[0].text;
        cena_20000.text = CommunicationController.communicationController.paketSpecial_1_CenaText[0].text;
    }

    private void IskljuciBoldZaKO()
    {
        // Bold is turned off only when the saved language is exactly korean; any other value keeps
        // all six labels bold.
        bool iskljuci = PlayerPrefs.GetString("language").Equals("korean") ? true : false;
        coinsTxt.fontStyle = iskljuci ? FontStyle.Normal : FontStyle.Bold;
        cenaTxt.fontStyle = iskljuci ? FontStyle.Normal : FontStyle.Bold;
        cena_3000.fontStyle = iskljuci ? FontStyle.Normal : FontStyle.Bold;
        coins_3000.fontStyle = iskljuci ? FontStyle.Normal : FontStyle.Bold;
        cena_20000.fontStyle = iskljuci ? FontStyle.Normal : FontStyle.Bold;
        coins_20000.fontStyle = iskljuci ? FontStyle.Normal : FontStyle.Bold;
    }


    public void UpaliSpecialOfferScreenDoubleCoins()
    {

        Debug.Log("SpecialOffer UpaliSpecialOfferScreen");
        specialOfferText.gameObject.SetActive(false);
        doubleCoinsText.gameObject.SetActive(true);
        doubleCoins.SetActive(true);
        special_3000.SetActive(false);
        special_20000.SetActive(false);
        // The variant's children are set before the popup is activated, and only then does its
        // timer start; this variant uses the double-coins countdown, while the other two use
        // StartCounting.
        this.gameObject.SetActive(true);
        SpecialOfferTimer.instance.StartCountingDoubleCoinsOffer();
    }

    public void UpaliSpecialOfferScreen3000()
    {
        Debug.Log("SpecialOffer UpaliSpecialOfferScreen");
        specialOfferText.gameObject.SetActive(true);
        doubleCoinsText.gameObject.SetActive(false);
        doubleCoins.SetActive(false);
        special_3000.SetActive(true);
        special_20000.SetActive(false);
        this.gameObject.SetActive(true);
        SpecialOfferTimer.instance.StartCounting();
    }

    public void UpaliSpecialOfferScreen20000()
    {
        Debug.Log("SpecialOffer UpaliSpecialOfferScreen");
        specialOfferText.gameObject.SetActive(true);
        doubleCoinsText.gameObject.SetActive(false);
        doubleCoins.SetActive(false);
        special_3000.SetActive(false);
        special_20000.SetActive(true);
        this.gameObject.SetActive(true);
        SpecialOfferTimer.instance.StartCounting();
    }

    public void ProveriIUpaliSpecialOffer(string location)
    {
        Debug.Log("SpecialOffer location=" + location);
        // The && chains short-circuit: this branch needs showOldInapps true and the next one needs
        // it false. So HaveCoinsToBuy, which can switch the shop tab, runs at most once per call.
        if (CoinHelper.showOldInapps && !HaveCoinsToBuy(location) && isSpecialOfferCountry() && isSpecialOfferLevel() && PlayerPrefs.GetInt("current_offer")!=2)
        {
            UpaliSpecialOfferScreenDoubleCoins();
            return;
        }
        // Any specialOffer value other than 3000 or 20000 shows nothing.
        if (CommunicationController.user_spender && !CoinHelper.showOldInapps && !HaveCoinsToBuy(location)) {
            if(CommunicationController.specialOffer == 3000) {
                UpaliSpecialOfferScreen3000();
            } else if(CommunicationController.specialOffer == 20000) {
                UpaliSpecialOfferScreen20000();
            }
        }
    }

    public static bool isSpecialOfferCountry()
    {
        GeoLocationHelper.DetectedCountry detectedCountry = GeoLocationHelper.geoLocationHelper.ReturnCountryForShare();
        return (detectedCountry == GeoLocationHelper.DetectedCountry.GERMAN ||
        detectedCountry == GeoLocationHelper.DetectedCountry.FRENCH ||
        detectedCountry == GeoLocationHelper.DetectedCountry.ITALIAN ||
        detectedCountry == GeoLocationHelper.DetectedCountry.USA ||
        detectedCountry == GeoLocationHelper.DetectedCountry.JAPAN ||
        detectedCountry == GeoLocationHelper.DetectedCountry.KOREA ||
        detectedCountry == GeoLocationHelper.DetectedCountry.AUSTRALIA ||
        detectedCountry == GeoLocationHelper.DetectedCountry.CANADA ||
        detectedCountry == GeoLocationHelper.DetectedCountry.UK);
    }

    private bool isSpecialOfferLevel()
    {
        // The level ID is mapped to its position through RasporedNivoa, and only positions 28, 33,
        // 44, 52 and 63 qualify.
        int indextLevela = RasporedNivoa.instance.UzmiIndexPoID(LevelController.currentLevelID);
        switch (indextLevela) {
            case 28:
            case 33:
            case 44:
            case 52:
            case 63:
                return true;
        }

        return false;
    }

    private bool HaveCoinsToBuy(string location)
	{
		long broj=PlayerPrefsX.GetLong ("coins");
		// Example: location no_hints with 150 coins and 0 hintsLeft fails both tests and returns
		// false. Any location other than no_hints or no_skips always returns false.
		if ((location.Equals ("no_hints") && (broj>=200||PlayerPrefs.GetInt("hintsLeft")>0 )) ||
			(location.Equals ("no_skips") && (broj >= 500 || PlayerPrefs.GetInt ("skipsLeft") > 0) )){
            Debug.Log("Have Coins To Buy");
			return true;
		}
        Debug.Log("Dont Have Coins To Buy");
		// Every false result has a side effect: the shop is flagged to open on the coins tab on
		// its next Update.
		ShopLevelHelper.instance.UpaliZaCoins ();
		return false;
	}

    public void PozoviKupovinu(string id)
    {
        Debug.Log("PozoviKupovinu " + id);
        CommunicationController.communicationController.Buy_Consumable_InApp(id);
        // Deactivating the popup triggers OnDisable, which restarts the BrojCoinaPrecrtavanje
        // animations.
        this.gameObject.SetActive(false);
    }

    public void SetTimerText(string timeLeft)
    {
        // Example: timeLeft 01:23 gives For limited time 01:23 on both labels.
        timerText.text = forLimitedTime + " " +  timeLeft;
        timerText2.text = forLimitedTime + " " + timeLeft;
    }
}
