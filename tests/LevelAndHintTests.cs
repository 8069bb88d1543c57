// Play a level, move between levels, hints, the help arrow, the tutorial.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test builds its own install through Play, drives the engine by frames or seconds, and reads
/// the results back from PlayerPrefs, static fields and scene objects.
/// </summary>
public class LevelAndHintTests
{
    /// <summary>A fresh install whose progress is at schedule index `progress`, Play pressed.</summary>
    static GameScene Play(int progress = 0, Action<string> before = null)
    {
        // A new data path is made for each call and handed both to Boot and to the before
        // callback.
        string data = Host.NewDataPath();
        Scenes.Boot(data);
        Debug.sink = null;
        // Zero is not written, so a default run starts from whatever Boot left in place. Play(5),
        // for example, stores 5, and the start screen then resumes at schedule index 5.
        if (progress > 0) PlayerPrefs.SetInt("progress", progress);
        // The callback runs after boot and before the game scene loads. Tests use it to set prefs
        // or register level prefabs that the scene reads when it starts.
        before?.Invoke(data);
        SceneManager.Load(Scenes.GameSceneIndex);
        // Half a second lets the scene start. The Play button is then clicked through its onClick
        // event, and two more frames let the first level appear.
        Engine.RunSeconds(0.5f);
        Scenes.Game.startScreen.transform.Find("Play").GetComponent<Button>().onClick.Invoke();
        Engine.RunFrames(2);
        return Scenes.Game;
    }
    /// <summary>
    /// Lists each child of the rooms object in order and marks inactive ones with "-off". An
    /// example is "4(Clone),55(Clone)-off" while a new level is loaded but not yet shown.
    /// </summary>
    static string Rooms(GameScene g) => string.Join(",", g.rooms.transform.Cast<Transform>().Select(t => t.name + (t.gameObject.activeSelf ? "" : "-off")));
    /// <summary>
    /// Reads the saved points array by schedule index. The tests expect 1000 for a scored level, -1
    /// for one never finished and -2 for a skipped one.
    /// </summary>
    static int Points(int index) => PlayerPrefsX.GetIntArray("points")[index];
    /// <summary>
    /// Looks up the level's hintPointerN child for hint step N and reports whether it is shown.
    /// </summary>
    static bool Pointer(int step) => Level.instance.transform.Find("hintPointer" + step).gameObject.activeSelf;
    static void Wait(float seconds) => Engine.RunSeconds(seconds, 0.1f);

    // ---- 1. play ----
    [Fact]
    public void ToLevelLoadsTheFirstScheduledLevelWhosePointsFallAfterMaxTimeToFifty()
    {
        var g = Play();
        // A stale value is written first, so reading 0 afterwards shows that ToLevel(0) itself
        // stored the schedule index.
        PlayerPrefs.SetInt("lastPlayed", 9);
        g.levelController.ToLevel(0);
        Engine.RunFrames(1);
        Assert.Equal("0(Clone)", Rooms(g));
        Level level = Level.instance;
        Assert.Equal(0, PlayerPrefs.GetInt("lastPlayed"));
        // Points hold at 1000 for the first 100 seconds. The next 10 seconds take about 20 off,
        // which gives 979–981. By 610 seconds they sit at the floor of 50 rather than going lower.
        Wait(99.9f);
        Assert.Equal(1000f, level.points);
        Wait(10f);
        Assert.InRange(level.points, 979f, 981f);
        Wait(500f);
        Assert.Equal(50f, level.points);
    }

    [Fact]
    public void TheStartScreenResumesAtAScheduleIndexWhoseIdDiffers()
    {
        // Schedule index 5 holds level 55, so the two values differ: currentLevelID is 55 while
        // lastPlayed stores the index 5.
        var g = Play(5);
        Assert.Equal("55(Clone)", Rooms(g));
        Assert.Equal(55, LevelController.currentLevelID);
        Assert.Equal(5, PlayerPrefs.GetInt("lastPlayed"));
    }

