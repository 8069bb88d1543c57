/*
 * Acts as a persistent hub that other scripts and callbacks reach through the static
 * communicationController reference. On Awake it counts sessions, records the install time and
 * session start in Unix seconds, and sets one-time PlayerPrefs flags once enough time has passed
 * since install; OnApplicationPause then adds each active span to the saved play-time total.
 * Purchase requests go to SteamScript, and ConsumableInAppBought credits coins through
 * PlayerPrefsController and sets up the AfterBuy panel by child index. Interstitial requests from
 * InterstitialController arrive through ShowInterstitial, which records the location and routes
 * through InterstitialOpened. Price setters write store strings into Text arrays, and save
 * callbacks count the local save files.
 */
using BelrirenGames;
using PlayFab;
using PlayFab.ClientModels;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Networking;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;

public class CommunicationController : MonoBehaviour
{
    /// <summary>
    /// Every method that needs the network activates this screen instead of acting when there is no
    /// internet reachability.
    /// </summary>
    public GameObject noConnectionScreen;

    /// <summary>
    /// Points at the most recently constructed instance, because the constructor assigns it;
    /// InterstitialController reaches ShowInterstitial through it.
    /// </summary>
    public static CommunicationController communicationController;
    public static string reward = "free_hint";
    /// <summary>
    /// Written by Start, OnApplicationFocus and OnApplicationPause; it is true while the app is
    /// unfocused or paused.
    /// </summary>
    public static bool gameIsPaused = false;

    /// <summary>
    /// Unix time in seconds when the current session began or last resumed; OnApplicationPause
    /// subtracts it from the pause time to get the span to add to timeInGame.
    /// </summary>
    public static double startTimeInGame;
    /// <summary>
    /// Running play time in seconds, loaded from and saved to the time_in_game PlayerPrefs key.
    /// </summary>
    private int timeInGame;

    /// <summary>
    /// Unix seconds of the first launch, kept under install_time; Awake sets it when the stored
    /// value is 0.
    /// </summary>
    public static System.Int64 installTime;

    /// <summary>
    /// Stays true until the first OnApplicationPause call, so that first callback does not reload
    /// the start time that Awake already set.
    /// </summary>
    private bool start = true;

    /// <summary>
    /// Fired at the end of GiftScreenOnStart for every argument except the test string, even when
    /// nothing was granted.
    /// </summary>
    public UnityEvent onChurnNoifEnter;
    /// <summary>
    /// Its onDisable event receives the reset callbacks that GiftScreenOnStart registers.
    /// </summary>
    public OnStart giftScreenOnStart;

    /// <summary>
    /// Shows the number of hints granted by GiftScreenOnStart.
    /// </summary>
    public Text numOfHintsText;

    public bool coinsGift;
    public bool hintsGift;
    public static bool showSpinnerTimerText = false;
    public static int specialOffer = 3000; //coina
    public static bool user_spender = false;
    public static bool christmasBool = false;

    private string videoAdsLastLocation;
    private string lastInterstitialLocation;
    public static DateTime lastInterstitialTime;
    public static int timesCalled;
    public GameObject rateYesNo;
    private int InterstitialNaNivo = 2;
    private int InterstitialNaVreme = 80;
    private int InterstitialNaNivoAfterLevel = 2;
    private int InterstitialNaVremeAfterLevel = 80;
    private int afterLevel = 30;
    private int InterstitialNaNivo_IOS = 0;
    private int InterstitialNaVreme_IOS = 120;
    public static DateTime lastSpinnerInterstitialTime;
    /// <summary>
    /// Next playerInfo file index to probe. It is never reset, so a later scan continues where the
    /// previous one stopped.
    /// </summary>
    private int brojFajlova = 1;
    public static bool interstitialDostupan;

    public bool waitRateGame = false;

    /// <summary>
    /// Purchase result panel. ConsumableInAppBought toggles its children by index, so the child
    /// order in the hierarchy must match those indices.
    /// </summary>
    public GameObject AfterBuy;

