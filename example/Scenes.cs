// The engine's part of the start, and no more: builds the objects of each scene that the scripts
// expect (the fields the Inspector would set, the child order the scripts index), registers the level
// prefabs for Resources.Load and the scene builders for SceneManager, and wires the persistent
// listeners the scripts count on. Art is a blank placeholder. Tests build their scenes with this code.
using System;
using System.Linq;
using System.Reflection;
using BelrirenGames;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>The objects of the game scene that the start, the example and the tests reach for.</summary>
public class GameScene
{
    public GameObject camera, touchCamera, levelUI, levelUIDialogs, mainCanvas, startScreen, youWinScreen, continueWinScreenBtn,
        loadNextLevel, shop, levelShop, settings, helpScreen, rooms;
    public LevelController levelController;
    public PlayerPrefsController playerPrefsController;
    public CommunicationController communication;
    public InterstitialController interstitial;
    public SoundsController sounds;
    public MusicController music, musicTwo;
    public AudioMixer mixer;
    public CoinHelper coinHelperStart, coinHelperLevel;
    public SteamScript steam;
    public Timer timer;
    public SaveLoadControll saveLoad;
    public LoadingScreenHelper loadingScreen;
    public ArrowToHelp arrowToHelp;
    public SettingsController settingsController;
    public TurnOnSound turnOnSound;
    public Text coinsText, coinsText2, pointsText, levelCoinsText, toastText;
    public LogoHelper logoHelper;
    public GameObject languageScreen;
}

public static class Scenes
{
    public const int LogoScene = 0, GameSceneIndex = 2, LoadingScene = 3;
    /// <summary>The level IDs a prefab is registered for: every ID of the schedule.</summary>
    public static int[] LevelIds { get { return PlayerPrefsController.raspored.Distinct().ToArray(); } }
    public static GameScene Game;
    public static Logo Logo;

    /// <summary>
    /// A new run of the program: the engine forgets everything, the game's static state is as at a
    /// process start, PlayerPrefs are read from dataPath, and the scenes and level prefabs are
    /// registered. Nothing is loaded yet.
    /// </summary>
    public static void Boot(string dataPath)
    {
        // The last run's objects go first, while their saved data is still the one they write to.
        Engine.Reset();
        ResetGameStatics();
        Application.persistentDataPath = dataPath;
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        SceneManager.Register(0, BuildLogo);
        SceneManager.Register(1, BuildGame);
        SceneManager.Register(2, BuildGame);
        SceneManager.Register(3, BuildLoading);
        foreach (int id in LevelIds) Resources.Register(id.ToString(), LevelPrefab(id));
    }

    static System.Collections.Generic.List<(FieldInfo field, object value)> initialStatics;

    /// <summary>The game's static fields as a new process has them (kept from the first boot).</summary>
    static void ResetGameStatics()
    {
        if (initialStatics == null)
        {
            initialStatics = new System.Collections.Generic.List<(FieldInfo, object)>();
            foreach (Type t in typeof(LevelController).Assembly.GetTypes())
                if (!t.IsGenericTypeDefinition)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (!f.IsLiteral && !f.IsInitOnly) initialStatics.Add((f, f.GetValue(null)));
        }
        foreach (var (f, v) in initialStatics)
        {
            object copy = v is Array a ? a.Clone() : v is System.Collections.IList l && !(v is Array) ? Activator.CreateInstance(v.GetType(), l) : v;
            f.SetValue(null, copy);
        }
    }

    // ---- small builders ----
    public static GameObject Obj(string name, Transform parent, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        if (!active) go.SetActive(false);
        return go;
    }
    public static T Add<T>(string name, Transform parent, bool active = true) where T : Component
    {
        return Obj(name, parent, active).AddComponent<T>();
    }
    public static Text Label(string name, Transform parent, string text = "")
    {
        Text t = Add<Text>(name, parent);
        t.text = text;
        return t;
    }
    public static Button Btn(string name, Transform parent, params UnityAction[] onClick)
    {
        Button b = Add<Button>(name, parent);
        Add<Image>("Image", b.transform);
        foreach (UnityAction a in onClick) b.onClick.AddPersistentListener(a);
        return b;
    }
    static UnityAction Act<T>(UnityAction<T> a, T arg) { return () => a(arg); }