    // ---- 2. finish ----
    [Fact]
    public void FinishLevelOpensTheDoorOnceAndTheWinScreenSavesTheFirstCompletion()
    {
        var g = Play();
        Level level = Level.instance;
        int finished = 0;
        level.onFinishLevel.AddListener(() => finished++);
        // FinishLevel is called twice so that a listener count of 1 shows the second call is
        // ignored once the door is open.
        level.FinishLevel();
        level.FinishLevel();
        Assert.True(Level.doorOpened);
        Assert.Equal(1, finished);
        // The door animation has not started at 0.4 s but runs at 0.6 s. The next-level button
        // only shows up by 0.9 s.
        Wait(0.4f);
        Assert.Null(level.door.GetComponent<Animator>().currentState);
        Wait(0.2f);
        Assert.Equal("openDoor", level.door.GetComponent<Animator>().currentState);
        Assert.False(level.toNextLvl.activeSelf);
        Wait(0.3f);
        Assert.True(level.toNextLvl.activeSelf);
        level.toNextLvl.GetComponent<Button>().onClick.Invoke();
        // The first win at 1000 points saves the score at index 0, moves progress to 1 and leaves
        // 530 coins.
        Assert.Equal(1000, Points(0));
        Assert.Equal(1, PlayerPrefs.GetInt("progress"));
        Assert.Equal(530, PlayerPrefsX.GetLong("coins"));
        Assert.Equal("1000", g.pointsText.text);
        Assert.True(g.youWinScreen.activeSelf);
        // A replay saves nothing.
        level.ToYouWinScreen();
        Assert.Equal(530, PlayerPrefsX.GetLong("coins"));
        Assert.Equal(1, PlayerPrefs.GetInt("progress"));
    }

    [Fact]
    public void ALaterLevelSavesItsTimedPointsAtItsScheduleIndexAndHidesThePercentage()
    {
        var g = Play(5, _ => PlayerPrefs.SetInt("level_56_400-0", 10));
        Level level = Level.instance;
        Wait(110f);
        level.FinishLevel();
        level.ToYouWinScreen();
        // After 110 seconds of play about 980 points are stored at schedule index 5. Index 55, the
        // level's id, stays at -1.
        Assert.InRange(Points(5), 978, 981);
        Assert.Equal(-1, Points(55));
        Assert.Equal(6, PlayerPrefs.GetInt("progress"));
        // A percentText of "-1" goes together with the percentage field being turned off.
        Assert.Equal("-1", LevelController.percentText);
        Assert.False(g.levelController.percentTextField.enabled);
    }

    // ---- 3. next level ----
    [Fact]
    public void ClosingTheWinScreenRunsLoadNextLevelIntoTheNextScheduledLevel()
    {
        var g = Play(4);
        Level.instance.FinishLevel();
        Level.instance.ToYouWinScreen();
        // Closing the win screen starts the next-level loader and turns off escape handling while
        // it runs.
        g.continueWinScreenBtn.GetComponent<Button>().onClick.Invoke();
        Assert.True(g.loadNextLevel.activeSelf);
        Assert.False(BackButton.listenEscape);
        // At 0.15 s the next level exists but is inactive beside the old one. By 0.45 s the old
        // room is gone and the new one is active.
        Wait(0.15f);
        Assert.Equal("4(Clone),55(Clone)-off", Rooms(g));
        Wait(0.3f);
        Assert.Equal("55(Clone)", Rooms(g));
        // After a further 1.5 seconds the loader's first-child image has faded to near-zero alpha,
        // the loader is hidden and escape handling is back on.
        Engine.RunSeconds(1.5f);
        Assert.False(g.loadNextLevel.activeSelf);
        Assert.True(BackButton.listenEscape);
        Assert.InRange(g.loadNextLevel.transform.GetChild(0).GetComponent<Image>().color.a, 0f, 0.04f);
        Assert.Equal(55, LevelController.currentLevelID);
        Assert.Equal(5, PlayerPrefs.GetInt("lastPlayed"));
        Assert.Equal(55, Level.instance.id);
    }