    /// <summary>
    /// Each array holds every Text that displays the same price; the matching setter below writes
    /// the same string to all of them.
    /// </summary>
    public Text[] paket1cenaText;
    public Text[] paket2cenaText;
    public Text[] paket3cenaText;
    public Text[] paketSpecialCenaText;
    public Text[] paketSpecialStaraCenaText;
    public Text[] paketSpecialBrojCoinaText;
    public Text[] paketSpecial_1_CenaText;
    public Text[] paketSpecial_1_StaraCenaText;
    public Text[] paketSpecial_1_BrojCoinaText;

    public Text[] paketNoAdsCenaText;

    public Text[] paket1_old_cenaText;
    public Text[] paket2_old_cenaText;
    public Text[] paket3_old_cenaText;
    public Text[] paketSpecial_old_CenaText;
    public Text[] paketSpecial_old_StaraCenaText;
    public Text[] paketSpecial_old_BrojCoinaText;

    //savegames
    public static int slotID;
    /// <summary>
    /// Number of save files found across all scans of this instance; it is written to
    /// brojSacuvanihProgresa.
    /// </summary>
    private int brojNadjenih = 0;
    /// <summary>
    /// Set by the DostupanClaud and NijeDostupanClaud callbacks below.
    /// </summary>
    public static bool CLOUD_ENABLED = false;
    public static bool noAdsMode = false;

    

    public bool unlockAll;

    public int deviceVolume;


    public CommunicationController()
    {
        // Assigning the static reference here rather than in Awake makes it available as soon as
        // Unity creates the component.
        communicationController = this;
    }

    public void Awake()
    {
        // Keeps this object alive across scene loads, so the static reference and the session
        // timing stay valid.
        DontDestroyOnLoad(gameObject);

        // Session counter kept under broj_sesija. A missing key reads as 0, so the first launch
        // stores 1.
        int brojSesija = PlayerPrefs.GetInt("broj_sesija");
        brojSesija++;
        PlayerPrefs.SetInt("broj_sesija", brojSesija);

        // Seconds since the Unix epoch as a double. OnApplicationPause uses the same formula, so
        // the two values subtract directly.
        startTimeInGame = (DateTime.Now.ToUniversalTime() - new DateTime(1970, 1, 1)).TotalSeconds;
        timeInGame = PlayerPrefs.GetInt("time_in_game");

        installTime = PlayerPrefsX.GetLong("install_time");
        // A stored 0 is treated as no install time yet, so the start of the first session becomes
        // the install time.
        if(installTime == 0)
        {
            installTime = (long)startTimeInGame;
            PlayerPrefsX.SetLong("install_time", installTime);
        }

        // Seconds since install, with both values cut to int first; for example, install 1000 and
        // start 1000000 give 999000.
        int timeFromInstall = (int)startTimeInGame - (int)installTime;
        // 604800 seconds is seven days. The next_day_login flag makes this event fire at most once
        // per install.
        if (timeFromInstall > 604800 && PlayerPrefs.GetInt("next_day_login") == 0)
        {
            LogEventUsingFirebase("next_day_login");
            PlayerPrefs.SetInt("next_day_login", 1);
        }
        // 86400 seconds is one day. This check has its own flag, so it also fires once,
        // independently of the seven-day check.
        if (timeFromInstall > 86400 && PlayerPrefs.GetInt("next_day_login_24h") == 0)
        {
            LogEventUsingFirebase("next_day_login_24h");
            PlayerPrefs.SetInt("next_day_login_24h", 1);
        }

        CheckNoAdsMode("");
        ProveriAdsIntervalAfterLevel();
        ProveriAdsIntervalBeforeLevel();
        ProveriAdsIntervalLevel();
        CheckShowSpinnerText();
        CheckEndLevelReward();

        ReturnGirlType();
        CheckSpender();
        CheckChristmas();
    }



