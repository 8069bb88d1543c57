// The intro, the language, the start screen, the session counters, the notification gift
// and the texts, each run from its start on the scenes example/ builds.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UPersian.Utils;
using Xunit;

public class IntroAndStartScreenTests
{
    // ---- helpers of these tests ----
    static int loadCount;
    /// <summary>
    /// Boots a fresh install and loads the logo scene, with build index 1 registered to a builder
    /// that counts its runs before building the game. The intro tests can then check both when the
    /// switch happens and that it happens once. A null Debug.sink silences the log.
    /// </summary>
    static void BootLogoCounting()
    {
        Scenes.Boot(Host.NewDataPath());
        Debug.sink = null;
        loadCount = 0;
        SceneManager.Register(1, () => { loadCount++; Scenes.BuildGame(); });
        SceneManager.Load(Scenes.LogoScene);
    }
    /// <summary>
    /// Holds Space for one frame, then releases it. SetKey reports a key-down only when the key was
    /// up (keys.Add returns true), so the release is what lets a second PressKey count as a new
    /// press. Without it, the key would also stay held through the runs that follow.
    /// </summary>
    static void PressKey()
    {
        Input.SetKey(KeyCode.Space, true);
        Engine.RunFrames(1);
        Input.SetKey(KeyCode.Space, false);
    }
    /// <summary>
    /// The active build index: 0 while the intro's logo scene is up, 1 once the counted game
    /// builder has run.
    /// </summary>
    static int Scene() { return SceneManager.GetActiveScene().buildIndex; }

    /// <summary>A run of the program on the saved data in data, with prefs set before it.</summary>
    static GameScene Launch(string data, Action before)
    {
        // Booting on data first lets `before` write prefs into that install's playerprefs.json.
        // The stub writes that file on every Set. StartGame then boots again on the same folder,
        // so the game starts with those prefs already on disk.
        Scenes.Boot(data);
        before();
        return Host.StartGame(data);
    }
    /// <summary>
    /// A fresh install whose saved language is set before the game scene loads.
    /// </summary>
    static GameScene WithLanguage(string language) { return Launch(Host.NewDataPath(), () => PlayerPrefs.SetString("language", language)); }

    /// <summary>Plays the level to resume from the play button to the win screen, as the start does.</summary>
    static void PlayToWinScreen(GameScene g)
    {
        // Presses Play and waits 2 s. It then ends the level through FinishLevel rather than by
        // play, and waits 2 s for the win screen. Finally it presses the next-level button and
        // waits 1 s. Callers read the win screen and the values it set.
        g.startScreen.transform.Find("Play").GetComponent<Button>().onClick.Invoke();
        Engine.RunSeconds(2f);
        Level.instance.FinishLevel();
        Engine.RunSeconds(2f);
        Level.instance.toNextLvl.GetComponent<Button>().onClick.Invoke();
        Engine.RunSeconds(1f);
    }

    static Text FixedText(Transform parent, string text, string tag = "Untagged", string xmlTag = null)
    {
        // The object is built inactive and switched on only after its tag, Text, optional
        // LocalizedText and ArabicFixerUIText are in place. Whatever those components do when
        // enabled therefore sees the final text and tag. With a null parent, SetParent makes it a
        // root object.
        GameObject go = new GameObject("fixed");
        go.SetActive(false);
        go.tag = tag;
        go.transform.SetParent(parent, false);
        Text t = go.AddComponent<Text>();
        t.text = text;
        if (xmlTag != null) go.AddComponent<LocalizedText>().xmlTag = xmlTag;
        go.AddComponent<ArabicFixerUIText>();
        go.SetActive(true);
        return t;
    }

    const string Arabic = "\u0633\u0644\u0627\u0645";                 // the word as typed
    const string ArabicShown = "\uFEE1\uFEFC\uFEB3";                  // joined, right to left

    // ---- 1. intro ----
    [Fact]
    public void IntroLoadsScene1AfterAboutNineSeconds()
    {
        // The switch must fall between 8.5 s and 9.5 s after the logo scene loads, and the game
        // builder must run exactly once.
        BootLogoCounting();
        Engine.RunSeconds(8.5f);
        Assert.Equal(0, Scene());
        Engine.RunSeconds(1f);
        Assert.Equal(1, Scene());
        Assert.Equal(1, loadCount);
    }