    // ---- 4. skip, restart, previous, next ----
    [Fact]
    public void TheSkipButtonMarksTheLevelSkippedSpendsASkipAndLoadsTheNext()
    {
        var g = Play(4);
        g.levelUI.transform.Find("useSkipBtn").GetComponent<Button>().onClick.Invoke();
        Engine.RunFrames(1);
        // One skip marks index 4 with -2, spends one skip and moves progress past index 4 to 5.
        Assert.Equal(-2, Points(4));
        Assert.Equal(499, PlayerPrefs.GetInt("skipsLeft"));
        Assert.Equal("55(Clone)", Rooms(g));
        Assert.Equal(5, PlayerPrefs.GetInt("progress"));
    }

    [Fact]
    public void SkippingASolvedLevelKeepsItsScore()
    {
        var g = Play();
        Level.instance.FinishLevel();
        Level.instance.ToYouWinScreen();
        // UseSkip after a win leaves the 1000 points in place, while still spending a skip and
        // moving on to level 1.
        g.levelController.UseSkip();
        Assert.Equal(1000, Points(0));
        Assert.Equal(499, PlayerPrefs.GetInt("skipsLeft"));
        Assert.Equal(1, LevelController.currentLevelID);
    }

    [Fact]
    public void AResetOfProgressAndScoreHoldsWhenTheNextLevelIsWonOrSkipped()
    {
        var g = Play(3);
        // After ResetProgress, PreviousLevel from index 3 plays an earlier level. Winning it
        // leaves progress at 3.
        g.playerPrefsController.ResetProgress();
        g.levelController.PreviousLevel();
        Engine.RunFrames(1);
        Level.instance.FinishLevel();
        Level.instance.ToYouWinScreen();
        Assert.Equal(3, PlayerPrefs.GetInt("progress"));
        // ResetScore shows "0" at once. After the later skip, the first ten saved entries are
        // expected to stay 0 rather than take a -2.
        g.playerPrefsController.ResetScore();
        Assert.Equal("0", g.pointsText.text);
        g.levelController.PreviousLevel();
        Engine.RunFrames(1);
        g.levelUI.transform.Find("useSkipBtn").GetComponent<Button>().onClick.Invoke();
        Assert.Equal(new int[10], PlayerPrefsX.GetIntArray("points").Take(10));
    }

    [Fact]
    public void RestartLevelReplacesTheRoomWithAFreshCopy()
    {
        var g = Play(5);
        Level old = Level.instance;
        // The camera is moved off the origin so that a zero position afterwards shows RestartLevel
        // reset it.
        Camera.main.transform.position = new Vector3(3, 2, 1);
        g.levelController.RestartLevel();
        // In the frame of the call, the old copy and the new copy sit side by side. The old one is
        // gone one frame later.
        Assert.Equal("55(Clone),55(Clone)", Rooms(g));
        Engine.RunFrames(1);
        Assert.Equal("55(Clone)", Rooms(g));
        Assert.NotSame(old, Level.instance);
        Assert.Equal(Vector3.zero, Camera.main.transform.position);
        Assert.Equal(55, LevelController.currentLevelID);
    }

    [Fact]
    public void PreviousLevelAndGoToNextLvlFollowTheSchedule()
    {
        var g = Play(5);
        // From index 5 (level 55), PreviousLevel loads index 4, whose id is also 4. GoToNextLvl
        // then returns to 55.
        g.levelController.PreviousLevel();
        Engine.RunFrames(1);
        Assert.Equal("4(Clone)", Rooms(g));
        Assert.Equal(4, LevelController.currentLevelID);
        Level.instance.GoToNextLvl();
        Engine.RunFrames(1);
        Assert.Equal("55(Clone)", Rooms(g));
        Assert.Equal(55, LevelController.currentLevelID);
    }

