/*
 * Drives the running game through its audio settings, room music, per-level room sounds, the sound
 * prompt and the volume plugin. Results are checked on the game mixer's exposed floats, on
 * AudioSource play state and volume, and on saved PlayerPrefs. Each test starts from
 * Host.StartGame, and the static helpers at the top read that scene's mixer, loops and clips
 * through Scenes.Game. ToLevel loads a level by ID the way the level driver does. Fades, delays
 * and prompts are checked only after Engine.RunFrames or RunSeconds has advanced the frames.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Room = MusicController.Room;
using ID = SoundsController.SOUND_IDS;

/// <summary>Settings, music and sound, the sound prompt and the volume plugin.</summary>
public class SoundTests
{
    /// <summary>
    /// Reads one exposed mixer float of the game scene. The bool that GetFloat returns is dropped,
    /// so the tests compare only the value.
    /// </summary>
    static float Mixer(string name) { Scenes.Game.mixer.GetFloat(name, out float v); return v; }
    /// <summary>
    /// Finds a room entry by its room value rather than by index. First throws
    /// InvalidOperationException when no entry has that room.
    /// </summary>
    static AudioSource Loop(Room r) { return Scenes.Game.music.room.array.First(x => x.room == r).musicLoop; }
    /// <summary>
    /// GameSounds is indexed by the numeric value of a SOUND_IDS entry, so callers pass either a
    /// raw index or a cast ID.
    /// </summary>
    static AudioSource Sound(int index) { return Scenes.Game.sounds.GameSounds[index].Clip; }
    /// <summary>
    /// Invokes the named start-screen button's onClick listeners directly, without going through
    /// touch input or the raycast.
    /// </summary>
    static void Press(string button) { Scenes.Game.startScreen.transform.Find(button).GetComponent<Button>().onClick.Invoke(); }

    /// <summary>Loads the level of that ID as the level driver does, in the room given (the prefab's).</summary>
    static Level ToLevel(int id, string room = null)
    {
        // The room is written onto the Level component of the prefab loaded from Resources under
        // the ID's string, not onto an instance, so the level created next carries that room.
        if (room != null) ((GameObject)Resources.Load(id.ToString(), typeof(GameObject))).GetComponent<Level>().room = room;
        // The static flag is set before the load, and the controller is passed the index that
        // UzmiIndexPoID returns for the ID rather than the ID itself.
        LevelController.transformGivenID = true;
        Scenes.Game.levelController.ToLevel(RasporedNivoa.instance.UzmiIndexPoID(id));
        // Two frames let the new level instantiate and start before Level.instance is read and
        // returned.
        Engine.RunFrames(2);
        return Level.instance;
    }

    // ---- 1. SettingsController ----

    [Fact]
    public void SettingsSwitchesSaveFlipTheIconsAndTheMixer()
    {
        // Default prefs show both "on" icons with music at -15. Each SetOpposite call flips one
        // saved bool, swaps its pair of icons and moves its mixer float to -80. Muting music also
        // sends snakeSound to -80, and a second flip of each brings back -15 for music and 0 for
        // snakeSound and sound.
        GameScene g = Host.StartGame();
        g.settings.SetActive(true);
        SettingsController s = g.settingsController;
        Assert.True(s.ukljucenaMuzika.activeSelf && s.ukljucenSound.activeSelf);
        Assert.False(s.iskljucenaMuzika.activeSelf || s.iskljucenSound.activeSelf);
        Assert.Equal(-15f, Mixer("music"));

        s.SetOppositeMusic();
        // The read defaults to true, so a missing key would fail here; only a stored false passes.
        Assert.False(PlayerPrefsX.GetBool("music", true));
        Assert.True(s.iskljucenaMuzika.activeSelf);
        Assert.False(s.ukljucenaMuzika.activeSelf);
        Assert.Equal(-80f, Mixer("music"));
        Assert.Equal(-80f, Mixer("snakeSound"));

        s.SetOppositeSound();
        Assert.False(PlayerPrefsX.GetBool("sound", true));
        Assert.True(s.iskljucenSound.activeSelf);
        Assert.Equal(-80f, Mixer("sound"));

        s.SetOppositeMusic();
        s.SetOppositeSound();
        // These reads default to false, so they pass only if both keys now hold true, not merely
        // if they are absent.
        Assert.True(PlayerPrefsX.GetBool("music", false) && PlayerPrefsX.GetBool("sound", false));
        Assert.True(s.ukljucenaMuzika.activeSelf && s.ukljucenSound.activeSelf);
        Assert.Equal(-15f, Mixer("music"));
        Assert.Equal(0f, Mixer("snakeSound"));
        Assert.Equal(0f, Mixer("sound"));
    }

    [Fact]
    public void SwitchesTurnedOffShowAndApplyOnTheNextLaunch()
    {
        // Both launches share one data path, so the second StartGame reads the prefs the first one
        // saved. The mixer is at -80 before the settings panel opens, and opening it shows the
        // "off" icons.
        string data = Host.NewDataPath();
        GameScene g = Host.StartGame(data);
        g.settings.SetActive(true);
        g.settingsController.SetOppositeMusic();
        g.settingsController.SetOppositeSound();

        g = Host.StartGame(data);
        Assert.Equal(-80f, Mixer("music"));
        Assert.Equal(-80f, Mixer("sound"));
        g.settings.SetActive(true);
        Assert.True(g.settingsController.iskljucenaMuzika.activeSelf && g.settingsController.iskljucenSound.activeSelf);
        Assert.False(g.settingsController.ukljucenaMuzika.activeSelf || g.settingsController.ukljucenSound.activeSelf);
    }

    // ---- 2. ResetProgress ----

    [Fact]
    public void ResetProgressKeepsTheWalletAndSettingsAndStartsOver()
    {
        GameScene g = Host.StartGame();
        var loads = new List<int>();
        // Loads of scenes 3 and 2 are recorded while they build the loading and game scenes. After
        // one second the record must read 3 then 2, with build index 2 active.
        SceneManager.Register(3, () => { loads.Add(3); Scenes.BuildLoading(); });
        SceneManager.Register(2, () => { loads.Add(2); Scenes.BuildGame(); });
        // Wallet, hints, skips, language, audio switches, offer timers and purchase keys get
        // non-default values to prove they survive the reset. progress, tutorial_shown and a point
        // entry get values to prove they are cleared.
        PlayerPrefsX.SetLong("coins", 777);
        PlayerPrefs.SetInt("hintsLeft", 4);
        PlayerPrefs.SetInt("skipsLeft", 6);
        PlayerPrefs.SetString("language", "german");
        PlayerPrefsX.SetBool("music", false);
        PlayerPrefsX.SetBool("sound", false);
        // The two timers are stored as now plus 3600 and now plus 7200 seconds and must read back
        // unchanged after the reset.
        long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        PlayerPrefsX.SetLong("timeEnd", now + 3600);
        PlayerPrefsX.SetLong("specialOfferEnd", now + 7200);
        PlayerPrefs.SetInt("package_bought", 1);
        PlayerPrefs.SetInt("current_offer", 3);
        PlayerPrefs.SetInt("progress", 7);
        PlayerPrefs.SetInt("tutorial_shown", 1);
        g.playerPrefsController.pointsArray[0] = 900;

        g.settingsController.ResetProgress();
        // currentLevelID is already 0 right after the call, before any frame runs; the scene loads
        // happen during the next second.
        Assert.Equal(0, LevelController.currentLevelID);
        Engine.RunSeconds(1f);

        Assert.Equal(new[] { 3, 2 }, loads);
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(777, PlayerPrefsX.GetLong("coins"));
        Assert.Equal(4, PlayerPrefs.GetInt("hintsLeft"));
        Assert.Equal(6, PlayerPrefs.GetInt("skipsLeft"));
        Assert.Equal("german", PlayerPrefs.GetString("language"));
        Assert.False(PlayerPrefsX.GetBool("music", true) || PlayerPrefsX.GetBool("sound", true));
        Assert.Equal(now + 3600, PlayerPrefsX.GetLong("timeEnd"));
        Assert.Equal(now + 7200, PlayerPrefsX.GetLong("specialOfferEnd"));
        Assert.Equal(1, PlayerPrefs.GetInt("package_bought"));
        Assert.Equal(3, PlayerPrefs.GetInt("current_offer"));
        // After the reset, progress is 0 and start is 1, tutorial_shown is deleted, and points
        // holds one -1 for each entry of PlayerPrefsController.raspored, so the 900 set in
        // pointsArray is not kept.
        Assert.Equal(0, PlayerPrefs.GetInt("progress"));
        Assert.Equal(1, PlayerPrefs.GetInt("start"));
        Assert.False(PlayerPrefs.HasKey("tutorial_shown"));
        int[] points = PlayerPrefsX.GetIntArray("points");
        Assert.Equal(PlayerPrefsController.raspored.Length, points.Length);
        Assert.All(points, p => Assert.Equal(-1, p));
        Assert.Equal("0(Clone)", Level.instance.name);
    }

    // ---- 3. MusicController ----

    [Fact]
    public void RoomMusicPlaysOnTheLevelAndFadesOutWhenItIsSolved()
    {
        GameScene g = Host.StartGame();
        MusicController m = g.music;
        // The Basta loop sits at 0.8 before any play. After Play and one second, room[0]'s loop
        // plays at volume 1.
        Assert.Equal(0.8f, Loop(Room.Basta).volume);
        Press("Play");
        Engine.RunSeconds(1f);
        Assert.True(m.room[0].musicLoop.isPlaying);
        Assert.Equal(1f, m.room[0].musicLoop.volume);

        // After FinishLevel the loop's volume is between 0.01 and 0.79 at 1.5 seconds and 0 at 3
        // seconds, yet the source keeps playing. Calling PlayMusicForCurrentRoom on the same room
        // then sets 0.8 at once.
        Level.instance.FinishLevel();
        Engine.RunSeconds(1.5f);
        float mid = m.room[0].musicLoop.volume;
        Assert.InRange(mid, 0.01f, 0.79f);
        Engine.RunSeconds(1.5f);
        Assert.Equal(0f, m.room[0].musicLoop.volume);
        Assert.True(m.room[0].musicLoop.isPlaying);
        m.PlayMusicForCurrentRoom(m.room[0].room);
        Assert.Equal(0.8f, m.room[0].musicLoop.volume);
    }

    [Fact]
    public void PlayingARoomStopsTheOthersAndFadesInOverRealTime()
    {
        Host.StartGame();
        MusicController m = Scenes.Game.music;
        Loop(Room.Basta).Play();
        // Scaled time is frozen. A 2-second fade that still reaches 0.8–0.9 after one second and 1
        // after 2.1 seconds must therefore run on unscaled time.
        Time.timeScale = 0f;
        m.PlayMusicForCurrentRoom(Room.Hemija, true, 2f);
        Assert.True(Loop(Room.Hemija).isPlaying);
        // Starting Hemija stops the Basta loop that was started by hand and leaves Universal
        // stopped.
        Assert.False(Loop(Room.Basta).isPlaying || Loop(Room.Universal).isPlaying);
        Engine.RunSeconds(1f);
        Assert.InRange(Loop(Room.Hemija).volume, 0.8f, 0.9f);
        Engine.RunSeconds(1.1f);
        Assert.Equal(1f, Loop(Room.Hemija).volume);

        m.PlayMusicForCurrentRoom(Room.Basta);
        Assert.True(Loop(Room.Basta).isPlaying);
        Assert.False(Loop(Room.Hemija).isPlaying);
        // TurnOffAllMusic stops every entry of room.array, not just the current room.
        m.TurnOffAllMusic();
        Assert.DoesNotContain(m.room.array, r => r.musicLoop.isPlaying);
    }

    [Theory]
    [InlineData(true, -80f, -15f)]
    [InlineData(false, -15f, -80f)]
    public void MusicChecksFollowTheSavedSwitch(bool on, float afterCheckMusic, float afterCheckMusicStart)
    {
        Host.StartGame();
        MusicController m = Scenes.Game.music;
        PlayerPrefsX.SetBool("music", on);
        m.CheckMusic();
        // CheckMusic and CheckMusicStart map the saved switch in opposite directions. With the
        // switch on, CheckMusic gives -80 and CheckMusicStart gives -15; with it off, the values
        // swap.
        Assert.Equal(afterCheckMusic, Mixer("music"));
        m.CheckMusicStart();
        Assert.Equal(afterCheckMusicStart, Mixer("music"));

        // MuteMusic and UnmuteMusic act only while music is on.
        m.Unmute();
        // In the off case the -15 comes from Unmute alone, since MuteMusic leaves the mixer as it
        // is. Likewise -80 after Mute in the off case shows that UnmuteMusic did nothing.
        m.MuteMusic();
        Assert.Equal(on ? -80f : -15f, Mixer("music"));
        m.Mute();
        m.UnmuteMusic();
        Assert.Equal(on ? -15f : -80f, Mixer("music"));
        Assert.Equal(on ? 0f : -80f, Mixer("snakeSound"));
    }

    [Theory]
    [InlineData(30, new[] { 1, 2, 0, 0 })]
    [InlineData(41, new[] { 2, 0 })]
    public void UnmuteKeepsMusicDownInItsTwoLevelsWhileTheirObjectShows(int id, int[] path)
    {
        Host.StartGame();
        Transform t = ToLevel(id).transform;
        // Walks the child-index path from the level root, adding empty "part" children wherever
        // the prefab has too few, so an active object exists at that path.
        foreach (int i in path)
        {
            while (t.childCount <= i) Scenes.Obj("part", t);
            t = t.GetChild(i);
        }
        MusicController m = Scenes.Game.music;
        // While that object is active, Mute then Unmute leave music at -80 but bring snakeSound
        // back to 0. Once the object is deactivated, Unmute restores -15.
        m.Mute();
        m.Unmute();
        Assert.Equal(-80f, Mixer("music"));
        Assert.Equal(0f, Mixer("snakeSound"));
        t.gameObject.SetActive(false);
        m.Unmute();
        Assert.Equal(-15f, Mixer("music"));
    }

    // ---- 4. SoundsController, the room sounds, the background music, the clock ----

    [Theory]
    [InlineData("Fizicko", 0f)]
    [InlineData("Podrum", -80f)]
    [InlineData("Informatika", -80f)]
    public void ALevelSetsItsRoomReverbAndStartsItsRoomSounds(string room, float reverb)
    {
        Host.StartGame();
        SoundsController s = Scenes.Game.sounds;
        // Level 5's prefab is given each room in turn. Reverb is 0 for Fizicko and -80 for the
        // other two rooms, each room's own loop sounds play only in that room, and clips 83 and
        // 160 stay silent in all three cases.
        Level level = ToLevel(5, room);
        Assert.Equal(reverb, Mixer("reverb"));
        Assert.Equal(room == "Fizicko", s.GameSounds[(int)ID.GYM_ROPE].Clip.isPlaying && s.GameSounds[(int)ID.GYM_RINGS].Clip.isPlaying);
        Assert.Equal(room == "Podrum", Sound(175).isPlaying);
        Assert.Equal(room == "Informatika", s.GameSounds[(int)ID.INFORMATIKA_MOUSE_CLICK].Clip.isPlaying);
        Assert.False(Sound(83).isPlaying || Sound(160).isPlaying);
    }

    [Fact]
    public void SoundsPlayAndStopByIdAndTheMasterMutesThroughTheBridge()
    {
        Host.StartGame();
        SoundsController s = Scenes.Game.sounds;
        // Counts the clips already playing at start, so the check after two PlaySound calls is
        // relative: exactly two more.
        int playing = s.GameSounds.Count(x => x.Clip.isPlaying);
        s.PlaySound(ID.ART_CLOCK);
        s.PlaySound(ID.ERROR);
        Assert.True(Sound(77).isPlaying && Sound((int)ID.ERROR).isPlaying);
        Assert.Equal(playing + 2, s.GameSounds.Count(x => x.Clip.isPlaying));
        s.StopSound(ID.ERROR);
        Assert.False(Sound((int)ID.ERROR).isPlaying);
        Assert.True(Sound(77).isPlaying);
        s.PlaySound(ID.SHOP_BUY);
        // StopAllSoundsIgnore leaves no clip playing, including any that played before the test
        // began.
        s.StopAllSoundsIgnore();
        Assert.DoesNotContain(s.GameSounds, x => x.Clip.isPlaying);

        CommunicationController c = Scenes.Game.communication;
        // MuteSound takes a string. "on" sets master to -80, an unrecognised string leaves it
        // unchanged, and "off" returns it to 0.
        c.MuteSound("on");
        Assert.Equal(-80f, Mixer("master"));
        c.MuteSound("other");
        Assert.Equal(-80f, Mixer("master"));
        c.MuteSound("off");
        Assert.Equal(0f, Mixer("master"));
    }

    [Fact]
    public void BackgroundMusicStartsOnlyWhenTheFirstRoomLoopIsSilent()
    {
        Host.StartGame();
        AudioSource universal = Scenes.Game.music.room[0].musicLoop;
        Assert.True(universal.isPlaying);
        // A loop that is already playing, moved to time 5, keeps that time after
        // CheckBackgroundMusic, so the check does not restart it. Once all music is off, the same
        // call starts the loop from time 0.
        universal.time = 5f;
        LevelController.instance.CheckBackgroundMusic();
        Assert.Equal(5f, universal.time);

        Scenes.Game.music.TurnOffAllMusic();
        LevelController.instance.CheckBackgroundMusic();
        Assert.True(universal.isPlaying);
        Assert.Equal(0f, universal.time);

        Scenes.Game.music.TurnOffAllMusic();
        // Loading a level whose room is "Nowhere" leaves the loop stopped.
        ToLevel(5, "Nowhere");
        Assert.False(universal.isPlaying);
    }

    [Fact]
    public void TheClockFollowsTheMachineTimeAndTicksUnlessPausedOrInTheLoadMenu()
    {
        Host.StartGame();
        GameObject prefab = (GameObject)Resources.Load("8", typeof(GameObject));
        // The ClockMath and its three arms are added to level 8's prefab inside Engine.AssetScope,
        // so the instance that ToLevel builds carries them.
        using (Engine.AssetScope())
        {
            ClockMath clock = Scenes.Add<ClockMath>("clock", prefab.transform);
            clock.secondArm = Scenes.Obj("second", clock.transform);
            clock.minuteArm = Scenes.Obj("minute", clock.transform);
            clock.hourArm = Scenes.Obj("hour", clock.transform);
        }
        ToLevel(8);
        Engine.RunSeconds(1.1f);
        ClockMath c = Level.instance.GetComponentInChildren<ClockMath>();
        DateTime now = DateTime.Now;
        // The minute arm's angle is -Minute × 6 degrees about z; for example, minute 15 gives -90.
        Assert.True(Quaternion.Euler(0, 0, -now.Minute * 6f) == c.minuteArm.transform.localRotation);
        // The hour angle is -(Hour/12) × 360 + 122 - (Minute/12) × 6, where Minute/12 is integer
        // division. For 15:40 that gives -450 + 122 - 18 = -346.
        float hour = -(now.Hour / 12f) * 360 + 122f - now.Minute / 12 * 6;
        Assert.True(Quaternion.Euler(0, 0, hour) == c.hourArm.transform.localRotation);
        Assert.True(Sound(77).isPlaying);

        // With scaled time at zero, the tick stops within two frames.
        Time.timeScale = 0f;
        Engine.RunFrames(2);
        Assert.False(Sound(77).isPlaying);
        // The tick comes back when the second hand next moves, on the machine's clock.
        Time.timeScale = 1f;
        // Runs one frame at a time, sleeping 20 ms between frames, until DateTime.Now's second
        // changes; two more frames then let the tick start.
        for (int second = DateTime.Now.Second; DateTime.Now.Second == second; System.Threading.Thread.Sleep(20)) Engine.RunFrames(1);
        Engine.RunFrames(2);
        Assert.True(Sound(77).isPlaying);

        // Activating child 3 of LoadingScreenHelper.instance stops the tick within two frames.
        LoadingScreenHelper.instance.transform.GetChild(3).gameObject.SetActive(true);
        Engine.RunFrames(2);
        Assert.False(Sound(77).isPlaying);
    }

    // ---- 5. TurnOnSound ----

    static Color Shown(TurnOnSound p) { return p.text.color; }

    [Fact]
    public void ThePromptShowsOnASoundLevelWithSoundOffAndGoesAfterTwoSeconds()
    {
        GameScene g = Host.StartGame();
        // Sound is saved off before level 35 loads, and touch is disabled so the test can see the
        // prompt turn it back on. One second after Play, the text's alpha is above 0.9 and the
        // background's alpha is 0.6–0.7. Two seconds later both are hidden and touch is
        // interactable again.
        PlayerPrefsX.SetBool("sound", false);
        ToLevel(35);
        TouchController.interactable = false;
        Press("Play");
        Engine.RunSeconds(1f);
        TurnOnSound p = g.turnOnSound;
        Assert.True(p.background.gameObject.activeSelf);
        Assert.True(Shown(p).a > 0.9f);
        Assert.InRange(p.background.color.a, 0.6f, 0.7f);
        Engine.RunSeconds(2f);
        Assert.False(p.background.gameObject.activeSelf);
        Assert.True(Shown(p).a < 0.05f);
        Assert.True(TouchController.interactable);
    }

    [Theory]
    [InlineData(35, true, 5, false)]
    [InlineData(67, false, 5, true)]
    [InlineData(122, true, 2, true)]
    [InlineData(34, false, 0, false)]
    public void ThePromptAsksOnlyOnSoundLevelsWithSoundOffOrTheDeviceLow(int id, bool soundOn, int volume, bool asks)
    {
        GameScene g = Host.StartGame();
        PlayerPrefsX.SetBool("sound", soundOn);
        // deviceVolume is set directly and CheckSound is called by hand. Level 34 does not ask
        // even with sound off at volume 0, while 122 asks with sound on at volume 2, so both the
        // level ID and the device volume enter the decision.
        g.communication.deviceVolume = volume;
        ToLevel(id);
        g.turnOnSound.CheckSound();
        Engine.RunSeconds(0.5f);
        Assert.Equal(asks, g.turnOnSound.background.gameObject.activeSelf);
    }

    [Theory]
    [InlineData("tap")]
    [InlineData("sound")]
    [InlineData("level")]
    public void WithAMiniGameOpenThePromptStaysUntilATapSoundOnOrAnotherLevel(string how)
    {
        GameScene g = Host.StartGame();
        PlayerPrefsX.SetBool("sound", false);
        g.communication.deviceVolume = 10;
        Level level = ToLevel(88);
        GameObject miniGame = Scenes.Obj("miniGame", level.transform);
        miniGame.AddComponent<Animator>().SetBool("Front", true);
        // A closed mini-game listed before the open one does not end the prompt.
        GameObject closed = Scenes.Obj("closedMiniGame", level.transform);
        closed.AddComponent<Animator>();
        BackgroundController.instance.miniGames = new[] { closed, miniGame };
        g.turnOnSound.CheckSound();
        // Three seconds is past the two seconds after which the plain prompt goes, yet with a
        // mini-game's "Front" set, the background still shows.
        Engine.RunSeconds(3f);
        Assert.True(g.turnOnSound.background.gameObject.activeSelf);

        // Each of the three ways ends the prompt within one second. The button is released in
        // every case so that no press carries into later frames.
        if (how == "tap") Input.SetMouseButton(0, true);
        if (how == "sound") PlayerPrefsX.SetBool("sound", true);
        if (how == "level") ToLevel(5);
        Engine.RunSeconds(1f);
        Input.SetMouseButton(0, false);
        Assert.False(g.turnOnSound.background.gameObject.activeSelf);
    }

    [Fact]
    public void ThePromptIsCheckedWhenTheNextLevelIsRevealed()
    {
        GameScene g = Host.StartGame();
        PlayerPrefsX.SetBool("sound", false);
        // Level 34 shows no prompt at Play, even with sound off.
        ToLevel(34);
        Press("Play");
        Engine.RunSeconds(1f);
        Assert.False(g.turnOnSound.background.gameObject.activeSelf);
        // What the win screen's continue button does: the loader takes the player to level 35.
        g.loadNextLevel.SetActive(true);
        // After 1.5 seconds level 35's clone is running and the prompt shows, so revealing the
        // next level runs the check again.
        Engine.RunSeconds(1.5f);
        Assert.Equal("35(Clone)", Level.instance.name);
        Assert.True(g.turnOnSound.background.gameObject.activeSelf);
    }

    // ---- 6. VolumeManager ----

    [Fact]
    public void TheVolumePluginAnswersFromTheNativeStandIn()
    {
        var log = new List<string>();
        Scenes.Boot(Host.NewDataPath());
        // Debug.sink gathers every log line written while the game scene loads over two frames and
        // is detached afterwards; one of those lines must be exactly "1".
        Debug.sink = log.Add;
        SceneManager.Load(Scenes.GameSceneIndex);
        Engine.RunFrames(2);
        Debug.sink = null;
        Assert.Contains("1", log);
        // A scalar of 0.5 reads back as 0.5 and as -6.02 dB, which is 20 × log10(0.5) ≈ -6.0206.
        VolumeManager.SetSystemVolume(0.5, VolumeManager.VolumeUnit.Scalar);
        Assert.Equal(0.5f, VolumeManager.GetSystemVolume(VolumeManager.VolumeUnit.Scalar), 3);
        Assert.Equal(-6.02f, VolumeManager.GetSystemVolume(VolumeManager.VolumeUnit.Decibel), 2);
    }
}