    [Fact]
    public void AKeyDuringTheIntroLoadsScene1OneSecondLaterOnlyOnce()
    {
        // First press at 3 s; the second comes 0.5 s later. At about 0.8 s after the first press
        // the intro must still show. By about 1.1 s, scene 1 must be active. The second press
        // neither restarts that delay nor adds a load. The 8 s that follow pass the regular ~9 s
        // switch, and loadCount must stay 1.
        BootLogoCounting();
        Engine.RunSeconds(3f);
        PressKey();
        Engine.RunSeconds(0.5f);
        PressKey();
        Engine.RunSeconds(0.3f);
        Assert.Equal(0, Scene());
        Engine.RunSeconds(0.3f);
        Assert.Equal(1, Scene());
        Engine.RunSeconds(8f);
        Assert.Equal(1, loadCount);
    }

    [Fact]
    public void AKeyOnceTheFadeHasBegunDoesNotSkip()
    {
        // A skip at 8.4 s would load about 1 s later, near 9.4 s. The check at about 9.3 s instead
        // expects the regular load already done, and only one load.
        BootLogoCounting();
        Engine.RunSeconds(8.4f);
        PressKey();
        Engine.RunSeconds(0.9f);
        Assert.Equal(1, Scene());
        Assert.Equal(1, loadCount);
    }

    // ---- 2. SteamLanguageController.SetLanguage ----
    [Fact]
    public void TheIntroStoresTheClientLanguageOnFirstOpenAndKeepsTheGameLanguageLater()
    {
        // One frame of the logo scene is enough to store both keys and allow skipping. The second
        // boot on the same data, with "deutsch" saved, must keep that game language.
        string data = Host.NewDataPath();
        Scenes.Boot(data);
        SceneManager.Load(Scenes.LogoScene);
        Engine.RunFrames(1);
        Assert.True(PlayerPrefs.HasKey("steamLanguage"));
        Assert.True(PlayerPrefs.HasKey("language"));
        Assert.True(Scenes.Logo.canSkip);
        PlayerPrefs.SetString("language", "deutsch");

        Scenes.Boot(data);
        SceneManager.Load(Scenes.LogoScene);
        Engine.RunFrames(1);
        Assert.Equal("deutsch", PlayerPrefs.GetString("language"));
    }

    [Fact]
    public void AnotherClientLanguageThanTheStoredOneResetsTheGameLanguage()
    {
        string data = Host.NewDataPath();
        Scenes.Boot(data);
        // A stored client language that differs from the one this run reports must overwrite both
        // keys.
        PlayerPrefs.SetString("steamLanguage", "german");
        PlayerPrefs.SetString("language", "deutsch");
        SceneManager.Load(Scenes.LogoScene);
        Engine.RunFrames(1);
        // The client language here is the empty one (no client answers): both keys take it.
        Assert.Equal("", PlayerPrefs.GetString("steamLanguage"));
        Assert.Equal("", PlayerPrefs.GetString("language"));
    }

    [Theory]
    [InlineData("german", "deutsch")]
    [InlineData("schinese", "chinese")]
    [InlineData("brazilian", "portugales")]
    [InlineData("english", "english")]
    public void ClientLanguageNamesMapToTheGameKeys(string client, string key)
    {
        // fixLanguage is a private instance method, reached by reflection. If it is renamed or
        // made static, GetMethod returns null and Invoke fails with a NullReferenceException
        // instead of an assertion message.
        MethodInfo fix = typeof(SteamLanguageController).GetMethod("fixLanguage", BindingFlags.Instance | BindingFlags.NonPublic);
        Assert.Equal(key, fix.Invoke(new SteamLanguageController(), new object[] { client }));
    }