    // ---- 5. hints ----
    [Fact]
    public void TheHintButtonPlaysTheFirstStepNotDoneAndSpendsAFreeHint()
    {
        var g = Play();
        // With step 0 marked done, the hint button passes over it and plays step 1: pointer 1 is
        // on and pointer 0 is off. One of five free hints is spent.
        HintWithAssets.instance.SetStepDone(0);
        g.levelController.useHintBtn.onClick.Invoke();
        Assert.False(Pointer(0));
        Assert.True(Pointer(1));
        Assert.Equal(1, HintWithAssets.hintPlaying);
        Assert.Equal(4, PlayerPrefs.GetInt("freeHints"));
        Assert.True(LevelController.hintUsed);
    }

    [Fact]
    public void SpendingTheLastFreeHintCoolsTheButtonDownForWaitTimeOfRealTime()
    {
        var g = Play();
        var lc = g.levelController;
        // One free hint is left and timeScale is stopped. Spending that hint starts a cooldown
        // that still runs while game time stands still.
        PlayerPrefsController.freeHints = 1;
        Time.timeScale = 0f;
        lc.UseHint(null);
        Assert.Equal(0, PlayerPrefs.GetInt("freeHints"));
        Wait(30f);
        Assert.False(lc.useHintBtn.interactable);
        // The bar is half filled at 30 seconds and the button is usable again at 60.2, so the
        // cooldown lasts about 60 seconds of real time.
        Assert.InRange(lc.fillAmount.GetComponent<Image>().fillAmount, 0.48f, 0.52f);
        Assert.False(LevelController.canUseHint);
        Wait(30.2f);
        Assert.True(lc.useHintBtn.interactable);
        Assert.True(LevelController.canUseHint);
    }

    [Fact]
    public void UseHintToastsWhenAHintPlaysOrNothingIsLeftAndIgnoresLockedTouch()
    {
        var g = Play();
        var hint = HintWithAssets.instance;
        // With touch locked, UseHint does nothing: no hint plays and all five free hints remain.
        TouchController.interactable = false;
        g.levelController.UseHint(null);
        Assert.False(hint.playHint);
        Assert.Equal(5, PlayerPrefsController.freeHints);
        TouchController.interactable = true;
        // Two calls spend only one hint between them and leave ToastMsgComplete showing.
        g.levelController.UseHint(null);
        g.levelController.UseHint(null);
        Assert.Equal(4, PlayerPrefsController.freeHints);
        Assert.Equal(LevelController.ToastMsgComplete, g.toastText.text);
        Assert.True(g.toastText.gameObject.activeSelf);
        hint.bc.Pressed();
        Assert.False(hint.playHint);
        // With all three steps done, UseHint shows ToastMsgToPassLevel and the free-hint count
        // stays at 4.
        for (int i = 0; i < 3; i++) hint.SetStepDone(i);
        g.levelController.UseHint(null);
        Assert.Equal(LevelController.ToastMsgToPassLevel, g.toastText.text);
        Assert.Equal(4, PlayerPrefsController.freeHints);
    }

    [Theory]
    [InlineData("playing", true)]
    [InlineData("stepsLeft", false)]
    [InlineData("doorOpenPointerAtEnd", false)]
    [InlineData("allDone", true)]
    public void CheckLevelDialogsShowsTheHelpDialogByTheHintRules(string state, bool shown)
    {
        var g = Play();
        var hint = HintWithAssets.instance;
        // Only the playing and all-done states show the help dialog. With steps left, or with the
        // door open and the pointer at the end, it stays hidden.
        if (state == "playing") hint.PlayHint();
        if (state == "doorOpenPointerAtEnd" || state == "allDone") hint.SetDoneExceptLast();
        if (state == "doorOpenPointerAtEnd") { hint.pointerAtEnd = true; Level.instance.FinishLevel(); }
        if (state == "allDone") hint.SetStepDone(2);
        GameObject dialog = new GameObject("help");
        // The dialog starts in the opposite state, so each case proves that CheckLevelDialogs set
        // it rather than left it alone.
        dialog.SetActive(!shown);
        g.levelController.CheckLevelDialogs(dialog);
        Assert.Equal(shown, dialog.activeSelf);
    }