    public void SetPricesAgain()
    {
    }
    public void CountShopOpened(string previousScreen)
    {
        // Converts the current level ID to an index through RasporedNivoa. The events below report
        // that index plus one, so index 0 is logged as level 1.
        int LevelID = RasporedNivoa.instance.UzmiIndexPoID(LevelController.currentLevelID);

        // Each known screen logs the shared shop_imp_all event with the level, plus a
        // screen-specific event. Any other value logs nothing but still counts toward
        // shop_opened_times.
        switch (previousScreen)
        {
            case "level":
            
                LogToFirebaseWithLevelParam("shop_imp_all", LevelID + 1);
                LogEventUsingFirebase("shop_imp_level");
                break;

            case "no_hints":
                
                LogToFirebaseWithLevelParam("shop_imp_all", LevelID + 1);
                LogEventUsingFirebase("shop_imp_no_hints");
                break;

            case "no_skips":
                
                LogToFirebaseWithLevelParam("shop_imp_all", LevelID + 1);
                LogEventUsingFirebase("shop_imp_no_skips");
                break;

            case "main_screen":
                
                LogToFirebaseWithLevelParam("shop_imp_all", LevelID + 1);
                LogEventUsingFirebase("shop_imp_main_screen");
                break;
        }


        // Lifetime count of shop openings, kept under shop_opened_times.
        int brojpokazivanjaShopa = PlayerPrefs.GetInt("shop_opened_times");
        brojpokazivanjaShopa++;
        PlayerPrefs.SetInt("shop_opened_times", brojpokazivanjaShopa);
    }
    void Start()
    {
        // Reset here in case an earlier focus or pause callback left it set.
        gameIsPaused = false;
    }

    void OnApplicationFocus(bool hasFocus)
    {
        // Losing focus also counts as paused; whichever of the focus and pause callbacks runs last
        // decides the value.
        gameIsPaused = !hasFocus;
    }

    void OnApplicationPause(bool pauseStatus)
    {
        gameIsPaused = pauseStatus;
        // On pause, adds the whole seconds since the last start or resume to timeInGame and saves
        // it; for example, start 1000.0 and pause at 1300.7 add 300.
        if (pauseStatus)
        {

            double timeNow = (DateTime.Now.ToUniversalTime() - new DateTime(1970, 1, 1)).TotalSeconds;
            int timeSinceLastSceneLoad = (int)(timeNow - startTimeInGame);
            timeInGame += timeSinceLastSceneLoad;
            PlayerPrefs.SetInt("time_in_game", timeInGame);
        }
        else
        {
            // On resume, restarts the span and reloads the saved total. The first callback skips
            // this because Awake already did both.
            if (!start)
            {
                startTimeInGame = (DateTime.Now.ToUniversalTime() - new DateTime(1970, 1, 1)).TotalSeconds;
                timeInGame = PlayerPrefs.GetInt("time_in_game");
            }


        }
        start = false;
    }

    public void ShowLeaderboard()
    {
    }

	public void GameSceneReady()
	{
		// Lets BackQuitGame show its dialog again. InterstitialOpened schedules this method by
		// name with Invoke, so renaming it breaks that call without a compile error.
		BackQuitGame.enabledDialog = true;
	}

    /// <summary>
    /// Parses the argument by its first character and its suffix. A leading 1 or 3 grants that many
    /// hints and a trailing _coins grants 200 coins; both can apply, so 3_coins grants 3 hints and
    /// 200 coins. A null argument throws at StartsWith.
    /// </summary>
    public void GiftScreenOnStart(string arg)
    {
        coinsGift = false;
        hintsGift = false;

        Debug.Log("notif_log unity primio arg=" + arg);
        if (arg.StartsWith("1"))
        {
            Debug.Log("notif_log dodajem 1 hint");
            PlayerPrefs.SetInt("churnCollected", 1);
            PlayerPrefsController.instance.AddHints(1);
            // Registers a callback for when the gift screen is disabled. Listeners added here are
            // not removed, so each call adds another.
            giftScreenOnStart.onDisable.AddListener(delegate
            {
                SaveIntPrefAS("churnNotif", 0);
            });
            numOfHintsText.text = "1";
            hintsGift = true;
        }
        else if (arg.StartsWith("3"))
        {
            Debug.Log("notif_log dodajem 3 hinta");
            PlayerPrefs.SetInt("churnCollected", 1);
            PlayerPrefsController.instance.AddHints(3);
            giftScreenOnStart.onDisable.AddListener(delegate
            {
                SaveIntPrefAS("churnNotif", 0);
            });
            numOfHintsText.text = "3";
            hintsGift = true;
        }
        else
        {
            hintsGift = false;
        }

        if (arg.EndsWith("_coins"))
        {
            Debug.Log("notif_log dodajem 200 coina");
            PlayerPrefs.SetInt("coinsCollected", 1);
            coinsGift = true;
            PlayerPrefsController.instance.CoinsPlus(200);
            giftScreenOnStart.onDisable.AddListener(delegate
            {
                SaveIntPrefAS("giftCoins", 0);
            });
        }
        else
        {
            coinsGift = false;
        }

        //za test
        if (arg.Equals("dodaj_hintove_i_skipove_za_test"))
        {
            // Reached only for the exact test string, which matches neither hint prefix nor the
            // coin suffix. It adds 500 hints and 500 skips, then returns before onChurnNoifEnter
            // fires.
            PlayerPrefsController.instance.AddHints(500);
            PlayerPrefsController.instance.AddSkips(500);
            return;
        }
        //za test

        onChurnNoifEnter.Invoke();
    }