    // ---- 3. LogoHelper and the language screen ----
    [Fact]
    public void AFreshInstallSavesTheDeviceLanguageAndShowsItsLogo()
    {
        // A fresh install is expected to save "ruski" and show logos[6] on the main image. That
        // image is scaled to 1.07 on every axis, with both child objects inactive.
        LogoHelper logo = Host.StartGame().logoHelper;
        Assert.Equal("ruski", PlayerPrefs.GetString("language"));
        Assert.Same(logo.logos[6], logo.logo.sprite);
        Assert.Equal(new Vector3(1.07f, 1.07f, 1.07f), logo.logo.transform.localScale);
        Assert.True(logo.logo.enabled);
        Assert.False(logo.transform.GetChild(0).gameObject.activeSelf || logo.transform.GetChild(1).gameObject.activeSelf);
    }

    [Fact]
    public void ArabicShowsItsLogoOnChildOneWithTheMainImageOff()
    {
        // For Arabic, the logo moves to child 1: the main image is disabled, child 0 is off, and
        // child 1 shows logos[15].
        LogoHelper logo = WithLanguage("arabic").logoHelper;
        Assert.False(logo.logo.enabled);
        Assert.False(logo.transform.GetChild(0).gameObject.activeSelf);
        Assert.True(logo.transform.GetChild(1).gameObject.activeSelf);
        Assert.Same(logo.logos[15], logo.transform.GetChild(1).GetComponent<Image>().sprite);
    }

    [Fact]
    public void AnUnknownLanguageShowsTheDefaultLogo()
    {
        // An unknown language is kept as saved. The main image falls back to logos[0] at scale 1.
        LogoHelper logo = WithLanguage("klingon").logoHelper;
        Assert.Equal("klingon", PlayerPrefs.GetString("language"));
        Assert.Same(logo.logos[0], logo.logo.sprite);
        Assert.Equal(Vector3.one, logo.logo.transform.localScale);
        Assert.True(logo.logo.enabled);
    }

    [Fact]
    public void TheLanguageScreenMarksTheSavedLanguageEachTimeItOpens()
    {
        GameScene g = Host.StartGame();
        // Finds the one onPressButton whose parent is named after the language. Passing true
        // includes inactive objects, so the search works while the screen is closed. Single throws
        // if a language has no button or several.
        onPressButton Button(string lang) => g.languageScreen.GetComponentsInChildren<onPressButton>(true).Single(b => b.transform.parent.name == lang);
        PlayerPrefs.SetString("language", "deutsch");
        // Opening the screen must mark the saved language: its button not interactable and its
        // first activation object on. Every other button stays interactable with that object off.
        g.languageScreen.SetActive(true);
        Assert.False(Button("deutsch").GetComponent<Button>().interactable);
        Assert.True(Button("deutsch").objForActivation[0].activeSelf);
        Assert.True(Button("english").GetComponent<Button>().interactable);
        Assert.False(Button("english").objForActivation[0].activeSelf);

        // Closing and reopening after the saved language changes must move the mark. The old
        // "deutsch" button becomes interactable again, with its object off.
        g.languageScreen.SetActive(false);
        PlayerPrefs.SetString("language", "arabic");
        g.languageScreen.SetActive(true);
        Assert.False(Button("arabic").GetComponent<Button>().interactable);
        Assert.True(Button("deutsch").GetComponent<Button>().interactable);
        Assert.False(Button("deutsch").objForActivation[0].activeSelf);
    }

    // ---- 4. ArabicFixerUIText ----
    [Fact]
    public void AnArabicTextIsTurnedRightToLeftOnceWithItsLinesKept()
    {
        // The second line mixes the word with " 12" to check that digits and the line break
        // survive. The whole text must equal RtlFix of the typed text, with the first line in its
        // joined form and still two lines. Calling FixArabicText again must leave the text as it
        // was, so the fix is not applied twice.
        GameScene g = WithLanguage("arabic");
        string text = Arabic + "\n" + Arabic + " 12";
        Text t = FixedText(g.mainCanvas.transform, text);
        Assert.Equal(UPersianUtils.RtlFix(text), t.text);
        Assert.Equal(ArabicShown, t.text.Split('\n')[0]);
        Assert.Equal(2, t.text.Split('\n').Length);
        t.GetComponent<ArabicFixerUIText>().FixArabicText();
        Assert.Equal(UPersianUtils.RtlFix(text), t.text);
    }