    [Fact]
    public void HintStepsKeepTheirDoneStateAndTheHintReplaysTheLastOnceAllAreDone()
    {
        Play();
        var hint = HintWithAssets.instance;
        hint.SetDoneExceptLast();
        // The level has three steps. With the first two done, PlayHint picks index 2.
        Assert.Equal(new[] { true, true, false }, hint.stepsDone);
        hint.PlayHint();
        Assert.Equal(2, HintWithAssets.hintPlaying);
        // Marking the last step done ends play and sets allDone. Undoing any step clears allDone
        // again.
        hint.SetStepDone(2);
        Assert.True(hint.allDone);
        Assert.False(hint.playHint);
        hint.SetStepNotDone(1);
        Assert.False(hint.allDone);
        hint.SetStepDone(1);
        // With every step done, PlayHint replays the last step, 2, and sets replayHintUsed.
        hint.PlayHint();
        Assert.Equal(2, HintWithAssets.hintPlaying);
        Assert.True(hint.replayHintUsed);
    }

    // ---- 6. the help arrow ----
    [Fact]
    public void ArrowToHelpPointsAtHelpAfterIdleTimeAndTheArrowOnlyOnce()
    {
        var g = Play();
        var a = g.arrowToHelp;
        // The pointer is not shown at exactly 35 seconds but is shown by 36.5. The arrow pref is
        // set to 1 when the pointer first shows.
        Assert.Equal(35f, a.startArrowAfter);
        Wait(35f);
        Assert.False(a.pointer.activeSelf);
        Wait(1.5f);
        Assert.True(a.pointer.activeSelf);
        Assert.True(a.arrow.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("arrow"));
        // A mouse press held for one frame hides both pointer and arrow and sets timePass back to
        // near zero.
        Input.SetMouseButton(0, true);
        Engine.RunFrames(1);
        Input.SetMouseButton(0, false);
        Assert.False(a.pointer.activeSelf);
        Assert.False(a.arrow.activeSelf);
        Assert.InRange(a.timePass, 0f, 0.1f);
        // The pointer returns somewhere between 60 and 72 seconds later, this time without the
        // arrow, which is shown only at the first pointing.
        Wait(60f);
        Assert.False(a.pointer.activeSelf);
        Wait(12f);
        Assert.True(a.pointer.activeSelf);
        Assert.False(a.arrow.activeSelf);
    }

    [Fact]
    public void StartCountingTimeForHelpAndContinueCountingSetTheTimes()
    {
        var a = Play().arrowToHelp;
        // With true and 2, the times become 26 and 52 seconds. The later cases check how
        // ContinueCounting treats timePass.
        a.StartCountingTimeForHelp(true, 2);
        Assert.Equal(26f, a.startArrowAfter);
        Assert.Equal(52f, a.arrowEvery);
        a.timePass = 12f;
        // Passing false with timePass at 12 gives 7 and leaves the timer stopped. Passing true
        // with 3 gives 0 and starts the timer.
        a.ContinueCounting(false, 2);
        Assert.Equal(7f, a.timePass);
        Assert.False(a.startTimer);
        a.timePass = 3f;
        a.ContinueCounting(true, 2);
        Assert.Equal(0f, a.timePass);
        Assert.True(a.startTimer);
        // Passing false with 0 starts the timer again but keeps startArrowAfter at 26 from the
        // earlier call.
        a.StartCountingTimeForHelp(false, 0);
        Assert.Equal(26f, a.startArrowAfter);
        Assert.True(a.startTimer);
    }

