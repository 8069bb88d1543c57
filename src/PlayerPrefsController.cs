/*
 * Keeps the player's saved progress, scores, coins, hints and skips in PlayerPrefs and drives the
 * start screen and coin shop from them. Awake sets the static instance and may pre-unlock every
 * level; Start grants fresh-install bonuses once and sorts the install into one of three version
 * flags. StartScreenLoad waits a short delay, then a coroutine waits for RasporedNivoa to finish
 * loading before it reads progress, picks the level to resume, and resizes the stored points array
 * to the current level count. Coin purchases go through BuyFromShop, which deducts coins, grants
 * items through HelpScreen and reports spending milestones.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

public class PlayerPrefsController : MonoBehaviour
{
    /// <summary>
    /// Set in Start when the key named by lastVersion_key exists; a first start writes that key, so
    /// new installs always end up here.
    /// </summary>
    public static bool lastVersion = false;
    /// <summary>
    /// Only the presence of this key is checked; the stored value is never read.
    /// </summary>
    public static string lastVersion_key = "Version_2_11";


    public static bool startedInVersion_1_3 = false;
    public static bool startedInVersion_1_0 = false;
    /// <summary>
    /// Written to "novi_raspored_nivoa" by UnlockAll.
    /// </summary>
    public static int[] raspored = { 0, 1, 2, 3, 4, 55, 6, 7, 8, 9, 10, 11, 100, 12, 70, 131, 101, 102, 14, 40, 16, 17, 18, 103, 19, 20, 21, 139, 104, 22, 23, 105, 24, 5, 47, 27, 106, 28, 86, 30, 31, 138, 32, 107, 33, 34, 35, 108, 36, 25, 38, 132, 109, 39, 15, 41, 129, 110, 42, 60, 44, 45, 111, 46, 26, 48, 137, 125, 49, 50, 112, 51, 52, 53, 54, 37, 113, 56, 57, 58, 59, 114, 133, 43, 128, 61, 62, 63, 115, 64, 65, 66, 116, 67, 68, 69, 13, 71, 72, 135, 117, 73, 127, 74, 75, 118, 76, 77, 78, 79, 80, 81, 119, 82, 83, 84, 136, 85, 29, 120, 87, 88, 89, 90, 121, 91, 122, 92, 93, 94, 95, 130, 96, 97, 98, 126, 123, 124, 134, 99 };
    public Text numOfPointsField;
    public Text currentLevel;
    public Transform playButtonMainText;
    public Text coins;
    public static string txt;
    public GameObject AdMob;

    public SpinTheWheel stw;
    public HelpScreen hs;
    public GameObject helpScreen;
    public GameObject getSkipScreen;
    public GameObject getHintScreen;
    public GameObject shopScreen;
    public GameObject regularShop;
    public Text coins2;
    public static PlayerPrefsController instance;
    public static int freeHints;


    /// <summary>
    /// One score per level index. Entries of -1 or -2 hold no score, and SumOfPoints skips anything
    /// not above zero.
    /// </summary>
    public int[] pointsArray;
    /// <summary>
    /// Index of the first level not yet completed, loaded from the "progress" pref.
    /// </summary>
    public int levelDone;
    public int lastPlayed;
    public int lastPlayedText;
    private int wantsToWatchAds;
    /// <summary>
    /// False only until the first StartScreenLoadCorutine run, which uses a different rule for
    /// choosing lastPlayed.
    /// </summary>
    private bool notFirstLoad;
    public int FirstStart;

    public GameObject PointerSpin;

    private void Awake()
    {
        // A missing "start" key reads as 0, which marks a first launch.
        FirstStart = PlayerPrefs.GetInt("start");

        CommunicationController.communicationController.CheckToUnlockAll();
        // UnlockAll does not write "start", so Start still sees FirstStart == 0 afterwards and
        // also grants the first-launch bonuses.
        if (FirstStart == 0 && CommunicationController.communicationController.unlockAll) {
            UnlockAll();
        }
        Debug.unityLogger.logEnabled = true;

        // Assigned last, so code that Awake triggers must not rely on
        // PlayerPrefsController.instance.
        instance = this;

    }
    /// <summary>
    /// Overwrites saved progress so that every level counts as unlocked. The points are -2, not the
    /// -1 used for new arrays, and both add nothing to SumOfPoints. It also writes "novi_korisnik",
    /// but a first start writes lastVersion_key as well, and that key is checked first.
    /// </summary>
    void UnlockAll()
    {
        int[] unlockedPointsArray = new int[140];
        for (int i = 0; i < unlockedPointsArray.Length; i++)
        {
            // The 140 entries here may differ from RasporedNivoa.ukupnoNivoa;
            // StartScreenLoadCorutine later pads or trims the array to that count.
            unlockedPointsArray[i] = -2;
        }
        PlayerPrefsX.SetIntArray("points", unlockedPointsArray);
        PlayerPrefs.SetInt("lastPlayed", 139);
        PlayerPrefs.SetInt("progress", 139);
        PlayerPrefsX.SetIntArray("novi_raspored_nivoa", raspored);
        PlayerPrefs.SetInt("novih_25", 1);
        PlayerPrefs.SetInt("novi_korisnik", 1);
    }

    private void Start()
    {
        // Without the key, freeHints keeps its static value, which is 0 unless something else has
        // set it.
        if (PlayerPrefs.HasKey("freeHints"))
        {
           freeHints= PlayerPrefs.GetInt("freeHints");
        }
        FirstStart = PlayerPrefs.GetInt("start");
        Debug.Log(FirstStart + " 0 = new start");
        // This block runs once per install: it ends by writing "start" = 1, and later launches
        // skip it.
        if (FirstStart == 0)
        {
            Debug.Log("user_property FirstStart");
            PlayerPrefs.SetString(lastVersion_key, "aaa");
            freeHints = 5; PlayerPrefs.SetInt("freeHints", freeHints);
            // CoinsPlus writes to the coins label, so that field must be assigned before Start
            // runs.
            CoinsPlus(500);
            AddHints(500);
            AddSkips(500);
            FirstStart = 1; PlayerPrefs.SetInt("start", FirstStart);
            Debug.Log("user_property komunikacija startovala " + (CommunicationController.communicationController != null));
        }

        // The checks are ordered: lastVersion_key wins over "novi_korisnik", and an install with
        // neither key is flagged as startedInVersion_1_0.
        if (PlayerPrefs.HasKey(lastVersion_key))
        {
            lastVersion = true;
        }
        else if (PlayerPrefs.HasKey("novi_korisnik"))
        {
            startedInVersion_1_3 = true;
        }
        else
        {
            startedInVersion_1_0 = true;
        }

        CoinHelper.showOldInapps = false;

        RasporedNivoa.instance.FixLevels();
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        CommunicationController.communicationController.SetPricesAgain();

    }
    /// <summary>
    /// Shows PointerSpin only on the first call ever, then stores "spin" = 1 to hide it afterwards.
    /// Stored values other than 0 or 1 leave the pointer unchanged.
    /// </summary>
    public void CheckIfFirstTimeSpinner()
    {
        int scanned = PlayerPrefs.GetInt("spin");
        if (scanned == 1)
        {
            PointerSpin.SetActive(false);

        }
        else if (scanned == 0)
        {
            PointerSpin.SetActive(true);


            PlayerPrefs.SetInt("spin", 1);
        }
    }
    //Adding hints and skips
    public void AddHints(int i)
    {
        Debug.Log("AddHints");


        int hintsLeft = PlayerPrefs.GetInt("hintsLeft");
        PlayerPrefs.SetInt("hintsLeft", hintsLeft + i);
    }

    public void AddSkips(int i)
    {

        int skipsLeft = PlayerPrefs.GetInt("skipsLeft");
        Debug.Log("AddSkips");

        PlayerPrefs.SetInt("skipsLeft", skipsLeft + i);
    }
    private void OnApplicationFocus(bool focus)
    {
    }
    /// <summary>
    /// Sets the camera FOV, then starts the coroutine that fills the start screen. It is reached
    /// through StartScreenLoad's 0.02 s Invoke.
    /// </summary>
    public void StartScreenLoadDelay()
    {
        SetCameraFieldOfView();
        StartCoroutine(StartScreenLoadCorutine());
    }
    IEnumerator StartScreenLoadCorutine()
    {
        // Waits one frame at a time; without this wait, ukupnoNivoa and the index/ID lookups below
        // could still be unloaded.
        while (!RasporedNivoa.instance.rasporedUcitan)
        {
            yield return null;
        }

        levelDone = PlayerPrefs.GetInt("progress");
        if (!notFirstLoad)
        {
            // On the first load, a player who has not reached the last level resumes at the first
            // unfinished one. For example, with 140 levels, progress 12 gives lastPlayed 12, but
            // progress 139 uses the saved "lastPlayed" instead.
            lastPlayed = levelDone >= RasporedNivoa.instance.ukupnoNivoa - 1 ? PlayerPrefs.GetInt("lastPlayed") : levelDone;
            notFirstLoad = true;
        }
        else
        {
            lastPlayed = PlayerPrefs.GetInt("lastPlayed");
        }

        // One-based number for display: index 0 shows as level 1.
        lastPlayedText = lastPlayed + 1;
        // lastPlayed is an index into the level order; the level ID is looked up from it for
        // LevelController.currentLevelID.
        int levelID = RasporedNivoa.instance.UzmiIDPoIndexu(lastPlayed);
        GetComponent<LevelController>().ToLevel(lastPlayed);
        SetPositionPlayBtn();
        LevelController.currentLevelID = levelID;
        // An empty stored array is treated as a new save: music is switched on and every level is
        // set to -1, meaning no score.
        if (PlayerPrefsX.GetIntArray("points").Length == 0)
        {
            PlayerPrefsX.SetBool("music", true);
            int[] points = new int[RasporedNivoa.instance.ukupnoNivoa];
            for (int i = 0; i < points.Length; i++)
            {
                points[i] = -1;
            }
            PlayerPrefsX.SetIntArray("points", points);
        }
        pointsArray = PlayerPrefsX.GetIntArray("points");
        // Pads or trims to the current level count while keeping existing scores. For example, 120
        // stored entries and 140 levels keep entries 0–119 and set entries 120–139 to -1.
        if (pointsArray.Length != RasporedNivoa.instance.ukupnoNivoa)
        {
            Debug.Log("Pravim nov points array");
            int[] pointsArrayNew = new int[RasporedNivoa.instance.ukupnoNivoa];
            for (int i = 0; i < RasporedNivoa.instance.ukupnoNivoa; i++)
            {
                if (i < pointsArray.Length)
                {
                    pointsArrayNew[i] = pointsArray[i];
                }
                else
                {
                    pointsArrayNew[i] = -1;
                }
            }
            pointsArray = pointsArrayNew;
            PlayerPrefsX.SetIntArray("points", pointsArray);
        }
        numOfPointsField.text = SumOfPoints().ToString();
        LoadCoins(coins);
    }
    public void StartScreenLoad()
    {
        Invoke("StartScreenLoadDelay", 0.02f);
    }
    /// <summary>
    /// The new array is all zeros rather than -1. SumOfPoints still gives 0, and "progress" is left
    /// untouched.
    /// </summary>
    public void ResetScore()
    {

        pointsArray = new int[RasporedNivoa.instance.ukupnoNivoa];
        PlayerPrefsX.SetIntArray("points", pointsArray);
        numOfPointsField.text = SumOfPoints().ToString();
    }
    public void ResetProgress()
    {
        levelDone = 0;
        PlayerPrefs.SetInt("progress", levelDone);
    }
    /// <summary>
    /// index is a level ID; UzmiIndexPoID turns it into the array slot. The rounded score replaces
    /// the old one, even if it is lower.
    /// </summary>
    public void UpdatePointsAndProgress(int index, float value, int coinsWon)
    {
        int score = Mathf.RoundToInt(value);
        CoinsPlus(coinsWon);
        int indxx = RasporedNivoa.instance.UzmiIndexPoID(index);
        pointsArray[indxx] = score;
        PlayerPrefsX.SetIntArray("points", pointsArray);
        numOfPointsField.text = SumOfPoints().ToString();
        Debug.Log("<><><>LEVEL UpdatePointsAndProgress currentLevelID=" + levelDone);
        // Progress moves only when the finished level is at or past the frontier. With levelDone
        // 5, finishing index 5 sets it to 6, while replaying index 3 changes nothing. Once
        // levelDone reaches ukupnoNivoa - 1, it stays there.
        if (indxx >= levelDone)
        {
            levelDone = levelDone >= RasporedNivoa.instance.ukupnoNivoa - 1 ? levelDone : indxx + 1;
            Debug.Log("<><><>LEVEL UpdatePointsAndProgress usnimava se progress - levelDone=" + levelDone);
            PlayerPrefs.SetInt("progress", levelDone);
        }

        lastPlayedText = levelDone + 1;
        currentLevel.GetComponent<LocalizedText>().Refresh();
    }
    public void LoadCoins(Text field)
    {
        field.text = PlayerPrefsX.GetLong("coins").ToString();
    }
    /// <summary>
    /// Coins are stored as a long through PlayerPrefsX. A negative argument subtracts, and nothing
    /// here stops the total from going below zero. Only the main coins label is refreshed.
    /// </summary>
    public void CoinsPlus(int numOfCoins)
    {
        long coinsTotal = PlayerPrefsX.GetLong("coins");
        coinsTotal += numOfCoins;
        coins.text = coinsTotal.ToString();
        PlayerPrefsX.SetLong("coins", coinsTotal);

        // Triggers GPlaySkripta's AutoSave only when that singleton exists, so coin changes before
        // it is set up are not auto-saved.
        if (GPlaySkripta.gPlaySkripta != null)
        {
            GPlaySkripta.gPlaySkripta.AutoSave();
        }

    }
    /// <summary>
    /// Adds only positive entries, so the -1 and -2 markers and zeros add nothing.
    /// </summary>
    public int SumOfPoints()
    {
        int total = 0;
        foreach (int points in pointsArray)
        {
            if (points > 0)
                total += points;
        }
        return total;
    }
    void SetCameraFieldOfView()
    {
        // Portrait ratio, height over width. For example, 1920/1080 ≈ 1.778 gives an FOV of about
        // 75.96 × 1.778 + 7.02 ≈ 142.1.
        float ratio = (float)Screen.height / Screen.width;
        gameObject.GetComponent<Camera>().fieldOfView = 75.960175f * ratio + 7.0198717f;
    }
    public void GoToUrl(string s)
    {
    }
    public void SetLevel()
    {

        if (levelDone != 0)
        {
            currentLevel.GetComponent<LocalizedText>().Refresh();
        }
    }
    /// <summary>
    /// Costs 200 coins for one hint through HelpScreen. Unlike BuyFromShop, it does not call
    /// CalculateSpendCoin and refreshes only coins2. If coins run short, it swaps the hint screen
    /// for the shop.
    /// </summary>
    public void BuySingleHint()
    {
        if (PlayerPrefsX.GetLong("coins") >= 200)
        {

            long coins = PlayerPrefsX.GetLong("coins");
            PlayerPrefsX.SetLong("coins", coins - 200);
            hs.AddHints(1);
            LoadCoins(coins2);
            helpScreen.SetActive(true);
            getHintScreen.SetActive(false);
        }
        else
        {
            getHintScreen.SetActive(false);
            shopScreen.SetActive(true);
        }
    }
    /// <summary>
    /// Same flow as BuySingleHint, but costs 500 coins and grants one skip.
    /// </summary>
    public void BuySingleSkip()
    {
        if (PlayerPrefsX.GetLong("coins") >= 500)
        {

            long coins = PlayerPrefsX.GetLong("coins");
            PlayerPrefsX.SetLong("coins", coins - 500);
            hs.AddSkips(1);
            LoadCoins(coins2);
            helpScreen.SetActive(true);
            getSkipScreen.SetActive(false);
        }
        else
        {
            getSkipScreen.SetActive(false);
            shopScreen.SetActive(true);
        }
    }
    /// <summary>
    /// Starts the special-offer timer and switches the children of the in-level shop or the regular
    /// shop by fixed positions. The chosen object therefore needs at least 16 children in this
    /// exact order.
    /// </summary>
    void NotEnoughCoins()
    {
        SpecialOfferTimer.instance.StartCounting();
        if (LevelController.instance.LevelUI.activeSelf)
        {
            shopScreen.transform.GetChild(0).gameObject.SetActive(false);
            shopScreen.transform.GetChild(1).gameObject.SetActive(true);
            shopScreen.transform.GetChild(2).gameObject.SetActive(true);
            shopScreen.transform.GetChild(9).gameObject.SetActive(true);
            shopScreen.transform.GetChild(10).gameObject.SetActive(false);
            shopScreen.transform.GetChild(11).gameObject.SetActive(false);
            shopScreen.transform.GetChild(12).gameObject.SetActive(true);
            shopScreen.transform.GetChild(13).gameObject.SetActive(false);
            shopScreen.transform.GetChild(14).gameObject.SetActive(false);
            shopScreen.transform.GetChild(15).gameObject.SetActive(true);
        }
        else
        {
            regularShop.transform.GetChild(0).gameObject.SetActive(false);
            regularShop.transform.GetChild(1).gameObject.SetActive(true);
            regularShop.transform.GetChild(2).gameObject.SetActive(true);
            regularShop.transform.GetChild(9).gameObject.SetActive(true);
            regularShop.transform.GetChild(10).gameObject.SetActive(false);
            regularShop.transform.GetChild(11).gameObject.SetActive(false);
            regularShop.transform.GetChild(12).gameObject.SetActive(true);
            regularShop.transform.GetChild(13).gameObject.SetActive(false);
            regularShop.transform.GetChild(14).gameObject.SetActive(false);
            regularShop.transform.GetChild(15).gameObject.SetActive(true);
        }

    }
    /// <summary>
    /// Maps an ID to a price and an item count: 0–4 are skips (500/1, 1350/3, 2000/5, 3500/10,
    /// 7500/25), and 5–8 are hints (200/1, 900/5, 3000/25, 1600/10). Any other ID does nothing.
    /// </summary>
    public void BuyFromShop(int ID)
    {
        switch (ID)
        {
            //SKIP
            case 0:
                if (PlayerPrefsX.GetLong("coins") >= 500)
                {
                    long coins = PlayerPrefsX.GetLong("coins");
                    PlayerPrefsX.SetLong("coins", coins - 500);
                    // Called after the deduction and only when the purchase goes through, so
                    // failed attempts are not counted toward spending milestones.
                    CalculateSpendCoin(500);
                    hs.AddSkips(1);
                    LoadCoins(coins2);
                    // Both coin labels are refreshed because the shop can be open from inside a
                    // level or from the menu.
                    LoadCoins(this.coins);

                }
                else
                {
                    NotEnoughCoins();
                }
                break;


            case 1:
                //SKIP - 3
                if (PlayerPrefsX.GetLong("coins") >= 1350)
                {
                    long coins = PlayerPrefsX.GetLong("coins");
                    PlayerPrefsX.SetLong("coins", coins - 1350);
                    CalculateSpendCoin(1350);
                    hs.AddSkips(3);
                    LoadCoins(coins2);
                    LoadCoins(this.coins);

                }
                else
                {
                    NotEnoughCoins();
                }
                break;

            case 2:
                //SKIP - 5

                if (PlayerPrefsX.GetLong("coins") >= 2000)
                {
                    long coins = PlayerPrefsX.GetLong("coins");
                    PlayerPrefsX.SetLong("coins", coins - 2000);
                    CalculateSpendCoin(2000);
                    hs.AddSkips(5);
                    LoadCoins(coins2);
                    LoadCoins(this.coins);
                }
                else
                {
                    NotEnoughCoins();
                }
                break;

            case 3:
                //SKIP - 10
                if (PlayerPrefsX.GetLong("coins") >= 3500)
                {

                    long coins = PlayerPrefsX.GetLong("coins");
                    PlayerPrefsX.SetLong("coins", coins - 3500);
                    CalculateSpendCoin(3500);
                    hs.AddSkips(10);
                    LoadCoins(coins2);
                    LoadCoins(this.coins);
                }
                else
                {
                    NotEnoughCoins();
                }
                break;

            case 4:
                //SKIP - 25
                if (PlayerPrefsX.GetLong("coins") >= 7500)
                {
                    long coins = PlayerPrefsX.GetLong("coins");
                    PlayerPrefsX.SetLong("coins", coins - 7500);
                    CalculateSpendCoin(7500);
                    hs.AddSkips(25);
                    LoadCoins(coins2);
                    LoadCoins(this.coins);
                }
                else
                {
                    NotEnoughCoins();
                }
                break;
            //HINT
            case 5:
                if (PlayerPrefsX.GetLong("coins") >= 200)
                {
                    long coins = PlayerPrefsX.GetLong("coins");
                    PlayerPrefsX.SetLong("coins", coins - 200);
                    CalculateSpendCoin(200);
                    hs.AddHints(1);
                    LoadCoins(coins2);
                    LoadCoins(this.coins);
                }
                else
                {
                    NotEnoughCoins();
                }
                break;
            case 6:
                //HINT - 5
                if (PlayerPrefsX.GetLong("coins") >= 900)
                {

                    long coins = PlayerPrefsX.GetLong("coins");
                    PlayerPrefsX.SetLong("coins", coins - 900);
                    CalculateSpendCoin(900);
                    hs.AddHints(5);
                    LoadCoins(coins2);
                    LoadCoins(this.coins);
                }
                else
                {
                    NotEnoughCoins();
                }
                break;

            case 7:
                //HINT - 25

                if (PlayerPrefsX.GetLong("coins") >= 3000)
                {

                    long coins = PlayerPrefsX.GetLong("coins");
                    PlayerPrefsX.SetLong("coins", coins - 3000);
                    CalculateSpendCoin(3000);
                    hs.AddHints(25);
                    LoadCoins(coins2);
                    LoadCoins(this.coins);
                }
                else
                {
                    NotEnoughCoins();
                }
                break;
            case 8:
                //HINT - 10
                if (PlayerPrefsX.GetLong("coins") >= 1600)
                {
                    long coins = PlayerPrefsX.GetLong("coins");
                    PlayerPrefsX.SetLong("coins", coins - 1600);
                    CalculateSpendCoin(1600);
                    hs.AddHints(10);
                    LoadCoins(coins2);
                    LoadCoins(this.coins);
                }
                else
                {
                    NotEnoughCoins();
                }
                break;

        }
    }
    /// <summary>
    /// Keeps a running total of coins spent in "coin_spend", and the highest milestone already
    /// reported in "coin_spend_log". Once 3000 has been reported, it returns without adding to the
    /// total.
    /// </summary>
    void CalculateSpendCoin(int coinsSpended)
    {
        int totalCoinsSpended = PlayerPrefs.GetInt("coin_spend");
        int coinLog = PlayerPrefs.GetInt("coin_spend_log");

        if (coinLog == 3000) return;
        totalCoinsSpended += coinsSpended;
        PlayerPrefs.SetInt("coin_spend", totalCoinsSpended);

        // Every milestone is sent under the same event name, with the threshold as the value.
        string eventSuffix = "B";
        // Each call reports at most one milestone, the highest one crossed, and skips any lower
        // ones that were jumped past. For example, spending 900 from 0 reports "750" but never
        // "200"; 1350 more (total 2250) reports "2000"; 900 more (3150) reports "3000".
        if (totalCoinsSpended >= 3000)
        {
            PlayerPrefs.SetInt("coin_spend_log", 3000);
            string eventName = "coins_spent_balance_" + eventSuffix;
            CommunicationController.communicationController.LogToFirebaseCoinsSpended(eventName, "3000");
        }
        else if (totalCoinsSpended >= 2000 && coinLog < 2000)
        {
            PlayerPrefs.SetInt("coin_spend_log", 2000);
            string eventName = "coins_spent_balance_" + eventSuffix;
            CommunicationController.communicationController.LogToFirebaseCoinsSpended(eventName, "2000");
        }
        else if (totalCoinsSpended >= 750 && coinLog < 750)
        {
            PlayerPrefs.SetInt("coin_spend_log", 750);
            string eventName = "coins_spent_balance_" + eventSuffix;
            CommunicationController.communicationController.LogToFirebaseCoinsSpended(eventName, "750");
        }
        else if (totalCoinsSpended >= 200 && coinLog < 200)
        {
            PlayerPrefs.SetInt("coin_spend_log", 200);
            string eventName = "coins_spent_balance_" + eventSuffix;
            CommunicationController.communicationController.LogToFirebaseCoinsSpended(eventName, "200");
        }


    }
    /// <summary>
    /// levelDone 0 means no level has been completed: the level label is hidden and the play text
    /// is shifted to fill the space. Otherwise the label is shown and refreshed. The final scale is
    /// set in both cases.
    /// </summary>
    public void SetPositionPlayBtn()
    {
        if (levelDone == 0)
        {
            Debug.Log(txt + "<<<<<< levelDone == 0");
            currentLevel.gameObject.SetActive(false);
            playButtonMainText.localScale = new Vector3(0.8f, 0.8f, 1);
            playButtonMainText.localPosition = new Vector3(-33, -115, 0);
        }
        else
        {
            currentLevel.gameObject.SetActive(true);
            currentLevel.GetComponent<LocalizedText>().Refresh();
            playButtonMainText.localScale = new Vector3(0.74f, 0.74f, 1);
            playButtonMainText.localPosition = new Vector3(-32, -93, 0);
            currentLevel.gameObject.transform.localPosition = new Vector3(-34.3802f, -221f, 0);
        }

        currentLevel.gameObject.transform.localScale = new Vector3(0.82f, 0.82f, 1);
    }
}
