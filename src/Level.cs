/*
 * Runs one playable level: on Start it sets the room's sounds and reverb, the hint and skip
 * buttons, coins and the scoring timer, and records the last played level. Each frame Update
 * lowers the score once maxTime has passed, until it settles at 50. FinishLevel runs once per
 * level, guarded by the static doorOpened. It fires onFinishLevel, then a coroutine opens the
 * door, switches music and reveals toNextLvl; ToYouWinScreen later shows the win screen and, on a
 * first completion, logs analytics and saves points. Static fields such as instance, doorOpened,
 * roomString, levelCamera and restarted share the current level's state with other controllers.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections.Generic;
using System;

public class Level : MonoBehaviour {

    /// <summary>
    /// Set in Awake, so it points at the most recently awakened Level; other scripts reach the
    /// current level through it.
    /// </summary>
    public static Level instance;
    private void Awake()
    {
        instance = this;
    }
    /// <summary>
    /// Room name; chooses the ambience, reverb and end-of-level music in the switch statements, and
    /// is copied to roomString.
    /// </summary>
    public string room;
    public int id;
    /// <summary>
    /// Passed to ArrowToHelp when the help timer starts or continues.
    /// </summary>
    [Range(0, 10)]
    public int tezina;
    public GameObject door;
    GameObject youWinScreen;
    GameObject pointsScreen;
    GameObject wellDoneScreen;
    /// <summary>
    /// Shown 0.3 s after the door animation starts in FinishLevelSynchorization.
    /// </summary>
    public GameObject toNextLvl;
    /// <summary>
    /// Seconds FinishLevelSynchorization waits before playing the door animation.
    /// </summary>
    public float enebleToNextLvlAfter;
    /// <summary>
    /// Invoked once from FinishLevel; its persistent listeners can be switched on or off by index
    /// through ActivateListenerOnFinish and DeactivateListenerOnFinish.
    /// </summary>
    public UnityEvent onFinishLevel;
    /// <summary>
    /// Current score; Update lowers it after maxTime and ToYouWinScreen saves it, with tutorial
    /// levels set to 1000 there.
    /// </summary>
    public float points;
    /// <summary>
    /// Seconds of play before the score starts dropping.
    /// </summary>
    public float maxTime;
    /// <summary>
    /// Overwritten with 600 in Start and Test before the drop rate is computed, so a value set on
    /// the component has no effect on scoring.
    /// </summary>
    public float zeroPointsTime;
    /// <summary>
    /// Set to 30 on start; FinishLevel offers twice this as the video reward and ToYouWinScreen
    /// saves it with the points.
    /// </summary>
    int coins;

    /// <summary>
    /// Static so that a finished level blocks a second FinishLevel call and keeps the skip button
    /// off until the next level start resets it.
    /// </summary>
    public static bool doorOpened;
    public static string roomString;

    public static string pointsText;
    private bool startTimer;
    private bool finished;
    private float pointsPerSecound;

    /// <summary>
    /// Seconds spent with the level UI active and the timer running; also sent with the end-level
    /// event.
    /// </summary>
    public float timePass;

    /// <summary>
    /// Taken from door on Start or Test; FinishLevelSynchorization plays "openDoor" on it.
    /// </summary>
    Animator doorAnimator;

    /// <summary>
    /// Colliders switched off by DisableTouch or DisableTouchFor, kept so that only those are
    /// turned back on.
    /// </summary>
    List<Collider> colliders;
    GameObject winScreen;

    /// <summary>
    /// The first Camera among this level's children, found on Start or Test.
    /// </summary>
    public static Camera levelCamera;

    /// <summary>
    /// Marks that the next level start event should be logged as a restart; CheckingLvlStarted
    /// reports it and clears it.
    /// </summary>
    public static bool restarted;

    /// <summary>
    /// Plays the metronome 0.4 s of unscaled time after the Muzicko room starts, so it runs even
    /// while Time.timeScale is zero.
    /// </summary>
    System.Collections.IEnumerator MetronomDelay2()
    {
        yield return new WaitForSecondsRealtime(0.4f);
        SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.MUSIC_ART_METRONOME);
    }

    /// <summary>
    /// Repeats Start's room sound, reverb, coin, button and scoring setup, without touching the
    /// hint fill, the star count, the timer or the music.
    /// </summary>
    public void Test()
    {
        TouchController.interactable = true;


        roomString = room;
        // Every branch sets the mixer's "reverb" parameter, 0 for Fizicko and -80 otherwise, so a
        // value left by the previous room never carries over.
        switch (room)
        {
            case "Basta":
                SoundsController.soundsController.mixer.SetFloat("reverb", -80);
                break;
            case "Istorija":
                SoundsController.soundsController.mixer.SetFloat("reverb", -80);
                break;
            case "Muzicko":

                StartCoroutine(MetronomDelay2());
                SoundsController.soundsController.mixer.SetFloat("reverb", -80);
                break;
            case "Hemija":
                // Checks the instantiated prefab name, so these extra sounds depend on the level
                // prefab keeping this name when cloned.
                if(this.gameObject.name.Equals("61(Clone)"))
                {
                    SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.GORIONIK);
                }
                SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.HEMIJA_POTION_BOILING);
                SoundsController.soundsController.mixer.SetFloat("reverb", -80);
                break;
            case "Informatika":
                SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.INFORMATIKA_MOUSE_CLICK);
                SoundsController.soundsController.mixer.SetFloat("reverb", -80);
                break;
            case "Fizicko":
                SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.GYM_ROPE);
                SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.GYM_RINGS);
                SoundsController.soundsController.mixer.SetFloat("reverb", 0);
                break;
            default:
                SoundsController.soundsController.mixer.SetFloat("reverb", -80);
                break;
        }
        if (room.Equals("Basta") && this.gameObject.name.Equals("22(Clone)"))
        {

            // Each of these sounds is started only when not already playing, so reloading a level
            // in the same room doesn't restart it.
            if (!SoundsController.soundsController.GameSounds[83].Clip.isPlaying)
            {
                SoundsController.soundsController.GameSounds[83].Clip.Play();
            }
        }
        if (room.Equals("Kantina") && this.gameObject.name.Equals("91(Clone)"))
        {
            if (!SoundsController.soundsController.GameSounds[83].Clip.isPlaying)
            {
                SoundsController.soundsController.GameSounds[83].Clip.Play();
            }
        }
        if (room.Equals("Podrum") && this.gameObject.name.Equals("104(Clone)"))
        {
            if (!SoundsController.soundsController.GameSounds[83].Clip.isPlaying)
            {
                SoundsController.soundsController.GameSounds[83].Clip.Play();
            }
        }
        if (room.Equals("Podrum") && this.gameObject.name.Equals("107(Clone)"))
        {
            if (!SoundsController.soundsController.GameSounds[160].Clip.isPlaying)
            {
                SoundsController.soundsController.GameSounds[160].Clip.Play();
            }
        }
        if (room.Equals("Podrum"))
        {
            if (!SoundsController.soundsController.GameSounds[175].Clip.isPlaying)
            {
                SoundsController.soundsController.GameSounds[175].Clip.Play();
            }
        }
        if (room.Equals("Garaza"))
        {
            if (!SoundsController.soundsController.GameSounds[175].Clip.isPlaying)
            {
                SoundsController.soundsController.GameSounds[175].Clip.Play();
            }
        }
        if (room.Equals("Kantina") && this.gameObject.name.Equals("27(Clone)"))
        {
            SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.FLIES_1);
            SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.FLIES_2);
            SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.FLIES_3);
        }
        if (ArrowToHelp.instance != null)
            ArrowToHelp.instance.RestartTimeForHelp();

        zeroPointsTime = 600;
        LevelController.hintUsed = false;
        askUsUsed = false;

        // Coins are loaded into the level UI and the start event is scheduled only when the level
        // UI is visible; CancelInvoke first drops every pending Invoke on this component, so only
        // one check is queued.
        if (LevelController.instance.LevelUI.activeInHierarchy)
        {
            PlayerPrefsController.instance.LoadCoins(LevelController.instance.LevelUI.transform.GetChild(5).transform.GetChild(1).gameObject.GetComponent<Text>());
            CancelInvoke();
            Invoke("CheckingLvlStarted", 1.5f);
        }
        // Zoom is allowed exactly when the level UI is active.
        TouchController.zoomEnabled = (LevelController.instance.LevelUI.activeInHierarchy);

        doorOpened = false;
        levelCamera = GetComponentInChildren<Camera>();
        youWinScreen = LevelController.instance.youWinScreen;
        pointsScreen = LevelController.instance.pointsScreen;
        wellDoneScreen = LevelController.instance.wellDoneScreen;
        coins = 30;
        LevelController.instance.useHintBtn.interactable = true;
        LevelController.instance.useSkipBtn.interactable = true;
        // lastPlayed stores the schedule position of LevelController.currentLevelID, not this
        // level's id.
        int index = RasporedNivoa.instance.UzmiIndexPoID(LevelController.currentLevelID);
        PlayerPrefs.SetInt("lastPlayed", index);

        timePass = 0;
        doorAnimator = door.GetComponent<Animator>();
        // With zeroPointsTime forced to 600, the rate spreads all points over the time between
        // maxTime and 600 s; e.g. points 1000 and maxTime 60 give 1000 / 540 ≈ 1.85 points per
        // second.
        pointsPerSecound = points / (zeroPointsTime - maxTime);
        TouchController.instance.enabled = true;

        AssetItemMouseController.counter = 0;
    }
    public void SetFillToZero()
    {
        LevelController.instance.hintBtn.transform.parent.GetChild(8  ).GetComponent<Image>().fillAmount = 0;
    }
    /// <summary>
    /// Sets up the hint button, then the same room and scoring setup as Test, then starts the timer
    /// and refreshes background music.
    /// </summary>
    private void Start()
    {
        // The hint button is disabled only when no free hints remain and
        // LevelController.canUseHint is false; otherwise it is enabled and its fill image filled,
        // Image.fillAmount being clamped to 0..1 so 500 means full.
        if (PlayerPrefsController.freeHints < 1)
        {
            if (LevelController.canUseHint == false)
            {
                LevelController.instance.hintBtn.GetComponent<Button>().interactable = false;
            }
            else
            {
                LevelController.instance.hintBtn.GetComponent<Button>().interactable = true;
                LevelController.instance.hintBtn.transform.parent.GetChild(8).GetComponent<Image>().fillAmount = 500;
            }
        }
        else
        {
            LevelController.instance.hintBtn.GetComponent<Button>().interactable = true;
            LevelController.instance.hintBtn.transform.parent.GetChild(8).GetComponent<Image>().fillAmount = 500;
        }
        // Tutorial levels (id below 4) that have never been scored, marked -1 in the saved points
        // array, show an empty fill.
        if (id < 4 && PlayerPrefsX.GetIntArray("points")[GetComponent<Level>().id] == -1)
        {
            LevelController.instance.hintBtn.transform.parent.GetChild(8).GetComponent<Image>().fillAmount = 0;
        }

        FontController.instance.SetFontForRoom();
       
        
        TouchController.interactable = true;


        roomString = room;
        YouWinHelper.brojZvezdica = 0;
        switch (room)
        {
            case "Basta":
                SoundsController.soundsController.mixer.SetFloat("reverb", -80);
                break;
            case "Istorija":
                SoundsController.soundsController.mixer.SetFloat("reverb", -80);
                break;
            case "Muzicko":

                StartCoroutine(MetronomDelay2());
                SoundsController.soundsController.mixer.SetFloat("reverb", -80);

                break;
            // Podrum handles prefab 104 inside the switch here; the separate Podrum check below
            // starts the other sound.
            case "Podrum":
                
                if (this.gameObject.name.Equals("104(Clone)"))
                {
                    if (!SoundsController.soundsController.GameSounds[83].Clip.isPlaying)
                    {
                        SoundsController.soundsController.GameSounds[83].Clip.Play();
                    }
                }
                SoundsController.soundsController.mixer.SetFloat("reverb", -80);
                break;
            case "Hemija":
                if(this.gameObject.name.Equals("61(Clone)"))
                {
                    SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.GORIONIK);
                }
                SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.HEMIJA_POTION_BOILING);
                SoundsController.soundsController.mixer.SetFloat("reverb", -80);
                break;
            case "Informatika":
                SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.INFORMATIKA_MOUSE_CLICK);
                SoundsController.soundsController.mixer.SetFloat("reverb", -80);
                break;
            case "Fizicko":
                SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.GYM_ROPE);
                SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.GYM_RINGS);
                SoundsController.soundsController.mixer.SetFloat("reverb", 0);
                break;
            default:
                SoundsController.soundsController.mixer.SetFloat("reverb", -80);
                break;
        }
        if (room.Equals("Podrum"))
        {
            if (!SoundsController.soundsController.GameSounds[175].Clip.isPlaying)
            {
                SoundsController.soundsController.GameSounds[175].Clip.Play();
            }
        }
        if (room.Equals("Garaza"))
        {
            if (!SoundsController.soundsController.GameSounds[175].Clip.isPlaying)
            {
                SoundsController.soundsController.GameSounds[175].Clip.Play();
            }
        }
        if (room.Equals("Kantina") && this.gameObject.name.Equals("91(Clone)"))
        {
            if (!SoundsController.soundsController.GameSounds[83].Clip.isPlaying)
            {
                SoundsController.soundsController.GameSounds[83].Clip.Play();
            }
        }
        if (room.Equals("Basta") && this.gameObject.name.Equals("22(Clone)"))
        {

            if (!SoundsController.soundsController.GameSounds[83].Clip.isPlaying)
            {
                SoundsController.soundsController.GameSounds[83].Clip.Play();
            }
        }
        if (room.Equals("Kantina") && this.gameObject.name.Equals("27(Clone)"))
        {
            SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.FLIES_1);
            SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.FLIES_2);
            SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.FLIES_3);
        }
        if (ArrowToHelp.instance != null)
            ArrowToHelp.instance.RestartTimeForHelp();

        zeroPointsTime = 600;
        LevelController.hintUsed = false;
        askUsUsed = false;

        if (LevelController.instance.LevelUI.activeInHierarchy)
        {
            PlayerPrefsController.instance.LoadCoins(LevelController.instance.LevelUI.transform.GetChild(5).transform.GetChild(1).gameObject.GetComponent<Text>());
            CancelInvoke();
            Invoke("CheckingLvlStarted", 1.5f);
        }
        TouchController.zoomEnabled = (LevelController.instance.LevelUI.activeInHierarchy);

        doorOpened = false;
        levelCamera = GetComponentInChildren<Camera>();
        youWinScreen = LevelController.instance.youWinScreen;
        pointsScreen = LevelController.instance.pointsScreen;
        wellDoneScreen = LevelController.instance.wellDoneScreen;
        coins = 30;
        LevelController.instance.useHintBtn.interactable = true;
        LevelController.instance.useSkipBtn.interactable = true;
        int index = RasporedNivoa.instance.UzmiIndexPoID(LevelController.currentLevelID);
        PlayerPrefs.SetInt("lastPlayed", index);

        timePass = 0;
        doorAnimator = door.GetComponent<Animator>();
        pointsPerSecound = points / (zeroPointsTime - maxTime);
        TouchController.instance.enabled = true;

        AssetItemMouseController.counter = 0;
        // Starting the timer sets finished to false, so Update begins counting, and starts
        // ArrowToHelp's help countdown.
        StartTimer(true);

        // Copies the first room's loop clip from _instanceTwo into _instance before
        // LevelController checks which background music to play.
        MusicController._instance.room[0].musicLoop.clip = MusicController._instanceTwo.room[0].musicLoop.clip;
        LevelController.instance.CheckBackgroundMusic();
    }
    
    /// <summary>
    /// Coroutine that plays a sound after a delay in scaled time.
    /// </summary>
    private System.Collections.IEnumerator delay(float delay, SoundsController.SOUND_IDS sound)
    {
        yield return new WaitForSeconds(delay);
        SoundsController.soundsController.PlaySound(sound);
    }
    /// <summary>
    /// Per-instance flag so the level start event is logged at most once for this Level.
    /// </summary>
    bool lvlStarted = false;
    /// <summary>
    /// Restarts the 1.5 s countdown; calling it again within that time postpones the check instead
    /// of queuing a second one.
    /// </summary>
    public void CheckLvlStarted()
    {
        CancelInvoke();
        Invoke("CheckingLvlStarted", 1.5f);
    }
    /// <summary>
    /// Logs only if the level UI is active when the countdown ends; otherwise lvlStarted stays
    /// false and a later CheckLvlStarted can try again. The schedule index is 0-based, so index + 1
    /// is sent.
    /// </summary>
    void CheckingLvlStarted()
    {
        if (!lvlStarted)
        {
            if (LevelController.instance.LevelUI.activeInHierarchy)
            {
                lvlStarted = true;
                int index = RasporedNivoa.instance.UzmiIndexPoID(this.id);
                CommunicationController.communicationController.LogEventUsingFlurryLevelStart(index + 1, restarted);
                restarted = false;
            }
            
        }
    }
    /// <summary>
    /// Reset to false on each level start and sent with the end-level event.
    /// </summary>
    public static bool askUsUsed = false;



	void Update () {
        // Time and score advance only while the level is unfinished and its UI is visible, so time
        // spent on other screens isn't counted.
        if (!finished && LevelController.instance.LevelUI.activeInHierarchy)
        {
            timePass += Time.deltaTime;
            if (timePass > maxTime)
            {
                // Once the score falls to 51 or below it is set to exactly 50 and the timer stops;
                // e.g. 1000 points at 1.85 per second after maxTime 60 reach that floor about 512
                // s later, near timePass 572.
                if (points < 50 + 1)
                {
                    points = TimerFinish();
                }
                else
                {
                    points -= pointsPerSecound * Time.deltaTime;
                }
            }
        }

        // The skip button follows doorOpened every frame: off once the level is finished, on
        // otherwise.
        if (doorOpened)
        {
            if (HintWithAssets.instance != null)
            {
                HintWithAssets.instance.SetSkipBtnInteractive(false);
            }
        }
        else
        {
            if (HintWithAssets.instance != null)
            {
                HintWithAssets.instance.SetSkipBtnInteractive(true);
            }
        }
    }

    /// <summary>
    /// Marks the timer done and returns the minimum score, 50.
    /// </summary>
    float TimerFinish()
    {
        finished = true;
        return 50;
    }

    /// <summary>
    /// finished is always the opposite of run, so StartTimer(false) pauses scoring;
    /// ArrowToHelp.instance is not null-checked here, so it must exist.
    /// </summary>
    public void StartTimer(bool run)
    {
        startTimer = run;
        finished = !run;
        ArrowToHelp.instance.StartCountingTimeForHelp(run, tezina);
    }

    /// <summary>
    /// Like StartTimer, but tells ArrowToHelp to continue its count instead of starting it over.
    /// </summary>
    public void ContinueTimer(bool run)
    {
        startTimer = run;
        finished = !run;
        ArrowToHelp.instance.ContinueCounting(run, tezina);
    }

    public void AddCoins(int index)
    {
        PlayerPrefsController.instance.CoinsPlus(index);
    }

    public void TutorialEnd()
    {
        LevelController.instance.TutorialEnd();
    }
    public void End()
    {
        LevelController.instance.CheckLastLevel();
    }

    /// <summary>
    /// doorOpened makes repeated calls return at once, so onFinishLevel and the door sequence run
    /// only once per level start.
    /// </summary>
    public void FinishLevel()
    {
        if (doorOpened)
            return;
        doorOpened = true;
        finished = true;
        // The video reward offered is double the level's coins, 60 with the default 30.
        YouWinScreenVideoReward.coinsWon = coins * 2;
        onFinishLevel.Invoke();

        // pointerAtEnd re-enables the use-hint button, but the playHint checks come after, so a
        // component with playHint set leaves it disabled even if pointerAtEnd is also set.
        if (GetComponent<HintWithAssets>() != null && GetComponent<HintWithAssets>().pointerAtEnd)
        {
            HintWithAssets.useHintBtn.interactable = true;
        }
        if (GetComponent<HintWihtAssetLIST>() != null && GetComponent<HintWihtAssetLIST>().pointerAtEnd)
        {
            HintWihtAssetLIST.useHintBtn.interactable = true;
        }
        if (GetComponent<HintWithAssets>() != null && GetComponent<HintWithAssets>().playHint)
        {
            HintWithAssets.useHintBtn.interactable = false;
        }
        if (GetComponent<HintWihtAssetLIST>() != null && GetComponent<HintWihtAssetLIST>().playHint)
        {
            HintWihtAssetLIST.useHintBtn.interactable = false;
        }

        TouchController.instance.ZoomOutAndDisableZoom();
        TouchController.instance.ZoomOutAndDisableZoom(0.75f);

        if (HintWithAssets.instance != null)
        {
            HintWithAssets.instance.SetDoneExceptLast();
        }

        // The door sequence runs in the coroutine while the percentage is computed right away from
        // the score at finish time.
        StartCoroutine(FinishLevelSynchorization());

        CalculateLocalPercentage();

    }

    /// <summary>
    /// Checks for an ad, waits enebleToNextLvlAfter, opens the door and fades music, then 0.3 s
    /// later shows toNextLvl and 0.4 s after that plays the ending melody.
    /// </summary>
    IEnumerator FinishLevelSynchorization()
    {
        YouWinHelper.instance.CheckAd();

        yield return new WaitForSeconds(enebleToNextLvlAfter);
        doorAnimator.Play("openDoor");

        CheckMusic();

        // Random.Range with ints excludes the upper bound, so random is 0 or 1 and each
        // non-Fizicko door sound has an even chance.
        int random = UnityEngine.Random.Range(0, 2);
        if(room.Equals("Fizicko"))
        {
            SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.DOOR_OPEN_FIZICKO);
        }else
        if (random == 1)
        {
            SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.DOOR_OPENED_1);

        }
        else
        {
            SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.DOOR_OPENED_2);
        }

        yield return new WaitForSeconds(0.3f);
        toNextLvl.SetActive(true);

        yield return new WaitForSeconds(0.4f);
        SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.MELODY_ENDING);
    }

    /// <summary>
    /// A negative saved score at this level's schedule index marks a first completion; only then
    /// are points shown, analytics sent and progress saved.
    /// </summary>
    public void ToYouWinScreen()
    {
        int index = RasporedNivoa.instance.UzmiIndexPoID(this.id);
        if (PlayerPrefsX.GetIntArray("points")[index] < 0)
        {
            // Tutorial levels (id below 4) always award the full 1000 points.
            if (id < 4)
            {
                points = 1000;
            }
            LevelController.pointsWon = ((int)points).ToString();
            LevelController.instance.SetText();
            wellDoneScreen.SetActive(false);
            pointsScreen.SetActive(true);
            // The saved score is read again here, so nothing is logged or saved if it is no longer
            // negative.
            if (PlayerPrefsController.instance != null)
            {
                index = RasporedNivoa.instance.UzmiIndexPoID(this.id);
                if (PlayerPrefsX.GetIntArray("points")[index] < 0)
                {
                    bool replayHintUsed = false;
                    if (HintWithAssets.instance != null)
                    {
                        replayHintUsed = HintWithAssets.instance.replayHintUsed;
                    }

                    CommunicationController.communicationController.LogEventUsingFlurryEndLevel(index+1, LevelController.hintUsed, false, askUsUsed, replayHintUsed, timePass);

                    //End level FIREBASE LOG
                    string strLevelIndex = "l_";
                    // The level number is zero-padded to three digits: 7 gives
                    // "l_007_level_complete", 42 gives "l_042_level_complete", 123 gives
                    // "l_123_level_complete".
                    int levelIndex = index + 1;
                    if (levelIndex < 10)
                        strLevelIndex += "00";
                    else if (levelIndex < 100)
                        strLevelIndex += "0";

                    strLevelIndex += levelIndex + "_level_complete";

                    CommunicationController.communicationController.LogEventUsingFirebase(strLevelIndex);


                    // Milestone events fire only for levels 1 to 5 and the listed numbers, e.g.
                    // "level_20_completed".
                    if (levelIndex < 6 || levelIndex == 8 || levelIndex == 10  || levelIndex == 15  || levelIndex == 20  || levelIndex == 30 || levelIndex == 40 ||
                        levelIndex == 60 || levelIndex == 80 || levelIndex == 99)
                    {
                        CommunicationController.communicationController.LogEventUsingFirebase("level_" + levelIndex + "_completed");
                    }

                    // Seconds between install and the start of this session; 86400 is 24 hours and
                    // 48 * 3600 is 48 hours.
                    int secondsSinceInstall = (int)(CommunicationController.startTimeInGame - CommunicationController.installTime);
                    if (levelIndex == 10 && secondsSinceInstall < 86400)
                    {
                        CommunicationController.communicationController.LogEventUsingFirebase("lvl_10_under_24h");
                    }
                    else
                    if (levelIndex == 20 && secondsSinceInstall < 86400)
                    {
                        CommunicationController.communicationController.LogEventUsingFirebase("lvl_20_under_24h");
                    }
                    else
                    if (levelIndex == 30 && secondsSinceInstall < 48 * 3600)
                    {
                        CommunicationController.communicationController.LogEventUsingFirebase("lvl_30_under_48h");
                    }

                    // Saves points and coins under this level's id; reached only on a first
                    // completion.
                    PlayerPrefsController.instance.UpdatePointsAndProgress(this.id, points, coins);
                    

                    
                }
            }
        }
        else
        {
            wellDoneScreen.SetActive(true);
            pointsScreen.SetActive(false);
        }
        wellDoneScreen.SetActive(true);
        pointsScreen.SetActive(false);
        // Touch input is turned off while the win screen is shown.
        TouchController.instance.enabled = false;
        youWinScreen.SetActive(true);
        LevelController.instance.SetPosition();
        if (HintWithAssets.instance != null)
        {
            // Marks the last hint step as done.
            HintWithAssets.instance.SetStepDone(HintWithAssets.instance.steps.Length - 1);
        }
        // Starts polling for the pointer object after 0.02 s.
        Invoke("delay", 0.02f);
    }

    /// <summary>
    /// Retries every 0.02 s until an object tagged "pointerKlik" exists, then hides it; polling
    /// goes on for as long as none is found.
    /// </summary>
    void delay()
    {
        if (GameObject.FindGameObjectWithTag("pointerKlik") != null)
            GameObject.FindGameObjectWithTag("pointerKlik").SetActive(false);
        else
            Invoke("delay", 0.02f);
    }

    /// <summary>
    /// Fires the level UI's OnStart onEnable event before asking the LevelController on the main
    /// camera to load the next level.
    /// </summary>
    public void GoToNextLvl()
    {
        LevelController.instance.LevelUI.GetComponent<OnStart>().onEnable.Invoke();

        // nextLevel moves currentLevelID on to the next level of the schedule itself.
        Camera.main.GetComponent<LevelController>().nextLevel();
    }

    /// <summary>
    /// Disables only colliders that were enabled, waits, then re-enables the same ones, skipping
    /// any destroyed in the meantime.
    /// </summary>
    public IEnumerator DisableTouchFor(float secounds)
    {
        colliders = new List<Collider>();
        foreach (Collider c in transform.GetComponentsInChildren<Collider>())
        {
            if (c.enabled)
            {
                colliders.Add(c);
                c.enabled = false;
            }
        }
        yield return new WaitForSeconds(secounds);
        foreach (Collider c in colliders)
        {
            if (c != null)
            {
                c.enabled = true;
            }
        }
    }

    /// <summary>
    /// Must come before EnableTouch, which reads the list built here; calling it twice in a row
    /// replaces the list with an empty one, since everything is already off, so EnableTouch then
    /// restores nothing.
    /// </summary>
    public void DisableTouch()
    {
        colliders = new List<Collider>();
        foreach (Collider c in transform.GetComponentsInChildren<Collider>())
        {
            if (c.enabled)
            {
                colliders.Add(c);
                c.enabled = false;
            }
        }
    }
    public void EnableTouch()
    {
        foreach (Collider c in colliders)
        {
            if (c != null)
            {
                c.enabled = true;
            }
        }
    }

    /// <summary>
    /// index is the position of a persistent listener in onFinishLevel; RuntimeOnly lets it be
    /// called in play mode.
    /// </summary>
    public void ActivateListenerOnFinish(int index)
    {
        onFinishLevel.SetPersistentListenerState(index, UnityEventCallState.RuntimeOnly);
    }

    /// <summary>
    /// Off stops that persistent listener from being called when the level finishes.
    /// </summary>
    public void DeactivateListenerOnFinish(int index)
    {
        onFinishLevel.SetPersistentListenerState(index, UnityEventCallState.Off);
    }

    public void SetZoom(bool enable)
    {
        TouchController.instance.SetZoomEnabled(enable);
        Debug.Log("Test log");
    }

    /// <summary>
    /// Enables zoom after delay seconds through test; a CancelInvoke from CheckLvlStarted, Start or
    /// Test drops the pending call.
    /// </summary>
    public void SetZoomTrueDelay(float delay)
    {
        Invoke("test", delay);
    }

    void test()
    {
        Debug.Log("Test log");
        TouchController.instance.SetZoomEnabled(true);
    }
    /// <summary>
    /// Fade time in seconds passed to MusicController when the level finishes.
    /// </summary>
    float soundDelay = 2f;

    /// <summary>
    /// Each listed room fades to the Universal track over soundDelay; any other room keeps its
    /// music.
    /// </summary>
    void CheckMusic()
    {
        switch (room)
        {
            case "Biologija":
                MusicController._instance.PlayMusicFadeOut(MusicController.Room.Universal, soundDelay);
                break;
            case "Geografija":
                MusicController._instance.PlayMusicFadeOut(MusicController.Room.Universal, soundDelay);
                break;
            case "Matematika":
                MusicController._instance.PlayMusicFadeOut(MusicController.Room.Universal, soundDelay);
                break;
            case "Fizicko":
                MusicController._instance.PlayMusicFadeOut(MusicController.Room.Universal, soundDelay);
                break;
            case "Istorija":
                MusicController._instance.PlayMusicFadeOut(MusicController.Room.Universal, soundDelay);
                break;
            case "Informatika":
                MusicController._instance.PlayMusicFadeOut(MusicController.Room.Universal, soundDelay);
                break;
            case "Hemija":
                MusicController._instance.PlayMusicFadeOut(MusicController.Room.Universal, soundDelay);
                break;
            case "Muzicko":
                MusicController._instance.PlayMusicFadeOut(MusicController.Room.Universal, soundDelay);
                break;
            case "Likovno":
                MusicController._instance.PlayMusicFadeOut(MusicController.Room.Universal, soundDelay);
                break;
            case "Biblioteka":
                MusicController._instance.PlayMusicFadeOut(MusicController.Room.Universal, soundDelay);
                break;
            case "Basta":
                MusicController._instance.PlayMusicFadeOut(MusicController.Room.Universal, soundDelay);
                break;
            case "BotanickaBasta":
                MusicController._instance.PlayMusicFadeOut(MusicController.Room.Universal, soundDelay);
                break;
            case "Kantina":
                MusicController._instance.PlayMusicFadeOut(MusicController.Room.Universal, soundDelay);
                break;
            case "Podrum":
                MusicController._instance.PlayMusicFadeOut(MusicController.Room.Universal, soundDelay);
                break;
            case "Ambulanta":
                MusicController._instance.PlayMusicFadeOut(MusicController.Room.Universal, soundDelay);
                break;
            case "Garaza":
                MusicController._instance.PlayMusicFadeOut(MusicController.Room.Universal, soundDelay);
                break;
        }
    }

    public void StopAllSoundsIgnore()
    {
        SoundsController.soundsController.StopAllSoundsIgnore();
    }

    /// <summary>
    /// Sums seven score-band counts read from Database under "level_" + (id + 1), then works out
    /// where this score falls among them.
    /// </summary>
    public void CalculateLocalPercentage()
    {
        Debug.Log("CalculateLocalPercentage");
        float percentageLocal = 75;
        int localPoints = 0;
        string levelIndex = (id + 1).ToString();
        Debug.Log(levelIndex);
        int totalPoints = Database.instance.GetDatabase("level_" + levelIndex, "400-0") + Database.instance.GetDatabase("level_" + levelIndex, "500-400") + Database.instance.GetDatabase("level_" + levelIndex, "600-500") + Database.instance.GetDatabase("level_" + levelIndex, "700-600")
                    + Database.instance.GetDatabase("level_" + levelIndex, "800-700") + Database.instance.GetDatabase("level_" + levelIndex, "900-800") + Database.instance.GetDatabase("level_" + levelIndex, "1000-900");
        //id je od 0
        if (id < 4)
        {
            // Tutorial levels (id below 4) return before anything is written.
            Debug.Log("No need for percentage");
            return;
        }
        // Every band below the score counts in full and the band holding it counts half; e.g. 650
        // points adds 400-0, 500-400 and 600-500 fully plus half of 700-600.
        if (points <= 400)
        {
            localPoints = Database.instance.GetDatabase("level_" + levelIndex, "400-0")/2;
        }
        else if (points <= 500)
        {
            localPoints = Database.instance.GetDatabase("level_" + levelIndex, "400-0");
            localPoints += Database.instance.GetDatabase("level_" + levelIndex, "500-400")/2;

        }
        else if (points <= 600)
        {
            localPoints = Database.instance.GetDatabase("level_" + levelIndex, "400-0");
            localPoints += Database.instance.GetDatabase("level_" + levelIndex, "500-400");
            localPoints += Database.instance.GetDatabase("level_" + levelIndex, "600-500")/2;


        }
        else if (points <= 700)
        {
            localPoints = Database.instance.GetDatabase("level_" + levelIndex, "400-0");
            localPoints += Database.instance.GetDatabase("level_" + levelIndex, "500-400");
            localPoints += Database.instance.GetDatabase("level_" + levelIndex, "600-500");
            localPoints += Database.instance.GetDatabase("level_" + levelIndex, "700-600")/2;


        }
        else if (points <= 800)
        {
            localPoints = Database.instance.GetDatabase("level_" + levelIndex, "400-0");
            localPoints += Database.instance.GetDatabase("level_" + levelIndex, "500-400");
            localPoints += Database.instance.GetDatabase("level_" + levelIndex, "600-500");
            localPoints += Database.instance.GetDatabase("level_" + levelIndex, "700-600");
            localPoints += Database.instance.GetDatabase("level_" + levelIndex, "800-700")/2;


        }
        else if (points <= 900)
        {
            localPoints = Database.instance.GetDatabase("level_" + levelIndex, "400-0");
            localPoints += Database.instance.GetDatabase("level_" + levelIndex, "500-400");
            localPoints += Database.instance.GetDatabase("level_" + levelIndex, "600-500");
            localPoints += Database.instance.GetDatabase("level_" + levelIndex, "700-600");
            localPoints += Database.instance.GetDatabase("level_" + levelIndex, "800-700");
            localPoints += Database.instance.GetDatabase("level_" + levelIndex, "900-800")/2;


        }
        else
        {
            localPoints = Database.instance.GetDatabase("level_" + levelIndex, "400-0");
            localPoints += Database.instance.GetDatabase("level_" + levelIndex, "500-400");
            localPoints += Database.instance.GetDatabase("level_" + levelIndex, "600-500");
            localPoints += Database.instance.GetDatabase("level_" + levelIndex, "700-600");
            localPoints += Database.instance.GetDatabase("level_" + levelIndex, "800-700");
            localPoints += Database.instance.GetDatabase("level_" + levelIndex, "900-800");
            localPoints += Database.instance.GetDatabase("level_" + levelIndex, "1000-900")/2;


        }
        // The rounded share of counts at or below the score, flipped to the share above; e.g.
        // localPoints 30 of totalPoints 200 gives 15, then 85.
        percentageLocal = Mathf.Round(localPoints * 100f / totalPoints);
        percentageLocal = 100 - percentageLocal;
        // Shares above 50 are replaced by -1 and those below 5 raised to 5.
        if (percentageLocal > 50)
        {
            percentageLocal = -1;
        }
        else if (percentageLocal < 5)
        {
            percentageLocal = 5;
        }
        percentageLocal = -1;
        Debug.Log(">>>>>>>>>level_"+ levelIndex +" percent: " + percentageLocal);
        // Stored as text in the static LevelController.percentText.
        LevelController.percentText = (percentageLocal).ToString();
    }
}