    // ---- 7. tutorial ----
    [Fact]
    public void TheTutorialShowsOneDialogPerBackgroundTapThenFinishes()
    {
        var g = Play();
        // The tutorial object is built inactive, so everything set up below is in place before
        // activation starts it.
        GameObject t = Scenes.Obj("Tutorial", Level.instance.transform, false);
        t.AddComponent<Canvas>();
        Tutorial tut = t.AddComponent<Tutorial>();
        GameObject[] dialogs = Enumerable.Range(0, 3).Select(i => Scenes.Obj("dialog" + i, t.transform, false)).ToArray();
        // Each dialog event holds one persistent listener that calls SetActive(true) on its
        // dialog, so an earlier dialog stays active once shown.
        tut.dialogs = dialogs.Select(d => { var e = new UnityEvent(); e.AddPersistentListener((UnityAction<bool>)d.SetActive, true); return e; }).ToArray();
        tut.tapToContinueText = Scenes.Label("tap", t.transform);
        int finished = 0;
        tut.onAllFinishedDialogs.AddListener(() => finished++);
        // Child 7 of the level UI is the overlay that must be on while dialogs show and off once
        // the tutorial finishes.
        GameObject overlay = g.levelUI.transform.GetChild(7).gameObject;
        t.SetActive(true);
        Engine.RunFrames(2);
        Assert.Equal(new[] { true, false, false }, dialogs.Select(d => d.activeSelf));
        Assert.True(overlay.activeSelf);
        // Taps on the middle of the screen, where the level's background is.
        Input.mousePosition = new Vector3(Screen.width / 2, Screen.height / 2, 0);
        // After tap i, dialogs 0 through i are active. The third tap ends the tutorial instead of
        // showing a fourth dialog.
        for (int i = 1; i <= 3; i++)
        {
            Wait(0.3f);
            Input.SetMouseButton(0, true);
            Engine.RunFrames(1);
            Input.SetMouseButton(0, false);
            Engine.RunFrames(1);
            if (i < 3) Assert.Equal(Enumerable.Range(0, 3).Select(k => k <= i), dialogs.Select(d => d.activeSelf));
        }
        // onAllFinishedDialogs fires exactly once. After that the tutorial and the overlay are off
        // and the hint button is on.
        Assert.Equal(1, finished);
        Assert.False(t.activeSelf);
        Assert.False(overlay.activeSelf);
        Assert.True(g.levelController.hintBtn.activeSelf);
    }

    /// <summary>
    /// Lists the call state of each persistent listener in order, for comparison with arrays such
    /// as {Off, On, On, Off}.
    /// </summary>
    static UnityEventCallState[] States(UnityEventBase e) => Enumerable.Range(0, e.GetPersistentEventCount()).Select(e.GetPersistentListenerState).ToArray();
    const UnityEventCallState On = UnityEventCallState.RuntimeOnly, Off = UnityEventCallState.Off;

    [Fact]
    public void TutorialEndOncePerInstallAndCheckLastLevelSwitchTheWinScreenListeners()
    {
        var g = Play();
        var lc = g.levelController;
        var onClick = g.continueWinScreenBtn.GetComponent<Button>().onClick;
        var onDisable = g.youWinScreen.GetComponent<OnStart>().onDisable;
        // TutorialEnd turns on listeners 1 and 2 of the continue button and turns off every
        // onDisable listener. TutorialReturn switches back to listeners 0 and 2, with onDisable
        // on.
        lc.TutorialEnd();
        Assert.Equal(new[] { Off, On, On, Off }, States(onClick));
        Assert.All(States(onDisable), s => Assert.Equal(Off, s));
        lc.TutorialReturn();
        Assert.Equal(new[] { On, Off, On, Off }, States(onClick));
        Assert.All(States(onDisable), s => Assert.Equal(On, s));
        // A second TutorialEnd changes nothing, so it takes effect only once per install.
        lc.TutorialEnd();
        Assert.Equal(new[] { On, Off, On, Off }, States(onClick));
        // CheckLastLevel leaves only listeners 2 and 3 on. With these, pressing continue closes
        // the win screen and the next-level loader stays off.
        lc.CheckLastLevel();
        Assert.Equal(new[] { Off, Off, On, On }, States(onClick));
        Assert.All(States(onDisable), s => Assert.Equal(Off, s));
        // The last level's win screen closes without bringing a next level.
        g.youWinScreen.SetActive(true);
        onClick.Invoke();
        Assert.False(g.youWinScreen.activeSelf);
        Assert.False(g.loadNextLevel.activeSelf);
        lc.CheckLastLevelReturn();
        Assert.Equal(new[] { On, Off, On, Off }, States(onClick));
        Assert.All(States(onDisable), s => Assert.Equal(On, s));
    }