    public void SaveIntPrefAS(string key, int value)
    {
    }
    public void MoreApps()
    {
        // The page opens and btn_more_games is logged only when the network is reachable;
        // otherwise the no-connection screen appears and nothing is logged.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            noConnectionScreen.SetActive(true);
            return;
        }

        Application.OpenURL("https://games.example/");
        LogEventUsingFirebase("btn_more_games");
    }

    public void PrivacyPolicy()
    {
    }

    public void SqueduleNotif(int notifID, string notifText, int seconds)
    {
    }

    public void UnSqueduleNotif(int notifID)
    {
    }

    public void CheckBalanceForChurn(string arg)
    {
    }

    public void DefaultShare()
    {
    }

    public void FacebookShare()
    {
    }

    public void TwitterShare()
    {
    }

    public void InstagramShare()
    {
    }

    public void VisitCompanyPage()
    {
    }

    public void VisitGamePage()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            noConnectionScreen.SetActive(true);
            return;
        }

        Application.OpenURL("https://www.facebook.com/example-games-page/");
    }

    

    public void FollowOnTwitter()
    {
    }

    public void FollowOnViber()
    {
    }

    public void FollowOnVk()
    {
    }
    public void FollowOnVkGame()
    {
    }
    public void FollowOnLine()
    {
    }

    public void FollowOnInstagram()
    {
    }

    public void FollowOnTelegram()
    {
    }

    public void CallGoogleInvite()
    {
    }

    public void FriendOnGoogleInvited(string s)
    {
    }

    //VideoAds and Interstitial
    public void PlayVideoAds(string videoLocation)
    {
        // Only stores the requesting location; the video callbacks below just write to the log.
        videoAdsLastLocation = videoLocation;
        Debug.Log("video_helper_log commCont videoAdsLastLocation " + videoAdsLastLocation);
    }


    public void CheckVideoAds()
    {
    }

    public void VideoAdsChecked(string available)
    {
    }

    public void HandleNoAdsLoaded()
    {
    }

    public void VideoPlayBackStared(string arg)
    {
    }

    public void VideoPlayBackClosed(string arg)
    {
        Debug.Log("video_helper_log commCont VideoPlayBackClosed arg="+arg);
    }

    public void VideoAdFinished(string watched)
    {
        Debug.Log("video_helper_log commCont VideoPlayBackClosed watched=" + watched);
    }


    public void ShowInterstitial(string interstitialLocation)
    {

        // Stored for InterstitialOpened, which is then called directly with false, so the branch
        // for an interstitial that did not open runs at once.
        lastInterstitialLocation = interstitialLocation;

        InterstitialOpened("false");
    }

    public void SetInterstitialDostupan(string arg)
    {
        Debug.Log("interstitial_log - UNITY SetInterstitialDostupan primio " + arg);
    }
    public void InterstitialOpened(string s)
    {
        Debug.Log("inapp InterstitialOpened 3");


        // Matching is exact and case-sensitive: only NEXT_LEVEL fires onNextLevelInterstitial, and
        // every other string, including the lowercase names InterstitialController sends, goes to
        // default.
        switch (lastInterstitialLocation)
        {
            case "NEXT_LEVEL":
                // Only arguments that start with a lowercase f take either branch; any other
                // argument makes both cases do nothing.
                if (s.StartsWith("f"))
                {
                    InterstitialController.interstitialController.onNextLevelInterstitial.Invoke();
                }
                break;

            default:

                if (s.StartsWith("f"))
                {
                    Debug.Log("inapp InterstitialOpened 4");
                    // Re-enables the back-quit dialog one second later through GameSceneReady.
                    Invoke("GameSceneReady", 1);
                }

                break;
        }
    }

    public void InterstitialNoFill(string arg)
    {
        Debug.Log("interstitial_log - UNITY InterstitialNoFill");
    }

    public void ShowNativeAdInUnity(string nativeAdType)
    {
    }

    public void CloseNativeAdInUnity(string arg)
    {
    }

    public void NativeInterstitialAdClosed(string argument)
    {
    }

    public void NativeInterstitialClicked()
    {

    }

    public void LogEventUsingFlurryLevelStart(int idNivoa, bool restarted)
    {
    }

    public void LogEventUsingFlurryEndLevel(int idNivoa, bool hintUsed, bool skipUsed, bool askUsUsed, bool replayUsed, float vreme)
    {
    }

    public void LogEventUsingFirebase(string eventText)
    {
    }

    public void LogPurchasedToFirebase(string title, string[] param)
    {
    }

    public void LogToFirebaseWithLevelParam(string title, int param)
    {
    }

    public void LogToFirebaseCoinsSpended(string title, string param)
    {
    }

    public void GetLevelScores(string levelID)
    {
    }

    public void InsertUserScoreToFirebase(string levelID, int score)
    {
    }

    public void PercentCalculationDone(string percent)
    {
    }

    public void ShowToastMessage(string text)
    {
    }

    public bool WasChartBoostActive()
    {
        return false;
    }

    public void RateApp()
    {
        // Offline, this shows the no-connection screen. Online, it only raises waitRateGame for
        // other code to act on.
        if(Application.internetReachability == NetworkReachability.NotReachable)
        {
            noConnectionScreen.SetActive(true);
            return;
        }

        waitRateGame = true;
    }

    public string ReturnAdmobAppID()
    {
       return "";
    }

    public string ReturnNativeInterstitialID_ULAZ()
    {
        return "";
    }

    public string ReturnNativeInterstitialID_END_LVL()
    {
        return "";
    }

    public void SetNativeAdLoaded(bool loaded)
    {
    }


    //DIALOGS
    public void Buy_Consumable_InApp(string in_app_id)
    {
        // The reachability check comes first, so offline requests never reach SteamScript.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            noConnectionScreen.SetActive(true);
            return;
        }

        // Each known package ID goes to SteamScript with a fixed numeric string as the first
        // argument and the ID itself as the second. Any other ID goes straight to
        // BadMicrotransactionCallback.
        if (in_app_id.Equals("paket1"))
        {
            Debug.Log("Starting purachase paket1");
            SteamScript.instance.StartPurchase("1", "paket1");
        }
        else if (in_app_id.Equals("paket2"))
        {
            Debug.Log("Starting purachase paket2");
            SteamScript.instance.StartPurchase("2", "paket2");
        }
        else if (in_app_id.Equals("paket3"))
        {
            Debug.Log("Starting purachase paket3");
            SteamScript.instance.StartPurchase("3", "paket3");
        }
        else if (in_app_id.Equals("paket_special"))
        {
            Debug.Log("Starting purachase paket special");
            SteamScript.instance.StartPurchase("4", "paket_special");
        }
        else if (in_app_id.Equals("paket_special_1"))
        {
            Debug.Log("Starting purachase paket special 1");
            SteamScript.instance.StartPurchase("5", "paket_special_1");
        }
        else
        {
            SteamScript.instance.BadMicrotransactionCallback();
        }
    }

    public void ConsumableInAppBought(string in_app_id)
    {
        string mojCoin = PlayerPrefsX.GetLong("coins").ToString();

        // Several IDs share a grant: paket1, paket_special and paket1_old give 3000 coins; paket2
        // and its old variants give 8500; paket3, paket_special_1 and paket3_old give 20000;
        // doubleCoins gives 40000. Each coin case sets package_bought and shows the amount in
        // child 4 of child 3.
        switch (in_app_id)
        {
		case "paket1":
        case "paket_special":
            case "paket1_old":
                PlayerPrefs.SetInt("package_bought", 1);

                        PlayerPrefsController.instance.CoinsPlus(3000);

                // Coin layout: turns on child 4 and children 4, 6 and 9 of child 3, and turns off
                // 5, 7, 10 and 12. The other coin cases repeat this pattern exactly.
                AfterBuy.transform.GetChild(4).gameObject.SetActive(true);
                AfterBuy.transform.GetChild(3).GetChild(4).gameObject.SetActive(true);
                AfterBuy.transform.GetChild(3).GetChild(5).gameObject.SetActive(false);
                AfterBuy.transform.GetChild(3).GetChild(6).gameObject.SetActive(true);
                AfterBuy.transform.GetChild(3).GetChild(7).gameObject.SetActive(false);
                AfterBuy.transform.GetChild(3).GetChild(9).gameObject.SetActive(true);
                AfterBuy.transform.GetChild(3).GetChild(10).gameObject.SetActive(false);
                AfterBuy.transform.GetChild(3).GetChild(12).gameObject.SetActive(false);

                AfterBuy.transform.GetChild(3).GetChild(4).gameObject.GetComponent<Text>().text = "3000";
                break;

            case "paket2":
            case "paket2_old":
            case "paket2_special_old":
                PlayerPrefs.SetInt("package_bought", 1);

					PlayerPrefsController.instance.CoinsPlus(8500);

                AfterBuy.transform.GetChild(4).gameObject.SetActive(true);
                AfterBuy.transform.GetChild(3).GetChild(4).gameObject.SetActive(true);
                AfterBuy.transform.GetChild(3).GetChild(5).gameObject.SetActive(false);
                AfterBuy.transform.GetChild(3).GetChild(6).gameObject.SetActive(true);
                AfterBuy.transform.GetChild(3).GetChild(7).gameObject.SetActive(false);
                AfterBuy.transform.GetChild(3).GetChild(9).gameObject.SetActive(true);
                AfterBuy.transform.GetChild(3).GetChild(10).gameObject.SetActive(false);
                AfterBuy.transform.GetChild(3).GetChild(12).gameObject.SetActive(false);
                AfterBuy.transform.GetChild(3).GetChild(4).gameObject.GetComponent<Text>().text = "8500";
                break;
            case "paket3":
            case "paket_special_1":
            case "paket3_old":
                PlayerPrefs.SetInt("package_bought", 1);

					PlayerPrefsController.instance.CoinsPlus(20000);

                AfterBuy.transform.GetChild(4).gameObject.SetActive(true);
                AfterBuy.transform.GetChild(3).GetChild(4).gameObject.SetActive(true);
                AfterBuy.transform.GetChild(3).GetChild(5).gameObject.SetActive(false);
                AfterBuy.transform.GetChild(3).GetChild(6).gameObject.SetActive(true);
                AfterBuy.transform.GetChild(3).GetChild(7).gameObject.SetActive(false);
                AfterBuy.transform.GetChild(3).GetChild(9).gameObject.SetActive(true);
                AfterBuy.transform.GetChild(3).GetChild(10).gameObject.SetActive(false);
                AfterBuy.transform.GetChild(3).GetChild(12).gameObject.SetActive(false);
                AfterBuy.transform.GetChild(3).GetChild(4).gameObject.GetComponent<Text>().text = "20000";
                break;

            case "doubleCoins":
                PlayerPrefs.SetInt("package_bought", 1);

                PlayerPrefsController.instance.CoinsPlus(40000);
                AfterBuy.transform.GetChild(4).gameObject.SetActive(true);
                AfterBuy.transform.GetChild(3).GetChild(4).gameObject.SetActive(true);
                AfterBuy.transform.GetChild(3).GetChild(5).gameObject.SetActive(false);
                AfterBuy.transform.GetChild(3).GetChild(6).gameObject.SetActive(true);
                AfterBuy.transform.GetChild(3).GetChild(7).gameObject.SetActive(false);
                AfterBuy.transform.GetChild(3).GetChild(9).gameObject.SetActive(true);
                AfterBuy.transform.GetChild(3).GetChild(10).gameObject.SetActive(false);
                AfterBuy.transform.GetChild(3).GetChild(12).gameObject.SetActive(false);

                AfterBuy.transform.GetChild(3).GetChild(4).gameObject.GetComponent<Text>().text = "40000";
                break;

            // The no-ads layout turns on 5, 7 and 10 instead of the coin children. It grants no
            // coins and does not set package_bought.
            case "noAds":
                AfterBuy.transform.GetChild(4).gameObject.SetActive(false);
                AfterBuy.transform.GetChild(3).GetChild(4).gameObject.SetActive(false);
                AfterBuy.transform.GetChild(3).GetChild(5).gameObject.SetActive(true);
                AfterBuy.transform.GetChild(3).GetChild(6).gameObject.SetActive(false);
                AfterBuy.transform.GetChild(3).GetChild(7).gameObject.SetActive(true);
                AfterBuy.transform.GetChild(3).GetChild(9).gameObject.SetActive(false);
                AfterBuy.transform.GetChild(3).GetChild(10).gameObject.SetActive(true);
                AfterBuy.transform.GetChild(3).GetChild(12).gameObject.SetActive(false);
                break;

            // Differs from noAds only in hiding child 5 and showing child 12.
            case "noAds_restore":
                AfterBuy.transform.GetChild(4).gameObject.SetActive(false);
                AfterBuy.transform.GetChild(3).GetChild(4).gameObject.SetActive(false);
                AfterBuy.transform.GetChild(3).GetChild(5).gameObject.SetActive(false);
                AfterBuy.transform.GetChild(3).GetChild(6).gameObject.SetActive(false);
                AfterBuy.transform.GetChild(3).GetChild(7).gameObject.SetActive(true);
                AfterBuy.transform.GetChild(3).GetChild(9).gameObject.SetActive(false);
                AfterBuy.transform.GetChild(3).GetChild(10).gameObject.SetActive(true);
                AfterBuy.transform.GetChild(3).GetChild(12).gameObject.SetActive(true);
                break;

        }

        // Runs for every ID. An unmatched ID shows the panel with whatever child states were left
        // from before.
        AfterBuy.SetActive(true);
    }

    public void RestorePurchase()
    {
    }
    //END DIALOGS


    //CENE
    public void Paket1Cena(string cena)
    {
        // Copies the store-formatted price string into every linked Text, and an empty array
        // changes nothing. The other loop-based price setters below work the same way.
        foreach (Text t in paket1cenaText)
        {
            t.text = cena;
        }
    }

    public void Paket2Cena(string cena)
    {
        foreach (Text t in paket2cenaText)
        {
            t.text = cena;
        }
    }

    public void Paket3Cena(string cena)
    {
        foreach (Text t in paket3cenaText)
        {
            t.text = cena;
        }
    }

    public void PaketSpecialCena(string cena)
    {
        Debug.Log("greske PaketSpecialCena primio "+cena);
    }

    public void PaketSpecialCena_1(string cena)
    {
        Debug.Log("greske PaketSpecial_1_Cena primio " + cena);
    }

    public void PaketNoAdsCena(string cena)
    {
        foreach (Text t in paketNoAdsCenaText)
        {
            t.text = cena;
        }
    }

    //stare cene
    public void Paket1_old_Cena(string cena)
    {
        foreach (Text t in paket1_old_cenaText)
        {
            t.text = cena;
        }
    }

    public void Paket2_old_Cena(string cena)
    {
        foreach (Text t in paket2_old_cenaText)
        {
            t.text = cena;
        }
    }

    public void Paket3_old_Cena(string cena)
    {
        foreach (Text t in paket3_old_cenaText)
        {
            t.text = cena;
        }
    }

    public void PaketSpecial_old_Cena(string cena)
    {
        Debug.Log("greske PaketSpecialCena primio " + cena);

        // Expects three fields separated by underscores: current price, old price and coin count,
        // as in 0.99_1.99_3000. Fewer than three fields throw IndexOutOfRangeException, and extra
        // fields are ignored.
        string[] parts = cena.Split(new char[] { '_' });
        string cenaS = parts[0];
        string cenaStaraS = parts[1];
        string cenaBrojCoinaS = parts[2];

        foreach (Text t in paketSpecial_old_CenaText)
        {
            t.text = cenaS;
        }
        foreach (Text t in paketSpecial_old_StaraCenaText)
        {
            t.text = cenaStaraS;
        }
        foreach (Text t in paketSpecial_old_BrojCoinaText)
        {
            t.text = cenaBrojCoinaS;
        }
    }

    public void LoadFromGPService()
    {
        // Loads and saves use the slot in the static slotID, which must be set before these
        // methods are called.
        SaveLoadControll.control.LoadGame(slotID);
    }

    public void SaveOnGPService()
    {
        Debug.Log("SAVE GAME!");
        SaveLoadControll.control.SaveGame(slotID);
        // Runs after SaveGame returns, on whichever slot SaveLoadSlot marks as current.
        SaveLoadSlot.currentSaveSlot.WaitForSuccessfulSave();
    }

    public void SnimiFajloveSaClauda()
    {
        // Counts the local save files five seconds later through the coroutine below. The name
        // string must match that method.
        StartCoroutine("ProveriPosleUcitavanja");
    }

    IEnumerator ProveriPosleUcitavanja()
    {
        yield return new WaitForSeconds(5);
        ProveriBrojSnimljenihFajlova();
    }

    public void SnimljeniSuFajloviSaClauda(string arg)
    {
        ProveriBrojSnimljenihFajlova();
    }

    public void ProveriBrojSnimljenihFajlova()
    {

        // Probes playerInfo1.dat, playerInfo2.dat and so on until one is missing, so a gap stops
        // the scan. For example, files 1 and 2 give brojFajlova 3 and brojNadjenih 2; a later call
        // after file 3 appears raises the count to 3.
        while (File.Exists(Application.persistentDataPath
                            + "/playerInfo" + brojFajlova.ToString() + ".dat"))
        {
            brojFajlova++;
            brojNadjenih++;
        }

        PlayerPrefs.SetInt("brojSacuvanihProgresa", brojNadjenih);

        
    }

    public void UspesnoSnimljenoNaClaud(string arg)
    {
        
    }

    public void GreskaUSnimanju(string arg)
    {

    }

    public void NijeDostupanClaud(string arg)
    {
        CLOUD_ENABLED = false;
        
    }

    public void DostupanClaud(string arg)
    {
        CLOUD_ENABLED = true;
        
    }

    public void OtherGames(string para)
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            noConnectionScreen.SetActive(true);
            return;
        }
        // Opens whatever URL the caller passes, after the same reachability check as the other
        // link methods.
        Application.OpenURL(para);
    }

    public void MuteSound(string x)
    {
        // Case-sensitive: on mutes the master channel, off unmutes it, and any other value does
        // nothing.
        if (x == "on")
        {
            SoundsController.soundsController.MuteMaster();

        }
        else if (x == "off")
        {
            SoundsController.soundsController.UnmuteMaster();
        }

    }

    public void CallToastMsgNoMoreHints(string x)
    {
        ToastController.instance.ShowToast(x);
    }


    public void ProveriAdsIntervalAfterLevel()
    {
    }
    public void ProveriAdsIntervalBeforeLevel()
    {
    }

    public void ProveriAdsIntervalLevel()
    {
    }



    public bool ShowInterstitialFirstEntry()
    {
        // The first call stores show_int_first_enter and returns whether
        // GradientValues.random_double_first_four_levels equals the string 1. Every later call
        // finds the key and returns true.
        if (PlayerPrefs.HasKey("show_int_first_enter"))
        {
            return true;
        }
        PlayerPrefs.SetInt("show_int_first_enter", 1);

        return GradientValues.random_double_first_four_levels.Equals("1");
    }


    public void CheckShowSpinnerText()
    {
    }

    public void CheckEndLevelReward()
    {
    }

    public void CheckNoAdsMode(string arg)
    {
    }

    public void ReturnGirlType()
    {
    }

    public void HighLtvHelpClick()
    {
    }

    public void CheckSpender()
    {
    }

    public void CheckChristmas()
    {
    }


    public void CheckTimeForHint()
    {
    }


    public void CheckToUnlockAll()
    {
    }

    public int CheckDeviceVolume()
    {
        // Returns the field as it stands. This class never assigns it, so the value comes from the
        // inspector or other code.
        Debug.Log("MyVolume " + deviceVolume);
        return deviceVolume;
    }

    public void GetItOnGooglePlay()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            noConnectionScreen.SetActive(true);
            return;
        }
    }

    public void GetItOnAppStore()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            noConnectionScreen.SetActive(true);
            return;
        }
    }

}