    [Theory]
    [InlineData("farsi", "Untagged", true)]
    [InlineData("english", "defaultFont", true)]
    [InlineData("english", "Untagged", false)]
    public void TheFixFollowsTheLanguageOrTheDefaultFontTag(string language, string tag, bool fixedUp)
    {
        // Farsi fixes an untagged text. English fixes it only when the object is tagged
        // defaultFont; otherwise the text stays as typed.
        GameScene g = WithLanguage(language);
        Text t = FixedText(g.mainCanvas.transform, Arabic, tag);
        Assert.Equal(fixedUp ? ArabicShown : Arabic, t.text);
    }

    [Fact]
    public void NoFixBeforeTheLanguageControllerNorOnATaggedText()
    {
        // The logo scene is loaded but no frame has run, so the language controller has not
        // started. A root text made now must stay as typed.
        Scenes.Boot(Host.NewDataPath());
        PlayerPrefs.SetString("language", "arabic");
        SceneManager.Load(Scenes.LogoScene);
        Assert.Equal(Arabic, FixedText(null, Arabic).text);

        GameScene g = WithLanguage("arabic");
        // In Arabic, a LocalizedText with an xmlTag that has no entry must leave the text unfixed
        // too.
        Assert.Equal(Arabic, FixedText(g.mainCanvas.transform, Arabic, xmlTag: "no_such_tag").text);
    }

    // ---- 5. the start screen ----
    [Fact]
    public void AFreshInstallGrantsTheStarterRewardsAndLoadsTheFirstLevel()
    {
        // A fresh install must grant 500 coins, 500 hints, 500 skips and 5 free hints, and set
        // start to 1. Level 0 is built as "0(Clone)". Every entry of points is -1, one per level,
        // so the score shown is "0". The current-level label is hidden, and the play text is
        // scaled to 0.8 and shifted to (-33, -115).
        GameScene g = Host.StartGame();
        Assert.Equal(500, PlayerPrefsX.GetLong("coins"));
        Assert.Equal(500, PlayerPrefs.GetInt("hintsLeft"));
        Assert.Equal(500, PlayerPrefs.GetInt("skipsLeft"));
        Assert.Equal(5, PlayerPrefs.GetInt("freeHints"));
        Assert.Equal(1, PlayerPrefs.GetInt("start"));
        Assert.Equal(0, LevelController.currentLevelID);
        Assert.Equal("0(Clone)", g.rooms.transform.GetChild(0).name);
        int[] points = PlayerPrefsX.GetIntArray("points");
        Assert.Equal(RasporedNivoa.instance.ukupnoNivoa, points.Length);
        Assert.All(points, p => Assert.Equal(-1, p));
        Assert.Equal("0", g.pointsText.text);
        Assert.Equal("500", g.coinsText.text);
        PlayerPrefsController ppc = g.playerPrefsController;
        Assert.False(ppc.currentLevel.gameObject.activeSelf);
        Assert.Equal(new Vector3(0.8f, 0.8f, 1), ppc.playButtonMainText.localScale);
        Assert.Equal(new Vector3(-33, -115, 0), ppc.playButtonMainText.localPosition);
    }

    [Fact]
    public void ASecondLaunchResumesWhereThePlayerLeftAndShowsTheSumOfScores()
    {
        string data = Host.NewDataPath();
        Host.StartGame(data);
        int[] points = PlayerPrefsX.GetIntArray("points");
        // Scores of -1 or -2 are not counted: 1000 + 800 + 650 + 0 = 2450. Progress 5 resumes at
        // raspored[5], and the label shows "Level 6", which is progress plus one. The play text's
        // scale is 0.74 here, not the 0.8 of a fresh install.
        points[0] = 1000; points[1] = 800; points[2] = -2; points[3] = 650; points[4] = 0;
        GameScene g = Launch(data, () => { PlayerPrefs.SetInt("progress", 5); PlayerPrefsX.SetIntArray("points", points); });
        Assert.Equal(PlayerPrefsController.raspored[5], LevelController.currentLevelID);
        Assert.Equal(PlayerPrefsController.raspored[5] + "(Clone)", g.rooms.transform.GetChild(0).name);
        Assert.Equal("2450", g.pointsText.text);
        Assert.Equal("500", g.coinsText.text);
        Assert.True(g.playerPrefsController.currentLevel.gameObject.activeSelf);
        Assert.Equal("Level 6", g.playerPrefsController.currentLevel.text);
        Assert.Equal(new Vector3(0.74f, 0.74f, 1), g.playerPrefsController.playButtonMainText.localScale);
    }