    /// <summary>The level prefab of `id` with TutorialAfterFinished, as the tutorial levels have it.</summary>
    static void TutorialLevel(int id)
    {
        // The prefab is changed inside Engine.AssetScope() and registered under its id as text.
        // Loading that id then picks up TutorialAfterFinished and the turned-off
        // BackgroundController.
        GameObject prefab = Scenes.LevelPrefab(id);
        using (Engine.AssetScope())
        {
            prefab.AddComponent<TutorialAfterFinished>();
            prefab.transform.GetChild(0).GetComponent<BackgroundController>().enabled = false;
        }
        Resources.Register(id.ToString(), prefab);
    }

    [Fact]
    public void TutorialAfterFinishedMarksTheStepsOfAnAlreadyFinishedTutorialLevel()
    {
        // The points array has 140 entries, all -1 except 900 at index 0, so level 0 counts as
        // finished. Step 0 is then marked done and the background controller is back on.
        Play(0, _ => { TutorialLevel(0); PlayerPrefsX.SetIntArray("points", Enumerable.Repeat(-1, 140).Select((p, i) => i == 0 ? 900 : p).ToArray()); });
        Assert.True(HintWithAssets.instance.stepsDone[0]);
        Assert.True(Level.instance.transform.GetChild(0).GetComponent<BackgroundController>().enabled);
    }

    [Fact]
    public void AnUnfinishedFourthTutorialLevelGivesAPlayerWithoutHintsOne()
    {
        // With start set to 1 and level 3 unfinished, the player is expected to end up with one
        // hint and step 0 not done.
        Play(3, _ => { TutorialLevel(3); PlayerPrefs.SetInt("start", 1); });
        Assert.Equal(1, PlayerPrefs.GetInt("hintsLeft"));
        Assert.False(HintWithAssets.instance.stepsDone[0]);
    }

    [Fact]
    public void TutorialLvl4HelperShowsTheHelpPointerAndKeepsEscapeOffUntilSetDisableFalse()
    {
        var g = Play();
        var helper = Level.instance.gameObject.AddComponent<TutorialLvl4Helper>();
        Engine.RunFrames(1);
        // Child 11 shows at once with its first child hidden, children 13 and 14 show, and child
        // 14 sits at the hint button's position.
        helper.SetPointerOnHelpBtn();
        Transform ui = g.levelUI.transform;
        Assert.True(ui.GetChild(11).gameObject.activeSelf);
        Assert.False(ui.GetChild(11).GetChild(0).gameObject.activeSelf);
        Assert.True(ui.GetChild(13).gameObject.activeSelf);
        Assert.True(ui.GetChild(14).gameObject.activeSelf);
        Assert.Equal(g.levelController.hintBtn.transform.position, ui.GetChild(14).position);
        // After 0.7 s the first children of 11 and 12 are shown and child 11's image is fully
        // opaque.
        Wait(0.7f);
        Assert.True(ui.GetChild(11).GetChild(0).gameObject.activeSelf);
        Assert.True(ui.GetChild(12).GetChild(0).gameObject.activeSelf);
        Assert.Equal(1f, ui.GetChild(11).GetComponent<Image>().color.a);
        // Escape handling is switched back off within one frame while the helper runs. After
        // onPressButton.SetDisableFalse it stays on.
        BackButton.listenEscape = true;
        Engine.RunFrames(1);
        Assert.False(BackButton.listenEscape);
        GameObject button = Scenes.Obj("ok", null, false);
        button.AddComponent<onPressButton>().SetDisableFalse();
        Engine.RunFrames(1);
        Assert.True(BackButton.listenEscape);
    }
}
