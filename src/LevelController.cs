/*
 * Loads level prefabs from Resources by their numeric level ID, parents them under parentForlRooms
 * and keeps one live level in currentLvlInstance, moving through the order given by RasporedNivoa
 * when the player goes forward, goes back, restarts or skips. A two-step path preloads the next
 * level in Instantianting and swaps it in later in Destroing, with nextLvlInstance holding it
 * between the two calls. Hint use is limited by free hints stored in PlayerPrefs and by a
 * real-time cooldown that hintDelay starts and Update draws on a fill image. After each level
 * change the Level timer is restarted and background music starts if the shared loop is silent. A
 * short delayed call then starts tutorial hints or start-of-level actions.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class LevelController : MonoBehaviour {
    /// <summary>
    /// Set in Awake, so the last LevelController to wake is the one every static caller reaches.
    /// </summary>
    public static LevelController         instance;
    public Transform                      parentForlRooms;
    public Button                         useHintBtn, useSkipBtn, YouWinButton;
    public Text                           percentTextField;
    public GameObject                     youWinScreen, winPoints, pointsScreen, wellDoneScreen;
    public GameObject                     LevelUI, LevelUIDialogs, MainCanvas;
    public GameObject                     levelText;
    public GameObject                     continueWinScreenBtn;
    public Camera                         TouchCamera;
    /// <summary>
    /// Static so other scripts read the same level ID. Several methods overwrite it before loading
    /// a prefab, and the prefab name is this ID as a string.
    /// </summary>
    public static int                     currentLevelID;
    private GameObject                    currentLvlInstance;
    public GameObject                     SelectStatePrefab;
    /// <summary>
    /// Static flag that UseHint sets when a hint was used outside level ID 3. UseSkip passes it to
    /// the end-level analytics call.
    /// </summary>
    public static bool                    hintUsed = false;
    /// <summary>
    /// Static strings filled elsewhere and combined by SetText. The value "-1" in percentText hides
    /// the text field and makes SetPosition take the testTwo layout.
    /// </summary>
    public static string                  percentText, percentText1, percentText3, pointsWon;
    /// <summary>
    /// Copy of waitTime taken in Start. hintDelay restores waitTime from it and waits exactly this
    /// many real seconds.
    /// </summary>
    private float                         startHintTime;
    public GameObject                     fillAmount;
    /// <summary>
    /// While true, Update grows the hint fill image and keeps the hint button non-interactable
    /// every frame.
    /// </summary>
    public bool                           coolingDown = false;
    /// <summary>
    /// Holds the level preloaded by Instantianting until Destroing activates it and moves it into
    /// currentLvlInstance. It is null outside that window.
    /// </summary>
    private GameObject                    nextLvlInstance;
    /// <summary>
    /// One-shot switch read by ToLevel. When true, the id passed in is treated as a schedule index
    /// and turned into a level ID, and ToLevel clears it right after.
    /// </summary>
    public static bool                    transformGivenID;
    private string                        current;
    /// <summary>
    /// Cooldown length in seconds. Update divides by it, so with 60 the fill grows from 0 to 1 over
    /// 60 unscaled seconds.
    /// </summary>
    public float waitTime = 60f;

    /// <summary>
    /// Builds the level caption from percentText3, the 1-based schedule position and the text that
    /// ReplaceConstChars returns. For example, index 4 gives "X 5: ..." normally and "X :5 ..."
    /// when the stored language is arabic.
    /// </summary>
    public void                           SetText()
    {
        int rasporedIndex = RasporedNivoa.instance.UzmiIndexPoID(currentLevelID);
        if (PlayerPrefs.GetString("language").Equals("arabic"))
        {
            percentTextField.text     = percentText3 + " :" + (rasporedIndex + 1) + " " + LanguageControllerNew.ReplaceConstChars(percentText1, percentText);
        }
        else
        {
            percentTextField.text     = percentText3 + " " + (rasporedIndex + 1) + ": " + LanguageControllerNew.ReplaceConstChars(percentText1, percentText);
        }

        // Hidden when percentText is "-1". A null percentText leaves the field enabled.
        percentTextField.enabled  = (percentText == "-1" ? false : true);
    }

    /// <summary>
    /// Picks one of two layouts for the first three siblings of the caption. testOne runs only when
    /// percentText is set, is not "-1" and the level ID is above 3. Every other case, including ID
    /// 3 itself, uses testTwo.
    /// </summary>
    public void                           SetPosition()
    {
        if (percentText != null && percentText != "-1" && currentLevelID > 3)
        {
            Debug.Log("testOne");
            testOne();
            return;
        }
        Debug.Log("testTwo");
        testTwo();
    }

    /// <summary>
    /// Copies world positions from siblings 14–16 onto siblings 0–2 under the caption's parent, so
    /// it depends on the child order in that hierarchy.
    /// </summary>
    void                                  testOne()
    {
        percentTextField.transform.parent.GetChild(0).transform.position  = percentTextField.transform.parent.GetChild(14).transform.position;
        percentTextField.transform.parent.GetChild(1).transform.position  = percentTextField.transform.parent.GetChild(15).transform.position;
        percentTextField.transform.parent.GetChild(2).transform.position  = percentTextField.transform.parent.GetChild(16).transform.position;
    }

    /// <summary>
    /// Copies local positions from siblings 11–13 onto siblings 0–2. Local positions match world
    /// placement only because all of them share the same parent.
    /// </summary>
    void                                  testTwo()
    {
        percentTextField.transform.parent.GetChild(0).transform.localPosition  = percentTextField.transform.parent.GetChild(11).transform.localPosition;
        percentTextField.transform.parent.GetChild(1).transform.localPosition  = percentTextField.transform.parent.GetChild(12).transform.localPosition;
        percentTextField.transform.parent.GetChild(2).transform.localPosition  = percentTextField.transform.parent.GetChild(13).transform.localPosition;    
    }

    private void                          Awake()
    {
        instance                          = this;        
    }

    /// <summary>
    /// delayStart runs 0.02 s later instead of here, so the free-hint count it reads can be loaded
    /// by then. startHintTime captures waitTime as set in the inspector.
    /// </summary>
    void                                  Start ()
    {
        Invoke("delayStart", 0.02f);
        CommunicationController.communicationController.CheckTimeForHint();

        startHintTime = waitTime;
    }

    /// <summary>
    /// Sets the initial hint meter. With at least one free hint, the fill is empty.
    /// </summary>
    void                                  delayStart()
    {
        if (PlayerPrefsController.freeHints >= 1)
        {
            fillAmount.GetComponent<Image>().fillAmount = 0;
            coolingDown = false;
        }
        else
        {
            canUseHint = true;
            // Unity clamps Image.fillAmount to the 0–1 range, so this shows a full meter.
            fillAmount.GetComponent<Image>().fillAmount = 500;
            coolingDown = false;
        }
    }

    /// <summary>
    /// Replaces the current level with a fresh instance. The prefab is always the ID found at
    /// schedule index id, while currentLevelID becomes that same ID only when transformGivenID was
    /// set; otherwise it becomes id itself.
    /// </summary>
    public void                           ToLevel (int id)
    {
        if (currentLvlInstance != null)
        {
            // Destroy is deferred to the end of the frame, so the old level still exists while the
            // new one is created below.
            Destroy(currentLvlInstance);
        }
        currentLevelID = (transformGivenID == true ? RasporedNivoa.instance.UzmiIDPoIndexu(id) : id);
        transformGivenID = false;
        int prefabID = RasporedNivoa.instance.UzmiIDPoIndexu(id);
        currentLvlInstance    = Instantiate(Resources.Load(prefabID.ToString(), typeof(GameObject))) as GameObject;
        currentLvlInstance.transform.parent = parentForlRooms;
        currentLvlInstance.SetActive(true);
        // Sounds are stopped before the music check, so the new level starts without leftover
        // effects.
        SoundsController.soundsController.StopAllSoundsIgnore();
        CheckBackgroundMusic();
        StartTimer(true);
    }

    /// <summary>
    /// Switches the win screen's flow: turns off every persistent onDisable listener of its OnStart
    /// and continue-button listener 0, and turns on listener 3. The indices follow the listener
    /// order set on the button, and CheckLastLevelReturn undoes exactly these changes.
    /// </summary>
    public void                           CheckLastLevel()
    {
        for (int i = 0; i < youWinScreen.GetComponent<OnStart>().onDisable.GetPersistentEventCount(); i++)
        {
            youWinScreen.GetComponent<OnStart>().onDisable.SetPersistentListenerState(i, UnityEventCallState.Off);
        }
        continueWinScreenBtn.GetComponent<Button>().onClick.SetPersistentListenerState(0, UnityEventCallState.Off);
        continueWinScreenBtn.GetComponent<Button>().onClick.SetPersistentListenerState(3, UnityEventCallState.RuntimeOnly);
    }
    public void                           CheckLastLevelReturn()
    {
        for (int i = 0; i < youWinScreen.GetComponent<OnStart>().onDisable.GetPersistentEventCount(); i++)
        {
            youWinScreen.GetComponent<OnStart>().onDisable.SetPersistentListenerState(i, UnityEventCallState.RuntimeOnly);
        }
        continueWinScreenBtn.GetComponent<Button>().onClick.SetPersistentListenerState(0, UnityEventCallState.RuntimeOnly);
        continueWinScreenBtn.GetComponent<Button>().onClick.SetPersistentListenerState(3, UnityEventCallState.Off);
    }

    /// <summary>
    /// Restores onDisable listeners and continue listener 0, and turns off listener 1, reversing
    /// what TutorialEnd enables.
    /// </summary>
    public void                           TutorialReturn()
    {
        for (int i = 0; i < youWinScreen.GetComponent<OnStart>().onDisable.GetPersistentEventCount(); i++)
        {
            youWinScreen.GetComponent<OnStart>().onDisable.SetPersistentListenerState(i, UnityEventCallState.RuntimeOnly);
        }
        continueWinScreenBtn.GetComponent<Button>().onClick.SetPersistentListenerState(0, UnityEventCallState.RuntimeOnly);
        continueWinScreenBtn.GetComponent<Button>().onClick.SetPersistentListenerState(1, UnityEventCallState.Off);
    }

    /// <summary>
    /// Runs its switch only once per install. GetInt returns 0 for a missing key, so the first call
    /// sets tutorialDone to 1 and later calls do nothing.
    /// </summary>
    public void                           TutorialEnd()
    {
        if (PlayerPrefs.GetInt("tutorialDone") == 0)
        {
            PlayerPrefs.SetInt("tutorialDone", 1);
            for (int i = 0; i < youWinScreen.GetComponent<OnStart>().onDisable.GetPersistentEventCount(); i++)
            {
                youWinScreen.GetComponent<OnStart>().onDisable.SetPersistentListenerState(i, UnityEventCallState.Off);
            }
            continueWinScreenBtn.GetComponent<Button>().onClick.SetPersistentListenerState(0, UnityEventCallState.Off);
            continueWinScreenBtn.GetComponent<Button>().onClick.SetPersistentListenerState(1, UnityEventCallState.RuntimeOnly);
        }
    }

    public void                           YouwinScreenOnStart(bool enable)
    {
        youWinScreen.GetComponent<OnStart>().enabled  = enable;
    }

    /// <summary>
    /// Runs every frame. During cooldown the fill grows by unscaledDeltaTime / waitTime, so pausing
    /// with Time.timeScale does not stop it.
    /// </summary>
    void                                  Update()
    {
        if (coolingDown)
        {
            fillAmount.GetComponent<Image>().fillAmount += (1 / waitTime) * Time.unscaledDeltaTime;
            hintBtn.GetComponent<Button>().interactable  = false;
        }

        // The label shows the level ID plus one (ID 4 shows "Level : 5"), while SetText numbers by
        // schedule index.
        int shownLevel = currentLevelID + 1;
        levelText.GetComponent<Text>().text            = "Level : " + shownLevel;
    }
    // method za dugme Dalje ... pomocu rasporeda dohvatamo indeks sledeceg levela
    // i obavljamo Destroy i Instantiate na dobijeni level
    public void                           nextLevel ()
    {
        // Invokes the LevelUI OnStart onEnable event directly, so its listeners run without
        // LevelUI being disabled and enabled again.
        LevelUI.GetComponent<OnStart>().onEnable.Invoke();
        currentLevelID = RasporedNivoa.instance.UzmiSledeci(currentLevelID);
        Destroy(currentLvlInstance);

        int nextIndex = RasporedNivoa.instance.UzmiIndexPoID(currentLevelID);
        // Wraps to index 0 only when the index is strictly greater than ukupnoNivoa, so an index
        // equal to ukupnoNivoa is still loaded. The prefab is named by the level ID at index nextIndex.
        if (nextIndex > RasporedNivoa.instance.ukupnoNivoa) {
            nextIndex = 0;
        }
        // Unless the index wrapped, the ID looked up here is currentLevelID again.
        currentLvlInstance    = Instantiate(Resources.Load(RasporedNivoa.instance.UzmiIDPoIndexu(nextIndex).ToString(), typeof(GameObject))) as GameObject;
        currentLvlInstance.transform.parent = parentForlRooms;
        currentLvlInstance.SetActive(true);
        StartTimer(true);
    }

    /// <summary>
    /// Forwards to the Level component on the live level. When stopping, it also calls Pressed on
    /// the hint object's bc, if both exist.
    /// </summary>
    public void         StartTimer(bool running) {
        currentLvlInstance.GetComponent<Level>().StartTimer(running);
        if (running == false && HintWithAssets.instance != null && HintWithAssets.instance.bc != null) {
            HintWithAssets.instance.bc.Pressed();
        }
    }

    /// <summary>
    /// Same as StartTimer but calls the Level's ContinueTimer, and sends the same Pressed call when
    /// pausing.
    /// </summary>
    public void         ContinueTimer(bool running) {
        currentLvlInstance.GetComponent<Level>().ContinueTimer(running);
        if (running == false && HintWithAssets.instance != null && HintWithAssets.instance.bc != null) {
            HintWithAssets.instance.bc.Pressed();
        }
    }

    // method za skip button
    // isto kao nextLevel ali provera poena i upisivanje -2 poena
    public void                           DirectToNextLevel() {
        // uvecavamo currentLevelID dohvatanjem sledeceg levela
        int levelIndex = RasporedNivoa.instance.UzmiIndexPoID(currentLevelID);
        // The -2 penalty is applied only while the stored score for this index is negative, so a
        // level that already has points is skipped without changing them.
        if (PlayerPrefsController.instance.pointsArray[levelIndex] < 0) {
            // points+=-2 pa ide UpdateProgress
            int levelID = RasporedNivoa.instance.UzmiIDPoIndexu(levelIndex);
            PlayerPrefsController.instance.UpdatePointsAndProgress(levelID, -2, 0);
        }
        currentLevelID = RasporedNivoa.instance.UzmiSledeci(currentLevelID);
        levelIndex = RasporedNivoa.instance.UzmiIndexPoID(currentLevelID);

        Destroy(currentLvlInstance);
        // This clamp bound differs from nextLevel's by one. The clamped levelIndex is not used afterwards,
        // because the prefab below is loaded by currentLevelID.
        if (levelIndex > RasporedNivoa.instance.ukupnoNivoa-1)
        {
            levelIndex = 0;
        }
        currentLvlInstance = Instantiate(Resources.Load(currentLevelID.ToString(), typeof(GameObject))) as GameObject;
        currentLvlInstance.transform.parent = parentForlRooms;
        currentLvlInstance.SetActive(true);
        StartTimer(true);
    }

    /// <summary>
    /// Steps back through GetPreviousOne and loads that ID. Unlike the forward paths, it does no
    /// wrap check here.
    /// </summary>
    public void                           PreviousLevel() {
        currentLevelID = RasporedNivoa.instance.GetPreviousOne(currentLevelID);
        Destroy(currentLvlInstance);
        currentLvlInstance = Instantiate(Resources.Load(currentLevelID.ToString(), typeof(GameObject))) as GameObject;
        currentLvlInstance.transform.parent = parentForlRooms;
        currentLvlInstance.SetActive(true);
        StartTimer(true);
    }

    // method za dugme Dalje 
    // ne unistava odmah postojeci level i ne kreira dalje
    // puta u corutine ce ispuniti te requirements
    public void                           DestroyCurrentNextDeactiveLvl () {
        // Unlike nextLevel, it does not destroy or instantiate in the method body. Only the ID
        // advances, wrapping to the first scheduled ID when the new index is past ukupnoNivoa.
        int currentIndex = RasporedNivoa.instance.UzmiIndexPoID(currentLevelID);
        currentLevelID = RasporedNivoa.instance.UzmiSledeci(currentLevelID);
        if (RasporedNivoa.instance.UzmiIndexPoID(currentLevelID) > RasporedNivoa.instance.ukupnoNivoa) {
            currentLevelID = RasporedNivoa.instance.UzmiIDPoIndexu(0);
        }
        // StartCoroutine runs Instantianting up to its first yield before returning, so the next
        // level is instantiated before StartTimer runs.
        StartCoroutine(Instantianting());
        // currentLvlInstance is still the level being left, so this restarts that level's timer.
        // The new level's timer starts only after Destroing swaps the references.
        StartTimer(true);
    }
    // puta u pomocu corutine instanciramo sledeci level koji ce biti false
    // u dugme DirectToNextLevelWin ce se pozvati ovde definisana metoda Destroing
    // koja cu obrisati postojeci level a aktivirati sledeci
    IEnumerator                           Instantianting()
    {
        // The instance is created at once; only the activation and the swap wait for
        // InstantiateNextLvl.
        nextLvlInstance = Instantiate(Resources.Load(currentLevelID.ToString(), typeof(GameObject))) as GameObject;


        // Yields frames only while the reference is null. With a successful Instantiate the loop
        // body never runs.
        while (nextLvlInstance == null)
        {
            yield return null;
        }
        Debug.Log("____ Instantianting ShowInterstitial");
        // The interstitial request is sent every time a next level is preloaded, before the level
        // is parented.
        CommunicationController.communicationController.ShowInterstitial("NEXT_LEVEL");

        nextLvlInstance.transform.parent = parentForlRooms;

        // Tutorial branch: the hint object is a tutorial and its level's score entry is still -1.
        // Objects named "2(Clone)" or "63(Clone)", the names Unity gives instances of prefabs "2"
        // and "63", run doAtTheStart. Other tutorial levels play their hint.
        if (HintWithAssets.instance != null && HintWithAssets.instance.tutorial && PlayerPrefsX.GetIntArray("points")[HintWithAssets.instance.gameObject.GetComponent<Level>().id] == -1) {
            if (HintWithAssets.instance.gameObject.name == "2(Clone)" || HintWithAssets.instance.gameObject.name == "63(Clone)") {
                HintWithAssets.instance.doAtTheStart.Invoke();
            }
            else {
                HintWithAssets.instance.PlayHint();
            }
        }
        else if (HintWithAssets.instance == null || HintWithAssets.instance.gameObject.name != "2(Clone)") {
            if (HintWithAssets.instance != null) {
                HintWithAssets.instance.doAtTheStart.Invoke();
            }
        }
    }

    public void                           CheckLvlStarted()
    {
        currentLvlInstance.GetComponent<Level>().CheckLvlStarted();
    }

    // method za dugme Continue... pozvati unisti (YES ima ovu metodu a NO ima TurnOffBtns )
    public void                           InstantiateNextLvl()
    {
        StartCoroutine(Destroing());
    }

    IEnumerator                           Destroing()
    {
        // SetActive(false) takes effect immediately, so the wait loop normally finishes without
        // yielding. It hides the old level before it is destroyed.
        currentLvlInstance.SetActive(false);
        while (currentLvlInstance.activeSelf)
        {
            yield return null;
        }
        Destroy(currentLvlInstance);
        nextLvlInstance.SetActive(true);
        // After the swap currentLvlInstance is the new level and nextLvlInstance is cleared. delay
        // then runs start-of-level hint logic and music for the new level.
        currentLvlInstance = nextLvlInstance;
        nextLvlInstance = null;        
        Invoke("delay", 0.02f);
    }

    /// <summary>
    /// Builds the new copy before destroying the old one, so a level is always present under
    /// parentForlRooms. The camera is reset to the origin.
    /// </summary>
    public void                           RestartLevel()
    {
        GameObject newInstance = Instantiate(Resources.Load(currentLevelID.ToString(), typeof(GameObject))) as GameObject;
        newInstance.transform.parent = parentForlRooms;
        newInstance.SetActive(true);
        Destroy(currentLvlInstance);
        currentLvlInstance = newInstance;
        StartTimer(true);

        Camera.main.transform.position = Vector3.zero;
        Invoke("delay", 0.02f);
        // Music is reset only when the door was opened in the old level. CheckBackgroundMusic
        // reads the new instance's room, because the reference was already swapped.
        if (!Level.doorOpened) {
        }
        else {
            MusicController._instance.StopAllCoroutines();
            MusicController._instance.TurnOffAllMusic();
            CheckBackgroundMusic();
        }
        
    }

    public void                           SetLevelRestarted()
    {
        Level.restarted = true;
    }

    /// <summary>
    /// Runs 0.02 s after a level change so the new level's objects have started. It repeats the
    /// tutorial and start-action choice from Instantianting, then unmutes music and restarts it if
    /// needed.
    /// </summary>
    void                                  delay()
    {
        if (HintWithAssets.instance != null && HintWithAssets.instance.tutorial && PlayerPrefsX.GetIntArray("points")[HintWithAssets.instance.gameObject.GetComponent<Level>().id] == -1) {
            // && binds tighter than ||, but the outer test already proved the instance is
            // non-null. The result therefore matches the two-name check in Instantianting.
            if (HintWithAssets.instance != null && HintWithAssets.instance.gameObject.name == "2(Clone)" || HintWithAssets.instance.gameObject.name == "63(Clone)") {
                HintWithAssets.instance.doAtTheStart.Invoke();
            }
            else {
                HintWithAssets.instance.PlayHint();
            }
        }
        else if (HintWithAssets.instance == null || HintWithAssets.instance.gameObject.name != "2(Clone)") {
            if (HintWithAssets.instance != null) {
                HintWithAssets.instance.doAtTheStart.Invoke();
            }
        }
        MusicController._instance.UnmuteMusic();
        CheckBackgroundMusic();
    }

    /// <summary>
    /// Restarts the timer on the existing level without reloading it, resets the camera, and always
    /// unmutes music, whether or not the door was opened.
    /// </summary>
    public void                      RestartLevelBackBtn()
    {
        StartTimer(true);

        Camera.main.transform.position = Vector3.zero;
        if (!Level.doorOpened) {
        }
        else {
            MusicController._instance.StopAllCoroutines();
            MusicController._instance.TurnOffAllMusic();
            CheckBackgroundMusic();
        }
        MusicController._instance.UnmuteMusic();
    }

    public float musicFadeOutDelay = 1;
    public float                          musicFadeInDelay;
    public GameObject hintBtn;
    /// <summary>
    /// Does nothing while touch input is blocked. A HintWihtAssetLIST object takes priority;
    /// otherwise the HintWithAssets state picks one of four outcomes. Cooldown is enforced by
    /// making the hint button non-interactable, not by a check in this method.
    /// </summary>
    public void                           UseHint(GameObject helpScreen)
    {
        if (!TouchController.interactable)
        {
            return;
        }
        Debug.Log("POCINJE");
        if (HintWihtAssetLIST.instance != null)
        {
            Debug.Log("POCINJE");
            HintWihtAssetLIST.instance.PlayHint();
            // With free hints, one is spent and saved; the cooldown starts only when the count
            // reaches 0. Without free hints, every use starts a cooldown. For example, 1 becomes 0
            // and starts the cooldown, and the next use at 0 starts it again.
            if (PlayerPrefsController.freeHints >= 1)
            {
                PlayerPrefsController.freeHints -= 1;
                PlayerPrefs.SetInt("freeHints", PlayerPrefsController.freeHints);
                Debug.Log(PlayerPrefsController.freeHints);
            if (PlayerPrefsController.freeHints == 0)
                {
                    StartCoroutine(hintDelay()); 
                }
            }
            else
            {
           
                StartCoroutine(hintDelay());
            }
            if (helpScreen != null)
            {
                helpScreen.SetActive(false);
            }
        }
        else
        {
            // A hint or toast is already playing: a toast is shown, the help screen opens, and the
            // early return leaves hintUsed untouched.
            if (HintWithAssets.instance.playToastMsg || HintWithAssets.instance.playHint)
            {
                CallToastMsgComplete();
                Debug.Log("POCINJE");
                if (helpScreen != null)
                {
                    helpScreen.SetActive(true);
                }
                else
                {
                    Debug.Log("NO HELP SCREEN GAMEOBJECT");

                }
                return;
            }
            else if (!HintWithAssets.instance.allDone)
            {
                HintWithAssets.instance.PlayHint();
                if (PlayerPrefsController.freeHints >= 1)
                {
                    // Level ID 3 never spends a free hint in this branch, but its count is still
                    // checked for 0 below.
                    if (Level.instance.id != 3)
                    {
                        PlayerPrefsController.freeHints -= 1;
                        PlayerPrefs.SetInt("freeHints", PlayerPrefsController.freeHints);
                        Debug.Log(PlayerPrefsController.freeHints);
                        fillAmount.GetComponent<Image>().fillAmount = 0;
                    }
                    
                    if (PlayerPrefsController.freeHints == 0)
                    {
                        StartCoroutine(hintDelay());

                    }
                }
                else
                {
               
                    StartCoroutine(hintDelay());

                }
                Debug.Log("JUST HINT");
                if (helpScreen != null)
                {
                    helpScreen.SetActive(false);
                }
                else
                {
                    Debug.Log("NO HELP SCREEN GAMEOBJECT");

                }
            }
            else if (Level.doorOpened && HintWithAssets.instance.pointerAtEnd)
            {
                HintWithAssets.instance.playHint = true;
                HintWithAssets.instance.PlayHint();
                if (PlayerPrefsController.freeHints >= 1)
                {
                    PlayerPrefsController.freeHints -= 1;
                    PlayerPrefs.SetInt("freeHints", PlayerPrefsController.freeHints);
                    Debug.Log(PlayerPrefsController.freeHints);
                    fillAmount.GetComponent<Image>().fillAmount = 0;

                    if (PlayerPrefsController.freeHints == 0)
                    {
                        StartCoroutine(hintDelay());
                    }
                }
                else
                {
                   
                    StartCoroutine(hintDelay());

                }
                Debug.Log("POINTER");
                if (helpScreen != null)
                {
                    helpScreen.SetActive(false);
                }
                else
                {
                    Debug.Log("NO HELP SCREEN GAMEOBJECT");

                }
            }
            else
            {
                // Nothing left to hint: a toast is shown and the help screen opens. Like the first
                // branch, it returns before hintUsed is set.
                CallToastMsgToPassLevel();
                Debug.Log("POINTER");
                if (helpScreen != null)
                {
                    helpScreen.SetActive(true);
                }
                else
                {
                    Debug.Log("NO HELP SCREEN GAMEOBJECT");

                }
                return;
            }
        }
        // Reached only after a hint actually played. Level ID 3 does not mark the hint as used.
        if (Level.instance.id != 3)
        {
            Debug.Log("-1 Hint");
            LevelController.hintUsed = true;
        }

    }


    /// <summary>
    /// Static flag cleared when a cooldown starts and set when it ends. delayStart also sets it
    /// when no free hints exist.
    /// </summary>
    public static bool               canUseHint;

    /// <summary>
    /// Starts a cooldown: restores waitTime, empties the fill for Update to grow, and blocks the
    /// button. WaitForSecondsRealtime ignores Time.timeScale, so the wait matches the unscaled fill
    /// in Update.
    /// </summary>
    private IEnumerator              hintDelay()
    {
        canUseHint = false;
        waitTime = startHintTime;
        fillAmount.GetComponent<Image>().fillAmount = 0;
        coolingDown = true;
        hintBtn.GetComponent<Button>().interactable = false;

        Debug.Log("Hint Used Wait 60 Seconds");
        yield return new WaitForSecondsRealtime(startHintTime);
        coolingDown = false;
        Debug.Log("You can use hint again");

        canUseHint = true;
        hintBtn.GetComponent<Button>().interactable = true;
    }

    /// <summary>
    /// Static toast text set elsewhere and shown when a hint is requested while one is already
    /// playing.
    /// </summary>
    public static string ToastMsgComplete;
    void                        CallToastMsgComplete()
    {
        Debug.Log("CallToastMsgComplete " + ToastMsgComplete);
        CommunicationController.communicationController.CallToastMsgNoMoreHints(ToastMsgComplete);
    }

    /// <summary>
    /// Static toast text shown when no hint is available for the current state.
    /// </summary>
    public static string ToastMsgToPassLevel;
    void CallToastMsgToPassLevel()
    {
        Debug.Log("CallToastMsgToPassLevel " + ToastMsgToPassLevel);

        CommunicationController.communicationController.CallToastMsgNoMoreHints(ToastMsgToPassLevel);
    }

    /// <summary>
    /// Shows or hides the help screen using the same state checks as UseHint, without playing
    /// anything. It uses the "hintsLeft" key instead of the free-hint count, and it returns at once
    /// when a HintWihtAssetLIST object exists.
    /// </summary>
    public void         CheckLevelDialogs(GameObject helpScreen) {
        if (HintWihtAssetLIST.instance != null)
        {
            return;
        }
        // Grouped as (gameObject exists and toast playing) or hint playing. Either case shows the
        // help screen, as in UseHint.
        if (HintWithAssets.instance.gameObject != null && HintWithAssets.instance.playToastMsg || HintWithAssets.instance.playHint) {
            if (helpScreen != null)
            {
                helpScreen.SetActive(true);
            }
        }
        else if (HintWithAssets.instance.gameObject != null && !HintWithAssets.instance.allDone && PlayerPrefs.GetInt("hintsLeft") != 0) {
            if (helpScreen != null)
            {
                helpScreen.SetActive(false);
            }
        }
        else if (HintWithAssets.instance.gameObject != null && Level.doorOpened && HintWithAssets.instance.pointerAtEnd && PlayerPrefs.GetInt("hintsLeft") != 0) {
            if (helpScreen != null)
            {
                helpScreen.SetActive(false);
            }
        }
        else {
            if (helpScreen != null)
            {
                helpScreen.SetActive(true);
            }
        }
    }

    public void         UseSkip() {
        Camera.main.transform.position = Vector3.zero;
        int levelIndex = RasporedNivoa.instance.UzmiIndexPoID(currentLevelID);
        Debug.Log("---- UseSkip ---- index=" + levelIndex);
        // Analytics are sent only when the level's score entry is still -1, so skipping an already
        // scored level logs nothing.
        if (PlayerPrefsX.GetIntArray("points")[levelIndex] == -1) {
            bool replayUsed = (HintWithAssets.instance != null && HintWithAssets.instance.replayHintUsed);
            CommunicationController.communicationController.LogEventUsingFlurryEndLevel(currentLevelID+1, hintUsed, true, Level.askUsUsed, replayUsed, currentLvlInstance.GetComponent<Level>().timePass);

            // Builds a three-digit, zero-padded event name from the 1-based index. Index 4 gives
            // "l_005_level_complete", 41 gives "l_042_level_complete", and 122 gives
            // "l_123_level_complete".
            string levelCompleteEvent = "l_";
            int lvlName = levelIndex + 1;
            if (lvlName < 10) {
                levelCompleteEvent += "00";
            }
            else if (lvlName < 100) {
                levelCompleteEvent += "0";
            }
            levelCompleteEvent += lvlName + "_level_complete";
            CommunicationController.communicationController.LogEventUsingFirebase(levelCompleteEvent);

            // The extra "level_N_completed" event is sent only for levels 1–5 and the listed
            // milestones.
            if (lvlName < 6 || lvlName == 8 || lvlName == 10 || lvlName == 15 || lvlName == 20 || lvlName == 30 || lvlName == 40 || lvlName == 60 || lvlName == 80 || lvlName == 99) {
                CommunicationController.communicationController.LogEventUsingFirebase("level_" + lvlName + "_completed");
            }
        }
        
        // provera da li seli hint 
        if (HintWithAssets.instance != null && HintWithAssets.instance.gameObject.name == "99(Clone)") {
            HintWithAssets.instance.gameObject.GetComponent<Level>().FinishLevel();
            useHintBtn.interactable = false;
            HintWithAssets.instance.gameObject.transform.GetChild(1).gameObject.GetComponent<BackgroundController>().CloseOpenedObject();
            Destroy(HintWithAssets.instance.gameObject.transform.GetChild(4).transform.GetChild(0).transform.GetChild(0).GetComponent<BoxCollider>());
            Destroy(HintWithAssets.instance.gameObject.transform.GetChild(5).transform.GetChild(0).GetComponent<BoxCollider>());
            Destroy(HintWithAssets.instance.gameObject.transform.GetChild(12).gameObject);
            Destroy(HintWithAssets.instance.gameObject.transform.GetChild(13).gameObject);
            Destroy(HintWithAssets.instance.gameObject.transform.GetChild(14).gameObject);
            
            int skipsLeft = PlayerPrefs.GetInt("skipsLeft");
            PlayerPrefs.SetInt("skipsLeft", skipsLeft - 1);

            Invoke("delay", 0.02f);
            return;
        }
        else {
            // Every other level advances through DirectToNextLevel. A skip is then deducted from
            // the stored count, and sounds and music are reset for the new room.
            DirectToNextLevel();
            int skipsLeft = PlayerPrefs.GetInt("skipsLeft");
            PlayerPrefs.SetInt("skipsLeft", skipsLeft - 1);

            Invoke("delay", 0.02f);
            MusicController._instance.TurnOffAllMusic();
            SoundsController.soundsController.StopAllSoundsIgnore();
            CheckBackgroundMusic();
            MusicController._instance.UnmuteMusic();
        }
        GPlaySkripta.gPlaySkripta.AutoSave();
        // zbog novca, da brojac ide uniti resurse
        StartCoroutine(ObrisiResurse());
        CommunicationController.timesCalled++;
    }


    /// <summary>
    /// Every listed room starts the Universal track, passing true and musicFadeInDelay, unless the
    /// first room's loop is already playing. A room name not listed starts nothing.
    /// </summary>
    public void         CheckBackgroundMusic() {
        // odgovarajuci deona levelu -> osim ako nisu postavljene druge   
        string roomStr = currentLvlInstance.GetComponent<Level>().room;
        
        switch (roomStr) {
            // svima isti
            case "Kantina":
                if (!MusicController._instance.room[0].musicLoop.isPlaying) {
                    MusicController._instance.PlayMusicForCurrentRoom(MusicController.Room.Universal, true, musicFadeInDelay);
                }
                break;

            case "Informatika":
                if (!MusicController._instance.room[0].musicLoop.isPlaying) {
                    MusicController._instance.PlayMusicForCurrentRoom(MusicController.Room.Universal, true, musicFadeInDelay);
                }
                break;
            case "Biologija":
                if (!MusicController._instance.room[0].musicLoop.isPlaying) {
                    MusicController._instance.PlayMusicForCurrentRoom(MusicController.Room.Universal, true, musicFadeInDelay);
                }
                break;
            case "Matematika":
                if (!MusicController._instance.room[0].musicLoop.isPlaying) {
                    MusicController._instance.PlayMusicForCurrentRoom(MusicController.Room.Universal, true, musicFadeInDelay);
                }
                break;
            case "Fizicko":
                if (!MusicController._instance.room[0].musicLoop.isPlaying) {
                    MusicController._instance.PlayMusicForCurrentRoom(MusicController.Room.Universal, true, musicFadeInDelay);
                }
                break;
            case "Likovno":
                if (!MusicController._instance.room[0].musicLoop.isPlaying) {
                    MusicController._instance.PlayMusicForCurrentRoom(MusicController.Room.Universal, true, musicFadeInDelay);
                }
                break;
            case "Muzicko":
                if (!MusicController._instance.room[0].musicLoop.isPlaying) {
                    MusicController._instance.PlayMusicForCurrentRoom(MusicController.Room.Universal, true, musicFadeInDelay);
                }
                break;
            case "Hemija":
                if (!MusicController._instance.room[0].musicLoop.isPlaying) {
                    MusicController._instance.PlayMusicForCurrentRoom(MusicController.Room.Universal, true, musicFadeInDelay);
                }
                break;
            case "Istorija":
                if (!MusicController._instance.room[0].musicLoop.isPlaying) {
                    MusicController._instance.PlayMusicForCurrentRoom(MusicController.Room.Universal, true, musicFadeInDelay);
                }
                break;
            case "Ambulanta":
                if (!MusicController._instance.room[0].musicLoop.isPlaying) {
                    MusicController._instance.PlayMusicForCurrentRoom(MusicController.Room.Universal, true, musicFadeInDelay);
                }
                break;
            case "BotanickaBasta":
                if (!MusicController._instance.room[0].musicLoop.isPlaying) {
                    MusicController._instance.PlayMusicForCurrentRoom(MusicController.Room.Universal, true, musicFadeInDelay);
                }
                break;
            case "Geografija":
                if (!MusicController._instance.room[0].musicLoop.isPlaying) {
                    MusicController._instance.PlayMusicForCurrentRoom(MusicController.Room.Universal, true, musicFadeInDelay);
                }
                break;
            case "Basta":
                if (!MusicController._instance.room[0].musicLoop.isPlaying) {
                    MusicController._instance.PlayMusicForCurrentRoom(MusicController.Room.Universal, true, musicFadeInDelay);
                }
                break;
            case "Podrum":
                if (!MusicController._instance.room[0].musicLoop.isPlaying) {
                    MusicController._instance.PlayMusicForCurrentRoom(MusicController.Room.Universal, true, musicFadeInDelay);
                }
                break;
            case "Biblioteka":
                if (!MusicController._instance.room[0].musicLoop.isPlaying) {
                    MusicController._instance.PlayMusicForCurrentRoom(MusicController.Room.Universal, true, musicFadeInDelay);
                }
                break;
            case "Garaza":
                if (!MusicController._instance.room[0].musicLoop.isPlaying) {
                    MusicController._instance.PlayMusicForCurrentRoom(MusicController.Room.Universal, true, musicFadeInDelay);
                }
                break;
        }

    }

    /// <summary>
    /// Same room check as CheckBackgroundMusic but passes false as the second argument.
    /// "Informatika" alone passes a delay of 0.
    /// </summary>
    public void         CheckBackgroundMusicNoDelay() {
        // odgovarajuci deona levelu -> osim ako nisu postavljene druge   
        string roomStr = currentLvlInstance.GetComponent<Level>().room;

        switch (roomStr) {
            // svima isti
            case "Kantina":
                if (!MusicController._instance.room[0].musicLoop.isPlaying) {
                    MusicController._instance.PlayMusicForCurrentRoom(MusicController.Room.Universal, false, musicFadeInDelay);
                }
                break;

            case "Informatika":
                if (!MusicController._instance.room[0].musicLoop.isPlaying) {
                    MusicController._instance.PlayMusicForCurrentRoom(MusicController.Room.Universal, false, 0);
                }
                break;
            case "Biologija":
                if (!MusicController._instance.room[0].musicLoop.isPlaying) {
                    MusicController._instance.PlayMusicForCurrentRoom(MusicController.Room.Universal, false, musicFadeInDelay);
                }
                break;
            case "Matematika":
                if (!MusicController._instance.room[0].musicLoop.isPlaying) {
                    MusicController._instance.PlayMusicForCurrentRoom(MusicController.Room.Universal, false, musicFadeInDelay);
                }
                break;
            case "Fizicko":
                if (!MusicController._instance.room[0].musicLoop.isPlaying) {
                    MusicController._instance.PlayMusicForCurrentRoom(MusicController.Room.Universal, false, musicFadeInDelay);
                }
                break;
            case "Likovno":
                if (!MusicController._instance.room[0].musicLoop.isPlaying) {
                    MusicController._instance.PlayMusicForCurrentRoom(MusicController.Room.Universal, false, musicFadeInDelay);
                }
                break;
            case "Muzicko":
                if (!MusicController._instance.room[0].musicLoop.isPlaying) {
                    MusicController._instance.PlayMusicForCurrentRoom(MusicController.Room.Universal, false, musicFadeInDelay);

                }
                break;
            case "Hemija":
                if (!MusicController._instance.room[0].musicLoop.isPlaying) {

                    MusicController._instance.PlayMusicForCurrentRoom(MusicController.Room.Universal, false, musicFadeInDelay);
                }
                break;
            case "Istorija":
                if (!MusicController._instance.room[0].musicLoop.isPlaying) {
                    MusicController._instance.PlayMusicForCurrentRoom(MusicController.Room.Universal, false, musicFadeInDelay);
                }
                break;
            case "Ambulanta":
                if (!MusicController._instance.room[0].musicLoop.isPlaying) {
                    MusicController._instance.PlayMusicForCurrentRoom(MusicController.Room.Universal, false, musicFadeInDelay);
                }
                break;
            case "BotanickaBasta":
                if (!MusicController._instance.room[0].musicLoop.isPlaying) {
                    MusicController._instance.PlayMusicForCurrentRoom(MusicController.Room.Universal, false, musicFadeInDelay);
                }
                break;
            case "Geografija":
                if (!MusicController._instance.room[0].musicLoop.isPlaying) {
                    MusicController._instance.PlayMusicForCurrentRoom(MusicController.Room.Universal, false, musicFadeInDelay);
                }
                break;
            case "Basta":
                if (!MusicController._instance.room[0].musicLoop.isPlaying) {
                    MusicController._instance.PlayMusicForCurrentRoom(MusicController.Room.Universal, false, musicFadeInDelay);
                }
                break;
            case "Podrum":
                if (!MusicController._instance.room[0].musicLoop.isPlaying) {
                    MusicController._instance.PlayMusicForCurrentRoom(MusicController.Room.Universal, false, musicFadeInDelay);
                }
                break;
            case "Biblioteka":
                if (!MusicController._instance.room[0].musicLoop.isPlaying) {
                    MusicController._instance.PlayMusicForCurrentRoom(MusicController.Room.Universal, false, musicFadeInDelay);
                }
                break;
            case "Garaza":
                if (!MusicController._instance.room[0].musicLoop.isPlaying) {
                    MusicController._instance.PlayMusicForCurrentRoom(MusicController.Room.Universal, false, musicFadeInDelay);
                }
                break;
        }
    }

    /// <summary>
    /// Removes the live level without clearing the reference. Later calls that use
    /// currentLvlInstance then see a destroyed object.
    /// </summary>
    public void         DestroyCurrentLvlInstance() {
        Destroy(currentLvlInstance);
    }

    /// <summary>
    /// Resources.UnloadUnusedAssets returns an AsyncOperation; the coroutine yields each frame
    /// until isDone, so callers that yield on it resume after the unload.
    /// </summary>
    public static IEnumerator      ObrisiResurse()
    {
        AsyncOperation async = Resources.UnloadUnusedAssets();
        while (async.isDone == false)
            yield return null;
    }

}