    [Fact]
    public void APlayerAtTheLastLevelResumesFromTheLastPlayedOne()
    {
        // Progress 139, which this test treats as the last level, must resume from the level at
        // raspored[lastPlayed] rather than from progress.
        Launch(Host.NewDataPath(), () => { PlayerPrefs.SetInt("progress", 139); PlayerPrefs.SetInt("lastPlayed", 12); });
        Assert.Equal(PlayerPrefsController.raspored[12], LevelController.currentLevelID);
    }

    [Fact]
    public void ASavedPointsArrayOfAnotherLengthKeepsItsScoresAndPadsWithMinusOne()
    {
        // Two saved scores must be kept at the front and padded with -1 up to ukupnoNivoa. Only
        // the real scores count toward the total: 300 + 200 = 500.
        GameScene g = Launch(Host.NewDataPath(), () => PlayerPrefsX.SetIntArray("points", new[] { 300, 200 }));
        int[] points = PlayerPrefsX.GetIntArray("points");
        Assert.Equal(RasporedNivoa.instance.ukupnoNivoa, points.Length);
        Assert.Equal(new[] { 300, 200, -1 }, points.Take(3));
        Assert.Equal("500", g.pointsText.text);
    }

    // ---- 6. the session counters ----
    [Fact]
    public void EachLaunchCountsASessionAndTheInstallTimeIsWrittenOnce()
    {
        // broj_sesija counts launches: 1, then 2. install_time is moved 1000 back between
        // launches. The second launch must leave it there, so it is written only on the first
        // launch.
        string data = Host.NewDataPath();
        Host.StartGame(data);
        Assert.Equal(1, PlayerPrefs.GetInt("broj_sesija"));
        long installed = PlayerPrefsX.GetLong("install_time");
        Assert.True(installed > 0);
        PlayerPrefsX.SetLong("install_time", installed - 1000);
        Host.StartGame(data);
        Assert.Equal(2, PlayerPrefs.GetInt("broj_sesija"));
        Assert.Equal(installed - 1000, PlayerPrefsX.GetLong("install_time"));
    }