    /// <summary>
    /// Sets every field the Inspector would have set and the scene leaves empty: a GameObject, Text,
    /// Image, Button, Animator or Transform of its own under holder, an array of Texts with one Text.
    /// </summary>
    public static void Fill(Component c, Transform holder)
    {
        for (Type t = c.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
            {
                object v = f.GetValue(c);
                Type ft = f.FieldType;
                if (ft == typeof(GameObject) && (GameObject)v == null) f.SetValue(c, Obj(f.Name, holder));
                else if (ft == typeof(Transform) && (Transform)v == null) f.SetValue(c, Obj(f.Name, holder).transform);
                else if ((ft == typeof(Text) || ft == typeof(Image) || ft == typeof(Button) || ft == typeof(Animator)) && (Component)v == null)
                    f.SetValue(c, Obj(f.Name, holder).AddComponent(ft));
                else if (ft == typeof(Text[]) && ((Text[])v).Length == 0) f.SetValue(c, new[] { Label(f.Name, holder) });
            }
    }

    // ---- scene 0: the studio logo ----
    public static void BuildLogo()
    {
        GameObject cam = Obj("Main Camera", null);
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        GameObject root = Obj("Logo", null);
        Logo = root.AddComponent<Logo>();
        Fill(Logo, root.transform);
        Logo.Klip1 = root.AddComponent<AudioSource>();
        Logo.Klip2 = Obj("Klip2", root.transform).AddComponent<AudioSource>();
        foreach (GameObject g in new[] { Logo.Kockica, Logo.NarandzastaPoz, Logo.Prekriveno, Logo.darkFill }) g.AddComponent<Animation>();
        foreach (GameObject g in new[] { Logo.darkFill, Logo.Linije, Logo.Prekriveno, Logo.BelaPozadina, Logo.Finalna, Logo.zvezdica1, Logo.zvezdica2, Logo.loader })
            g.SetActive(false);
        var language = Obj("SteamLanguage", null).AddComponent<SteamLanguageController>();
        language.logoScript = Logo;
        // What the Steam client's language callback does on the first frame.
        language.gameObject.AddComponent<OnStart>().onEnable.AddPersistentListener((UnityAction)language.SetLanguage);
        // The first scene's receiver of the store's callbacks.
        Obj("CommunicationController", null).AddComponent<CommunicationControllerPrvaScena>();
        // Logs in to PlayFab when the game starts.
        Obj("PlayFabLogin", null).AddComponent<PlayFabLogin>();
    }

    // ---- scene 3: the loading screen between a load and the game ----
    public static void BuildLoading()
    {
        GameObject cam = Obj("LoadingCameraGplay", null);
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        cam.AddComponent<LoadingFormGplay>();
    }

    // ---- the level prefabs ----
    static readonly string[] roomNames = { "Informatika", "Geografija", "Basta", "Biblioteka", "Biologija", "Matematika", "Likovno", "Hemija", "Kantina", "Istorija", "Ambulanta" };

    public static GameObject LevelPrefab(int id)
    {
        using (Engine.AssetScope())
        {
            // Saved inactive: LevelController parents each copy, then activates it.
            GameObject root = Obj(id.ToString(), null, false);
            root.tag = "level";
            Level level = root.AddComponent<Level>();
            level.id = id;
            // Child 0: the level background behind its mini-games, just behind the z=8 plane of the
            // level's objects, where a tap on the level lands.
            GameObject background = Obj("background", root.transform);
            background.AddComponent<BackgroundController>();
            background.transform.localPosition = new Vector3(0, 0, 10);
            background.AddComponent<BoxCollider>().size = new Vector3(20, 20, 0.1f);
            level.room = roomNames[id % roomNames.Length];
            level.tezina = 5;
            level.points = 1000;
            level.maxTime = 100;
            level.enebleToNextLvlAfter = 0.5f;
            level.door = Obj("door", root.transform);
            level.door.AddComponent<Animator>();
            level.toNextLvl = Obj("toNextLvl", root.transform, false);
            Button next = level.toNextLvl.AddComponent<Button>();
            next.onClick.AddPersistentListener((UnityAction)level.ToYouWinScreen);
            level.onFinishLevel.AddPersistentListener((UnityAction)level.StopAllSoundsIgnore);
            Obj("pointerKlik", root.transform).tag = "pointerKlik";
            HintWithAssets hint = root.AddComponent<HintWithAssets>();
            hint.steps = new UnityEvent[3];
            for (int i = 0; i < hint.steps.Length; i++)
            {
                GameObject pointer = Obj("hintPointer" + i, root.transform, false);
                hint.steps[i] = new UnityEvent();
                hint.steps[i].AddPersistentListener((UnityAction<bool>)pointer.SetActive, true);
            }
            hint.bc = Obj("closeHint", root.transform).AddComponent<Button>().gameObject.AddComponent<BackButton>();
            hint.doAtTheStart.AddPersistentListener((UnityAction)level.CheckLvlStarted);
            return root;
        }
    }

    // ---- scenes 1 and 2: the game ----
    public static void BuildGame()
    {
        var s = new GameScene();
        Game = s;
        var audioMixer = new AudioMixer();
        s.mixer = audioMixer;

        // Services that live across scenes, first so the others find them awake.
        // The key list is read first, so the keys the other services write at their start are tracked.
        s.saveLoad = Obj("SaveLoadControll", null).AddComponent<SaveLoadControll>();
        s.communication = Obj("CommunicationController", null).AddComponent<CommunicationController>();
        GameObject commFields = Obj("Fields", s.communication.transform);
        s.communication.giftScreenOnStart = Obj("GiftScreen", commFields.transform, false).AddComponent<OnStart>();
        // A notification gift shows the gift screen.
        s.communication.onChurnNoifEnter.AddPersistentListener(Act<bool>(s.communication.giftScreenOnStart.gameObject.SetActive, true));
        Fill(s.communication, commFields.transform);
        foreach (GameObject g in new[] { s.communication.noConnectionScreen, s.communication.AfterBuy, s.communication.rateYesNo }) g.SetActive(false);
        // The after-buy panel, read by index: child 4, and child 3's parts 4 (the amount) to 12.
        for (int i = 0; i < 5; i++) Obj("part" + i, s.communication.AfterBuy.transform);
        for (int i = 0; i < 13; i++) { if (i == 4) Label("amount", s.communication.AfterBuy.transform.GetChild(3)); else Obj("item" + i, s.communication.AfterBuy.transform.GetChild(3)); }
        s.interstitial = Obj("InterstitialController", null).AddComponent<InterstitialController>();

        GameObject managers = Obj("Managers", null);
        Transform m = managers.transform;
        Add<LanguageControllerNew>("LanguageControllerNew", m);
        Add<FontController>("FontController", m);
        Add<Database>("Database", m);
        Add<GPlaySkripta>("GPlaySkripta", m);
        Add<VideoController>("VideoController", m);
        Add<GeoLocationHelper>("GeoLocationHelper", m);
        Add<RasporedNivoa>("RasporedNivoa", m);
        Add<VolumeManager>("VolumeManager", m);
        ToastController toast = Add<ToastController>("ToastController", m);
        s.toastText = toast.toastText = Label("toast", toast.transform);
        toast.toastText.gameObject.SetActive(false);
        s.sounds = Add<SoundsController>("SoundsController", m);
        s.sounds.mixer = audioMixer;
        // Entry i has id i, up to 175: Level plays 83, 160 and 175 by index, ClockMath reads 77 (ART_CLOCK).
        s.sounds.GameSounds = Enumerable.Range(0, 176).Select(i => new SoundsController.GameSound { id = (SoundsController.SOUND_IDS)i, Clip = Add<AudioSource>(((SoundsController.SOUND_IDS)i).ToString(), s.sounds.transform) }).ToArray();
        s.music = MusicControllerObject("MusicController", m, true, audioMixer);
        s.musicTwo = MusicControllerObject("MusicControllerTwo", m, false, audioMixer);

        // The main camera with the level driver, prefs, touch and the field of view.
        s.camera = Obj("Main Camera", null);
        s.camera.tag = "MainCamera";
        s.camera.AddComponent<Camera>();
        // Beside the main camera, not under it: the pan measures a drag with it while TouchController moves the main one.
        s.touchCamera = Obj("TouchCamera", null);
        Camera touchCam = s.touchCamera.AddComponent<Camera>();
        s.levelController = s.camera.AddComponent<LevelController>();
        s.levelController.enabled = false;
        s.playerPrefsController = s.camera.AddComponent<PlayerPrefsController>();
        TouchController touch = s.camera.AddComponent<TouchController>();
        touch.touchCamera = touchCam;
        touch.cameraZoomSpeed = 5f;
        s.camera.AddComponent<SetCameraFieldOfView>().touchCamera = touchCam;
        s.camera.AddComponent<ascpectTest>();
        s.rooms = Obj("Rooms", null);

        BuildUI(s);
        s.levelController.parentForlRooms = s.rooms.transform;
        s.levelController.TouchCamera = touchCam;

        // The level UI's refresh (LevelController.nextLevel invokes it) and the next-level chain.
        s.interstitial.onNextLevelInterstitial.AddPersistentListener((UnityAction)s.loadNextLevel.GetComponent<LoadNextLevel>().EndLoading);
        // The start screen asks for the level to resume when it shows.
        s.startScreen.AddComponent<OnStart>().onEnable.AddPersistentListener((UnityAction)s.playerPrefsController.StartScreenLoad);
    }

    static MusicController MusicControllerObject(string name, Transform parent, bool main, AudioMixer mixer)
    {
        GameObject go = Obj(name, parent);
        // room[0], on child 0, is the Universal loop that plays in every room.
        var rooms = ((MusicController.Room[])Enum.GetValues(typeof(MusicController.Room))).OrderBy(r => r != MusicController.Room.Universal).ToArray();
        var entries = new MusicController.RoomLevelFinal();
        foreach (MusicController.Room r in rooms)
        {
            AudioSource src = Add<AudioSource>(r.ToString(), go.transform);
            src.loop = true;
            src.clip = new AudioClip { name = r.ToString() };
            entries.array.Add(new MusicController.RoomLevel { name = r.ToString(), room = r, musicLoop = src, musicLoopVolume = 0.8f });
        }
        MusicController mc = go.AddComponent<MusicController>();
        mc.mainOne = main;
        mc.mixer = mixer;
        mc.room = entries;
        return mc;
    }

    static void BuildUI(GameScene s)
    {
        GameObject canvas = Obj("MainCanvas", null);
        canvas.AddComponent<Canvas>();
        s.mainCanvas = canvas;
        Transform c = canvas.transform;
        LevelController lc = s.levelController;
        PlayerPrefsController ppc = s.playerPrefsController;

        // The level UI: its children are read by index (5: coins, 7: the tutorial's overlay, 8: hint
        // fill, beside the hint button, 11-14: the help pointer, the hint arrow, the background and the hint icon).
        s.levelUI = Obj("LevelUI", c, false);
        s.levelUI.tag = "levelUI";
        s.levelUI.AddComponent<OnStart>();
        Transform ui = s.levelUI.transform;
        for (int i = 0; i < 15; i++)
        {
            switch (i)
            {
                case 5:
                    GameObject coinsBar = Obj("coins", ui);
                    Obj("icon", coinsBar.transform);
                    s.levelCoinsText = Label("coinsText", coinsBar.transform);
                    break;
                case 6:
                    lc.useSkipBtn = Btn("useSkipBtn", ui, lc.UseSkip);
                    break;
                case 7:
                    Obj("tutorialOverlay", ui, false);
                    break;
                case 9:
                    lc.hintBtn = Obj("hintBtn", ui);
                    lc.useHintBtn = lc.hintBtn.AddComponent<Button>();
                    lc.useHintBtn.onClick.AddPersistentListener(Act<GameObject>(lc.UseHint, null));
                    break;
                case 8:
                    lc.fillAmount = Add<Image>("hintFill", ui).gameObject;
                    break;
                case 11:
                    GameObject pointer = Obj("pointerHelp", ui, false);
                    pointer.AddComponent<Image>();
                    pointer.AddComponent<FadeInImage>();
                    Obj("arrow", pointer.transform);
                    break;
                case 12:
                    Obj("arrowUseHint", Obj("useHintHelp", ui).transform);
                    break;
                case 14:
                    Obj("hintIcon", ui, false).AddComponent<HintBtnHelper>();
                    break;
                default:
                    Obj("ui" + i, ui, i != 13);
                    break;
            }
        }
        lc.LevelUI = s.levelUI;
        lc.LevelUIDialogs = Obj("LevelUIDialogs", c, false);
        s.levelUIDialogs = lc.LevelUIDialogs;
        lc.MainCanvas = canvas;
        lc.levelText = Label("levelText", ui).gameObject;

        // The start screen: points, coins, the level label and the play button.
        s.startScreen = Obj("StartScreen", c, false);
        Transform ss = s.startScreen.transform;
        ppc.numOfPointsField = s.pointsText = Label("points", ss);
        s.coinsText = ppc.coins = Label("coins", ss);
        ppc.currentLevel = Label("currentLevel", ss);
        ppc.currentLevel.gameObject.AddComponent<LocalizedText>().xmlTag = "level";
        ppc.playButtonMainText = Obj("playButtonText", ss).transform;
        Btn("Play", ss, () => s.startScreen.SetActive(false), () => s.levelUI.SetActive(true), lc.CheckLvlStarted)
            .onClick.AddPersistentListener((UnityAction<bool>)s.camera.GetComponent<TouchController>().SetZoomEnabled, true);
        // The title logo of the saved language: one sprite per language index, the main image and
        // two child images (child 0 for Spanish and Portuguese, child 1 for Arabic).
        GameObject title = Obj("TitleLogo", ss);
        s.logoHelper = title.AddComponent<LogoHelper>();
        s.logoHelper.logo = title.AddComponent<Image>();
        s.logoHelper.logos = Enumerable.Range(0, 21).Select(i => new Sprite { name = "logo" + i }).ToArray();
        Add<Image>("logoChild0", title.transform);
        Add<Image>("logoChild1", title.transform);

        // The win screen: points with its layout markers (children 11 to 16), the continue button
        // whose listeners TutorialEnd and CheckLastLevel switch by index.
        s.youWinScreen = Obj("YouWinScreen", c, false);
        lc.youWinScreen = s.youWinScreen;
        OnStart winOnStart = s.youWinScreen.AddComponent<OnStart>();
        winOnStart.onDisable.AddPersistentListener(Act<bool>(s.levelUI.SetActive, true));
        Transform win = s.youWinScreen.transform;
        GameObject pointsPanel = Obj("PointsPanel", win);
        for (int i = 0; i < 17; i++)
        {
            if (i == 3) lc.percentTextField = Label("percentText", pointsPanel.transform);
            else Obj("p" + i, pointsPanel.transform).transform.localPosition = new Vector3(i, -i, 0);
        }
        lc.pointsScreen = Obj("pointsScreen", win);
        lc.wellDoneScreen = Obj("wellDoneScreen", win);
        lc.winPoints = Obj("winPoints", win);
        YouWinHelper youWin = s.youWinScreen.AddComponent<YouWinHelper>();
        youWin.freeHint = Obj("freeHint", win);
        youWin.continueBtn = Obj("continue", win, false);
        youWin.brojCoinaText = Label("brojCoina", win);
        youWin.zvezdice = new[] { Obj("star1", win), Obj("star2", win), Obj("star3", win) };

        // The loader between levels: its parent plays the reveal, child 0 is the overlay.
        GameObject loaderHolder = Obj("LoaderHolder", c);
        loaderHolder.AddComponent<Animator>();
        s.loadNextLevel = Obj("LoadNextLevel", loaderHolder.transform, false);
        Add<Image>("overlay", s.loadNextLevel.transform).color = new Color(0, 0, 0, 0.784f);
        Obj("loaderIcon", s.loadNextLevel.transform);
        LoadNextLevel loader = s.loadNextLevel.AddComponent<LoadNextLevel>();
        loader.startScreen = s.startScreen;
        loader.toInterstitialDeley = 0.1f;
        loader.changeLvlAfter = 0.2f;
        loader.fadeOutAfter = 0.2f;
        // Closing the win screen brings the next level (TutorialEnd and CheckLastLevel mute this).
        winOnStart.onDisable.AddPersistentListener((UnityAction<bool>)s.loadNextLevel.SetActive, true);

        s.continueWinScreenBtn = Btn("ContinueBtn", win,
            () => s.youWinScreen.SetActive(false), () => s.loadNextLevel.SetActive(true),
            () => s.youWinScreen.SetActive(false), () => s.youWinScreen.SetActive(false)).gameObject;
        s.continueWinScreenBtn.GetComponent<Button>().onClick.SetPersistentListenerState(1, UnityEventCallState.Off);
        s.continueWinScreenBtn.GetComponent<Button>().onClick.SetPersistentListenerState(3, UnityEventCallState.Off);
        lc.continueWinScreenBtn = s.continueWinScreenBtn;
        lc.YouWinButton = s.continueWinScreenBtn.GetComponent<Button>();

        // The help screen with its counts.
        s.helpScreen = Obj("HelpScreen", c, false);
        HelpScreen hs = s.helpScreen.AddComponent<HelpScreen>();
        hs.hintsText = Label("hints", s.helpScreen.transform);
        hs.skipsText = Label("skips", s.helpScreen.transform);
        ppc.hs = hs;
        ppc.helpScreen = s.helpScreen;
        ppc.stw = Obj("SpinTheWheel", c, false).AddComponent<SpinTheWheel>();
        GameObject ppcFields = Obj("PrefsFields", c, false);
        Fill(ppc, ppcFields.transform);
        ppc.coins2 = s.coinsText2 = Label("coins2", ppcFields.transform);

        BuildShop(s, c);

        // Settings with its icons and the load button.
        s.settings = Obj("Settings", c, false);
        s.settingsController = s.settings.AddComponent<SettingsController>();
        Fill(s.settingsController, s.settings.transform);

        // The sound prompt.
        GameObject prompt = Obj("TurnOnSound", c);
        s.turnOnSound = prompt.AddComponent<TurnOnSound>();
        Fill(s.turnOnSound, prompt.transform);
        s.turnOnSound.background.gameObject.SetActive(false);
        // Checked by the touch that starts a level and when a next level is revealed.
        s.startScreen.transform.Find("Play").GetComponent<Button>().onClick.AddPersistentListener(s.turnOnSound.CheckSound);
        loader.onFadeOut.AddPersistentListener(s.turnOnSound.CheckSound);

        // The help arrow.
        GameObject arrowHolder = Obj("ArrowToHelp", c);
        s.arrowToHelp = arrowHolder.AddComponent<ArrowToHelp>();
        s.arrowToHelp.pointer = Obj("pointer", arrowHolder.transform, false);
        s.arrowToHelp.arrow = Obj("arrow", arrowHolder.transform, false);
        for (int i = 0; i < 3; i++) Obj("arrowPart" + i, s.arrowToHelp.arrow.transform, false);

        // The free spin timer.
        GameObject timerObj = Obj("Timer", c);
        s.timer = timerObj.AddComponent<Timer>();
        s.timer.hoursBetweenSpins = 6;
        s.timer.spin = Obj("spin", timerObj.transform);
        s.timer.spin.AddComponent<Button>();
        s.timer.notification = Obj("notification", timerObj.transform);
        NotifHelper notif = s.timer.notification.AddComponent<NotifHelper>();
        notif.badge = Obj("badge", s.timer.notification.transform);
        Fill(s.timer, timerObj.transform);

        // The language screen: each language's button sits six levels below it, under an object
        // named by the language key, with its checkmark marks.
        s.languageScreen = Obj("LanguageScreen", c, false);
        Transform grid = Obj("Grid", Obj("Content", Obj("Viewport", Obj("Scroll", s.languageScreen.transform).transform).transform).transform).transform;
        foreach (string lang in new[] { "english", "deutsch", "francis", "espanol", "italiano", "portugales", "ruski", "turkey", "japanese", "korean", "chinese", "arabic" })
        {
            Button b = Btn("Button", Obj(lang, grid).transform);
            b.gameObject.AddComponent<onPressButton>().objForActivation = new[] { Obj("checkmark", b.transform, false) };
        }

        // Save and load: four panels of slots (closed), under an active holder whose Awake sets instance.
        GameObject slots = Obj("SaveLoadSlots", c);
        s.loadingScreen = slots.AddComponent<LoadingScreenHelper>();
        s.loadingScreen.saveSlotsStartSettings = SlotPanel("saveStart", slots.transform, true);
        s.loadingScreen.loadSlotsStartSettings = SlotPanel("loadStart", slots.transform, false);
        s.loadingScreen.saveSlotsLevelSettings = SlotPanel("saveLevel", slots.transform, true);
        s.loadingScreen.loadSlotsLevelSettings = SlotPanel("loadLevel", slots.transform, false);
        // The slots show the saved files (a fresh install: all empty) once the scene starts.
        slots.AddComponent<OnStart>().onEnable.AddPersistentListener(() => SaveLoadControll.control.PodesiLoadSaveEkranNaPocetku(0));

        s.startScreen.SetActive(true);
    }

    static SaveLoadSlot[] SlotPanel(string name, Transform parent, bool save)
    {
        GameObject panel = Obj(name, parent, false);
        GameObject dialogs = Obj("dialogs", panel.transform);
        var result = new SaveLoadSlot[3];
        for (int i = 0; i < result.Length; i++)
        {
            GameObject slot = Obj("slot" + (i + 1), panel.transform);
            // Children 1-3: the empty label, the device, the time; 5: the details, texts 7-10 (level, coins, hints, skips).
            for (int k = 0; k < 5; k++) Label("data" + k, slot.transform);
            GameObject details = Obj("details", slot.transform);
            for (int k = 0; k < 11; k++) Label("detail" + k, details.transform);
            SaveLoadSlot sl = slot.AddComponent<SaveLoadSlot>();
            slot.AddComponent<Button>().onClick.AddPersistentListener(save ? (UnityAction)sl.SaveOnSlot : sl.LoadSlot);
            sl.id = i + 1;
            Fill(sl, dialogs.transform);
            foreach (GameObject d in new[] { sl.progressSyncDialog, sl.overwriteDialog, sl.successfullySavedDialog, sl.loadConfirmDialog }) d.SetActive(false);
            // The dialogs' buttons: overwrite waits for the save it starts, "no" closes the dialog, load loads the slot.
            sl.overwriteBtn.onClick.AddPersistentListener((UnityAction<bool>)sl.SetWaitforSuccessfulSave, true);
            sl.overwriteBtn.onClick.AddPersistentListener(Game.communication.SaveOnGPService);
            sl.overwriteBtnNO.onClick.AddPersistentListener((UnityAction<bool>)sl.overwriteDialog.SetActive, false);
            sl.loadBtn.onClick.AddPersistentListener(Game.communication.LoadFromGPService);
            result[i] = sl;
        }
        return result;
    }

    static void BuildShop(GameScene s, Transform c)
    {
        // Two shops (start screen and level UI), their children in the order PlayerPrefsController and
        // ShopLevelHelper read them: 0-2 the small tabs, 9-11 the main tabs, 12-14 the coins, hints and
        // skips panels, 15 the video. CoinHelper lays out the coins panel's offers:
        // the offers' content -> viewport -> scroll view (ScrollRect) -> coins panel -> shop.
        string[] shopChildren = { "tab1", "tab2", "tab3", "shop3", "shop4", "shop5", "shop6", "shop7", "shop8", "mainTab1", "mainTab2", "mainTab3", "coins", "hints", "skips", "video" };
        CoinHelper MakeShop(string name, out GameObject shop)
        {
            shop = Obj(name, c, false);
            for (int i = 0; i < 16; i++) Obj(shopChildren[i], shop.transform, i != 15);
            GameObject tab = shop.transform.GetChild(12).gameObject;
            GameObject scroll = Obj("Scroll", tab.transform);
            scroll.AddComponent<ScrollRect>();
            GameObject content = Obj("Offers", Obj("Viewport", scroll.transform).transform, false);
            content.AddComponent<HorizontalLayoutGroup>();
            content.AddComponent<OnEnableOnDisable>().noInternet = Obj("noInternet", shop.transform, false);
            CoinHelper ch = content.AddComponent<CoinHelper>();
            ch.shopOffers = Enumerable.Range(0, 12).Select(i => Obj("offer" + i, content.transform)).ToArray();
            ch.dividers = Obj("dividers", tab.transform);
            content.SetActive(true);
            return ch;
        }
        s.coinHelperStart = MakeShop("Shop", out s.shop);
        s.coinHelperLevel = MakeShop("LevelShop", out s.levelShop);
        PlayerPrefsController ppc = s.playerPrefsController;
        // The shop opened from the level UI, and the start screen's.
        ppc.shopScreen = s.levelShop;
        ppc.regularShop = s.shop;
        // A hint's buy button (item 5): the checkmark, then the purchase.
        onPressButton press = null;
        Button buy = Btn("BuyHint", s.levelShop.transform.GetChild(13), () => press.CheckBuy(200), () => ppc.BuyFromShop(5));
        press = buy.gameObject.AddComponent<onPressButton>();
        press.checkmark = Obj("checkmark", buy.transform);
        press.checkmark.AddComponent<Animator>();
        ppc.getHintScreen = Obj("getHintScreen", c, false);
        ppc.getSkipScreen = Obj("getSkipScreen", c, false);

        GameObject offers = Obj("SpecialOffers", c);
        SpecialOfferTimer sot = offers.AddComponent<SpecialOfferTimer>();
        sot.hoursBetweenSpins = 24;
        sot.coinHelperStart = s.coinHelperStart;
        sot.coinHelperLevel = s.coinHelperLevel;
        Fill(sot, offers.transform);
        GameObject offerScreen = Obj("SpecialOffer", c, false);
        SpecialOffer so = offerScreen.AddComponent<SpecialOffer>();
        Fill(so, offerScreen.transform);
        so.coinsImg = offerScreen.AddComponent<Image>();
        foreach (GameObject g in new[] { so.doubleCoins, so.special_3000, so.special_20000 }) g.SetActive(false);

        // The level shop's own tabs and panels.
        ShopLevelHelper tabs = Add<ShopLevelHelper>("ShopLevelHelper", c);
        GameObject[] levelShopChildren = s.levelShop.transform.Cast<Transform>().Select(t => t.gameObject).ToArray();
        tabs.tab_1 = levelShopChildren[0]; tabs.tab_2 = levelShopChildren[1]; tabs.tab_3 = levelShopChildren[2];
        tabs.glavni_tab_1 = levelShopChildren[9]; tabs.glavni_tab_2 = levelShopChildren[10]; tabs.glavni_tab_3 = levelShopChildren[11];
        tabs.coins = levelShopChildren[12]; tabs.hints = levelShopChildren[13]; tabs.skips = levelShopChildren[14];

        GameObject steamObj = Obj("SteamScript", c);
        s.steam = steamObj.AddComponent<SteamScript>();
        s.steam.shop = s.shop;
        Fill(s.steam, steamObj.transform);
        s.steam.blockButton.gameObject.AddComponent<BackButton>();
        s.steam.blockButtonUI.gameObject.AddComponent<BackButton>();
        s.steam.problemPurchasingObj.SetActive(false);
        s.steam.problemPurchasingObjLevelUI.SetActive(false);
    }
}