    [Fact]
    public void APauseAddsTheSecondsSinceTheStartToThePlayTime()
    {
        GameObject comm = Host.StartGame().communication.gameObject;
        // startTimeInGame is seconds since 1970 in UTC; setting it 65.4 s back simulates that much
        // play. The pause stores whole seconds, 65. The second pause/resume pair comes moments
        // later and may add at most one more second, hence 65 to 66.
        CommunicationController.startTimeInGame = (DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds - 65.4;
        Engine.Send(comm, "OnApplicationPause", false);   // the engine's pause(false) at start-up keeps the start
        Engine.Send(comm, "OnApplicationPause", true);
        Assert.Equal(65, PlayerPrefs.GetInt("time_in_game"));
        Engine.Send(comm, "OnApplicationPause", false);   // a resume restarts the clock
        Engine.Send(comm, "OnApplicationPause", true);
        Assert.InRange(PlayerPrefs.GetInt("time_in_game"), 65, 66);
    }

    // ---- 7. the notification gift ----
    [Fact]
    public void AGiftOfThreeHintsAndCoinsIsGrantedAndShown()
    {
        CommunicationController comm = Host.StartGame().communication;
        // "3_coins" adds 3 hints (500 to 503) and 200 coins (500 to 700). It shows "3", sets both
        // gift flags and opens the gift screen.
        comm.GiftScreenOnStart("3_coins");
        Assert.Equal(503, PlayerPrefs.GetInt("hintsLeft"));
        Assert.Equal(700, PlayerPrefsX.GetLong("coins"));
        Assert.Equal("3", comm.numOfHintsText.text);
        Assert.True(comm.hintsGift && comm.coinsGift);
        Assert.True(comm.giftScreenOnStart.gameObject.activeSelf);
    }

    [Theory]
    [InlineData("1", 501, true)]
    [InlineData("welcome", 500, false)]
    public void OtherGiftsGrantWhatTheirTextSays(string arg, int hints, bool hintsGift)
    {
        CommunicationController comm = Host.StartGame().communication;
        comm.GiftScreenOnStart(arg);
        Assert.Equal(hints, PlayerPrefs.GetInt("hintsLeft"));
        Assert.Equal(500, PlayerPrefsX.GetLong("coins"));
        Assert.Equal(hintsGift, comm.hintsGift);
        Assert.False(comm.coinsGift);
    }

    // ---- 8. the texts ----
    [Fact]
    public void TheLanguageControllerSetsTheTextsTheScriptsRead()
    {
        // With the default language, every static text field must hold its text once the game
        // scene is up. ReplaceConstChars puts its argument where "***" stands: "Free spin in ***"
        // with "3h" gives "Free spin in 3h".
        Host.StartGame();
        Assert.Equal("Free spin in ***", Timer.freeSpinText);
        Assert.Equal("Finish the hint on the screen first", LevelController.ToastMsgComplete);
        Assert.Equal("No more hints here. Skip the level to pass it", LevelController.ToastMsgToPassLevel);
        Assert.Equal("Welcome! Find the way out of every room.", Tutorial.dialog1);
        Assert.Equal("Good luck!", Tutorial.dialog14);
        Assert.Equal("The door is the way out.", TextHints.text8);
        Assert.Equal("Tilt your phone", ChangeText.tiltText);
        Assert.Equal("Empty slot", SaveLoadSlot.empty_slot);
        Assert.Equal("Sound off", SettingsController.sound2);
        Assert.Equal("Free spin in 3h", LanguageControllerNew.ReplaceConstChars(Timer.freeSpinText, "3h"));
    }

    [Fact]
    public void TheSavedLanguageHasItsOwnTextsAndALanguageWithoutAFileTheDefaultOnes()
    {
        // Writes a language file next to the test binary, copied from english.txt with two entries
        // changed. "\\n" writes a backslash and n into the file, which the loader is expected to
        // turn into a line break.
        string file = Path.Combine(AppContext.BaseDirectory, "Languages", "extralang.txt");
        string english = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Languages", "english.txt"));
        File.WriteAllText(file, english.Replace("level=Level ***", "level=Nivo ***").Replace("TextHints.text1=Look around the room carefully.", "TextHints.text1=Pogledaj\\nsobu"));
        try
        {
            // Progress 2 gives "Nivo 3" from the changed level entry. The untouched text2 keeps
            // its English wording.
            GameScene g = Launch(Host.NewDataPath(), () => { PlayerPrefs.SetString("language", "extralang"); PlayerPrefs.SetInt("progress", 2); });
            Assert.Equal("Pogledaj\nsobu", TextHints.text1);
            Assert.Equal("Some objects can be moved.", TextHints.text2);
            Assert.Equal("Nivo 3", g.playerPrefsController.currentLevel.text);
        }
        finally { File.Delete(file); }
        // The file is deleted first, in finally, so no other run sees it. A language without a
        // file must then fall back to the default texts, not keep the previous language's ones.
        WithLanguage("ruski");
        Assert.Equal("Look around the room carefully.", TextHints.text1);
    }

    [Fact]
    public void TheLevelLabelFollowsProgressAndIsRightToLeftInArabic()
    {
        // In Arabic, the level label at progress 2 must be "Level 3" passed through RtlFix. After
        // lastPlayedText is set to 9 and the label refreshed, the test expects plain "Level 9".
        GameScene g = Launch(Host.NewDataPath(), () => { PlayerPrefs.SetString("language", "arabic"); PlayerPrefs.SetInt("progress", 2); });
        Assert.Equal(UPersianUtils.RtlFix("Level 3"), g.playerPrefsController.currentLevel.text);
        g.playerPrefsController.lastPlayedText = 9;
        g.playerPrefsController.currentLevel.GetComponent<LocalizedText>().Refresh();
        Assert.Equal("Level 9", g.playerPrefsController.currentLevel.text);
    }

    [Fact]
    public void TextHintsAndChangeTextShowTheirTexts()
    {
        GameScene g = Host.StartGame();
        Transform ui = g.mainCanvas.transform;
        TextHints hints = new GameObject("hints").AddComponent<TextHints>();
        // Slot 3 is left null, so a missing label must not stop the other seven from being filled.
        hints.txts = Enumerable.Range(0, 8).Select(i => i == 3 ? null : Scenes.Label("hint" + i, ui)).ToArray();
        Text tilt = Scenes.Add<ChangeText>("tilt", ui).gameObject.AddComponent<Text>();
        tilt.GetComponent<ChangeText>().textType = ChangeText.TextType.TILT;
        Text zoom = Scenes.Label("zoom", ui);
        zoom.gameObject.AddComponent<ChangeText>().textType = ChangeText.TextType.ZOOM;
        // One frame fills the hints and both ChangeText labels, the tilt one and the zoom one.
        Engine.RunFrames(1);
        Assert.Equal("Look around the room carefully.", hints.txts[0].text);
        Assert.Equal("The door is the way out.", hints.txts[7].text);
        Assert.Equal("Tilt your phone", tilt.text);
        Assert.Equal("Pinch to zoom", zoom.text);
        // Changing a static text must show on the next frame, so the labels are refreshed by
        // frame, not only on start.
        TextHints.text2 = "changed";
        Engine.RunFrames(1);
        Assert.Equal("changed", hints.txts[1].text);
    }

    [Theory]
    [InlineData("free_hint", true, false, null)]
    [InlineData("double_coins", false, true, "60")]
    [InlineData("200_coins", false, true, "200")]
    public void TheVideoRewardScreenShowsTheReward(string reward, bool hint, bool coins, string coinsText)
    {
        GameScene g = Host.StartGame();
        PlayToWinScreen(g);
        // The reward is set before either screen is activated, so whatever they do when enabled
        // reads it. coins_text starts as "-". A free hint must leave it unchanged, double coins
        // must show "60" and the 200-coin bonus "200".
        CommunicationController.reward = reward;
        GameObject screen = Scenes.Obj("RewardFreeHint", g.youWinScreen.transform, false);
        YouWinScreenVideoReward r = screen.AddComponent<YouWinScreenVideoReward>();
        Scenes.Fill(r, screen.transform);
        r.coins_text.AddComponent<Text>().text = "-";
        GameObject texts = Scenes.Obj("RewardTexts", g.youWinScreen.transform, false);
        YouWinScreenVideoReward t = texts.AddComponent<YouWinScreenVideoReward>();
        Scenes.Fill(t, texts.transform);
        // The first screen must toggle the hint and coins objects. The second must enable exactly
        // the one reward text matching CommunicationController.reward.
        screen.SetActive(true);
        texts.SetActive(true);
        Assert.Equal(hint, r.hint.activeSelf);
        Assert.Equal(coins, r.coins.activeSelf);
        Assert.Equal(coinsText ?? "-", r.coins_text.GetComponent<Text>().text);
        Assert.Equal(new[] { reward == "free_hint", reward == "double_coins", reward == "200_coins" },
            new[] { t.freeHintText.enabled, t.doubleCoinsText.enabled, t.bonusCoinsText.enabled });
    }

    [Fact]
    public void TheWinScreenShowsTheLevelAndHidesAnUnknownPercent()
    {
        // Progress 4 labels the win screen "Level 5". While the percent is unknown, the text
        // carries -1 but is disabled. Setting "30" and calling SetText again fills it in and
        // enables it. In Arabic, the expected string moves the colon before the number: "Level
        // :5".
        GameScene g = Launch(Host.NewDataPath(), () => PlayerPrefs.SetInt("progress", 4));
        PlayToWinScreen(g);
        Text percent = g.levelController.percentTextField;
        Assert.Equal("Level 5: You did better than -1% of players", percent.text);
        Assert.False(percent.enabled);
        LevelController.percentText = "30";
        g.levelController.SetText();
        Assert.Equal("Level 5: You did better than 30% of players", percent.text);
        Assert.True(percent.enabled);
        PlayerPrefs.SetString("language", "arabic");
        g.levelController.SetText();
        Assert.Equal("Level :5 You did better than 30% of players", percent.text);
    }
}
