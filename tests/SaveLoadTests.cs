using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>Save and load (the game's PlayerPrefs key list, SaveLoadControll, the slot panels).</summary>
public class SaveLoadTests
{
    static readonly string[] SlotKeys = { "imeUredjaja", "VremeCuvanja", "TrenutniLevelZaLoadSave", "brojKoinaZaLoadSave", "brojHintovaZaLoadSave", "brojSkipovaZaLoadSave" };

    static List<string> Tracked() { return PlayerPrefs.listaItemaPrefs.Select(p => p.key + ":" + p.tip).ToList(); }
    static SaveLoadSlot[][] Panels(GameScene g)
    {
        LoadingScreenHelper h = g.loadingScreen;
        return new[] { h.saveSlotsStartSettings, h.loadSlotsStartSettings, h.saveSlotsLevelSettings, h.loadSlotsLevelSettings };
    }
    static string Text(Transform t) { return t.GetComponent<Text>().text; }
    static bool Empty(SaveLoadSlot s) { return s.transform.GetChild(1).gameObject.activeSelf; }
    static object Field(object o, string name) { return o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(o); }

    // ---- 1. the game's PlayerPrefs key list ----

    [Fact]
    public void KeyListIsKeptOnceWithItsTypeAndReadBackAfterARestart()
    {
        string d = Host.NewDataPath();
        Host.StartGame(d);
        PlayerPrefs.SetFloat("f", 1.5f);
        PlayerPrefs.SetInt("i", 2);
        PlayerPrefs.SetInt("i", 3);
        PlayerPrefs.SetString("s", "x");
        PlayerPrefsX.SetBool("sound", false);
        List<string> list = Tracked();
        Assert.Equal(1, list.Count(k => k == "i:2"));
        Assert.Contains("f:1", list);
        Assert.Contains("s:3", list);
        foreach (string k in new[] { "sound:2", "music:2", "coins_lowBits:2", "coins_highBits:2", "points:3" }) Assert.Contains(k, list);

        PlayerPrefs.SacuvajCeluListu();
        for (int i = 0; i < list.Count; i++)
            Assert.Equal(list[i].Replace(":", "###"), UnityEngine.PlayerPrefs.GetString("LISTA" + i));
        Assert.False(UnityEngine.PlayerPrefs.HasKey("LISTA" + list.Count));

        Host.StartGame(d);
        Assert.Equal(list, Tracked().Take(list.Count));
    }

    [Fact]
    public void DeleteAllDeletesTheTrackedKeysAndTheListOnly()
    {
        Host.StartGame();
        UnityEngine.PlayerPrefs.SetInt("untracked", 1);
        PlayerPrefs.SetInt("tracked", 1);
        PlayerPrefs.SacuvajCeluListu();
        PlayerPrefs.DeleteAll();
        Assert.Empty(PlayerPrefs.listaItemaPrefs);
        foreach (string k in new[] { "tracked", "coins_lowBits", "points", "LISTA0" }) Assert.False(PlayerPrefs.HasKey(k), k);
        Assert.True(PlayerPrefs.HasKey("untracked"));
    }

    // ---- 2. SaveGame and the slot panels ----

    [Fact]
    public void SaveGameWritesTheTrackedKeysButTheSlotKeysAndFillsSlotOneOfEveryPanel()
    {
        string d = Host.NewDataPath();
        GameScene g = Host.StartGame(d);
        SaveLoadControll.brojZaUcitavanjeVremenaFajla = 1;
        string[] shown = { "Phone", "01.02.2026 - 10:00:00", "7", "530", "4", "3" };
        for (int i = 0; i < SlotKeys.Length; i++) PlayerPrefs.SetString(SlotKeys[i] + 1, shown[i]);
        PlayerPrefs.SetFloat("volume", 0.5f);
        var expected = PlayerPrefs.listaItemaPrefs.Select(p => p.key).Where(k => !SlotKeys.Any(k.StartsWith)).ToList();

        SaveLoadControll.control.SaveGame(1);

        string file = Path.Combine(d, "playerInfo1.dat");
        Assert.True(File.Exists(file));
        object data;
        using (FileStream s = File.OpenRead(file)) data = new BinaryFormatter().Deserialize(s);
        var saved = ((List<string>)Field(data, "kljuceviInt")).Concat((List<string>)Field(data, "kljuceviString")).Concat((List<string>)Field(data, "kljuceviFloat")).ToList();
        Assert.Equal(expected.OrderBy(k => k), saved.OrderBy(k => k));
        var ints = (List<string>)Field(data, "kljuceviInt");
        Assert.Equal(500, ((List<int>)Field(data, "vrednostiInt"))[ints.IndexOf("coins_lowBits")]);
        Assert.Equal(new List<float> { 0.5f }, Field(data, "vrednostiFloat"));

        foreach (SaveLoadSlot[] panel in Panels(g))
        {
            Transform slot = panel[0].transform, details = slot.GetChild(5);
            Assert.False(Empty(panel[0]));
            Assert.Equal(shown, new[] { Text(slot.GetChild(2)), Text(slot.GetChild(3)), Text(details.GetChild(7)), Text(details.GetChild(8)), Text(details.GetChild(9)), Text(details.GetChild(10)) });
            foreach (SaveLoadSlot other in panel.Skip(1))
            {
                Assert.True(Empty(other));
                Assert.Equal("Empty slot", Text(other.transform.GetChild(1)));
                Assert.False(other.transform.GetChild(5).gameObject.activeSelf);
            }
        }
    }

    // ---- 3. LoadGame ----

    [Fact]
    public void LoadGameBringsTheSavedCoinsAndProgressBackThenOpensTheGameScene()
    {
        GameScene g = Host.StartGame();
        PlayerPrefs.SetInt("progress", 4);
        g.playerPrefsController.CoinsPlus(100);
        SaveLoadControll.control.SaveGame(1);
        g.playerPrefsController.CoinsPlus(-550);
        PlayerPrefs.SetInt("progress", 9);
        PlayerPrefs.SetInt("afterSave", 1);

        SaveLoadControll.control.LoadGame(1);
        Engine.RunSeconds(0.15f);
        Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(50, PlayerPrefsX.GetLong("coins"));
        Engine.RunSeconds(0.1f);
        Assert.Equal(600, PlayerPrefsX.GetLong("coins"));
        Assert.Equal(4, PlayerPrefs.GetInt("progress"));
        Assert.False(PlayerPrefs.HasKey("afterSave"));
        Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);
        Engine.RunSeconds(0.2f);
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        Engine.RunSeconds(0.5f);
        Assert.Equal("600", Scenes.Game.coinsText.text);
    }

    [Fact]
    public void LoadGameOfASlotWithoutAFileRestoresNothing()
    {
        Host.StartGame();
        SaveLoadControll.control.LoadGame(2);
        Engine.RunSeconds(0.25f);
        Assert.False(PlayerPrefs.HasKey("coins_lowBits"));
        Assert.Empty(PlayerPrefs.listaItemaPrefs);
        Engine.RunSeconds(0.2f);
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
    }

    // ---- 4. GetPlayerData / SetPlayerData / Zapamti_U_Player_PrefsNaPocetku ----

    [Fact]
    public void SetPlayerDataOfGetPlayerDataBringsTheSameValuesBack()
    {
        GameScene g = Host.StartGame();
        PlayerPrefs.SetFloat("volume", 0.5f);
        PlayerPrefs.SetString("imeUredjaja1", "Phone");
        byte[] bytes = SaveLoadControll.control.GetPlayerData();
        g.playerPrefsController.CoinsPlus(-500);
        PlayerPrefs.SetFloat("volume", 0.9f);

        SaveLoadControll.control.SetPlayerData(bytes);
        Engine.RunSeconds(0.15f);
        Assert.Equal(0, PlayerPrefsX.GetLong("coins"));
        Engine.RunSeconds(0.1f);
        Assert.Equal(500, PlayerPrefsX.GetLong("coins"));
        Assert.Equal(0.5f, PlayerPrefs.GetFloat("volume"));
        Assert.Equal("aaa", PlayerPrefs.GetString("Version_2_11"));
        Assert.False(PlayerPrefs.HasKey("imeUredjaja1"));
        Assert.Contains("volume:1", Tracked());
    }

    [Fact]
    public void SaveDataNamingAnotherTypeIsRefusedBeforeItIsBuilt()
    {
        Host.StartGame();
        var stream = new MemoryStream();
        new BinaryFormatter().Serialize(stream, new Version(1, 2));
        Assert.Throws<System.Runtime.Serialization.SerializationException>(() => SaveLoadControll.control.SetPlayerData(stream.ToArray()));
        Assert.Equal(500, PlayerPrefsX.GetLong("coins"));
    }

    [Fact]
    public void ZapamtiStoresTheSlotKeysOfTheLoadedDataUnderTheSlotNumber()
    {
        Host.StartGame();
        SaveLoadControll c = SaveLoadControll.control;
        c.SetPlayerData(c.GetPlayerData());
        object data = Field(c, "loadovani_podaci");
        var values = new (string field, object value)[] { ("DeviceID", "Tablet"), ("vremeFajla", "t"), ("lvl_igraca", 12), ("brojKoina", 600), ("brojHintova", 5), ("brojSkipova", 6) };
        foreach (var (f, v) in values) data.GetType().GetField(f).SetValue(data, v);
        SaveLoadControll.brojZaUcitavanjeVremenaFajla = 2;

        c.Zapamti_U_Player_PrefsNaPocetku();

        Assert.Equal(values.Select(v => v.value.ToString()), SlotKeys.Select(k => PlayerPrefs.GetString(k + 2)));
        Assert.Contains("imeUredjaja2:3", Tracked());
    }

    // ---- 5. SaveLoadSlot ----

    [Fact]
    public void FromAFreshInstallASlotSavesOverwritesAndLoadsThroughItsButtons()
    {
        GameScene g = Host.StartGame();
        SaveLoadSlot save = g.loadingScreen.saveSlotsStartSettings[0], load = g.loadingScreen.loadSlotsStartSettings[0];
        void Press(Component c) { c.GetComponent<Button>().onClick.Invoke(); }
        Assert.True(Empty(save) && Empty(load));
        Press(save);
        Assert.True(save.successfullySavedDialog.activeSelf);
        Assert.False(Empty(save) || Empty(load));

        g.playerPrefsController.CoinsPlus(100);
        Press(save);
        Press(save.overwriteBtnNO);
        Assert.False(save.overwriteDialog.activeSelf);
        Press(save);
        Assert.True(save.overwriteDialog.activeSelf);
        Press(save.overwriteBtn);
        Assert.False(save.overwriteDialog.activeSelf);

        // The first level played to its win: progress 1 and 30 more coins.
        Press(g.startScreen.transform.Find("Play"));
        Engine.RunSeconds(1f);
        Level.instance.FinishLevel();
        Engine.RunSeconds(2f);
        Press(Level.instance.toNextLvl.transform);
        Assert.Equal(630, PlayerPrefsX.GetLong("coins"));
        Assert.Equal(1, PlayerPrefs.GetInt("progress"));

        Press(load);
        Assert.True(load.loadConfirmDialog.activeSelf);
        Press(load.loadBtn);
        Engine.RunSeconds(1f);
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(600, PlayerPrefsX.GetLong("coins"));
        Assert.Equal(0, PlayerPrefs.GetInt("progress"));
        Assert.Equal("600", Scenes.Game.coinsText.text);
    }

    [Fact]
    public void SaveOnAFullSlotOpensTheOverwriteDialogAndDoesNotWait()
    {
        GameScene g = Host.StartGame();
        SaveLoadControll.control.SaveGame(1);
        SaveLoadSlot slot = g.loadingScreen.saveSlotsLevelSettings[0];
        slot.progressSyncDialog.SetActive(true);

        slot.GetComponent<Button>().onClick.Invoke();
        Assert.Equal(1, CommunicationController.slotID);
        Assert.True(slot.overwriteDialog.activeSelf);
        Assert.False(slot.progressSyncDialog.activeSelf);
        slot.WaitForSuccessfulSave();
        Assert.False(slot.successfullySavedDialog.activeSelf);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void LoadSlotOpensTheConfirmationOnlyOnAFullSlot(bool full)
    {
        GameScene g = Host.StartGame();
        if (full) SaveLoadControll.control.SaveGame(3);
        CommunicationController.slotID = 0;
        SaveLoadSlot slot = g.loadingScreen.loadSlotsStartSettings[2];

        slot.GetComponent<Button>().onClick.Invoke();
        Assert.Equal(full, slot.loadConfirmDialog.activeSelf);
        Assert.Equal(full ? 3 : 0, CommunicationController.slotID);
    }

    [Fact]
    public void SetDataKeepsTheDeviceTextOfAnAutosave()
    {
        GameScene g = Host.StartGame();
        SaveLoadSlot slot = g.loadingScreen.loadSlotsLevelSettings[0];
        slot.SetData("Phone", "t1", "1", "2", "3", "4");
        slot.SetData("Autosave", "t2", "5", "6", "7", "8");
        Assert.Equal("Phone", Text(slot.transform.GetChild(2)));
        Assert.Equal("t2", Text(slot.transform.GetChild(3)));
        Assert.Equal("8", Text(slot.transform.GetChild(5).GetChild(10)));
    }

    // ---- 6. the saved-file count ----

    [Fact]
    public void SavedFilesAreCountedUpToTheFirstGap()
    {
        GameScene g = Host.StartGame();
        foreach (int n in new[] { 1, 2, 4 }) SaveLoadControll.control.SaveGame(n);
        g.communication.SnimljeniSuFajloviSaClauda("");
        Assert.Equal(2, PlayerPrefs.GetInt("brojSacuvanihProgresa"));
        SaveLoadControll.control.SaveGame(3);
        g.communication.ProveriBrojSnimljenihFajlova();
        Assert.Equal(4, PlayerPrefs.GetInt("brojSacuvanihProgresa"));
    }

    // ---- 7. SaveLoadControll's life ----

    [Fact]
    public void OneSaveLoadControllLivesAcrossScenesAndASecondOneLoadsNothing()
    {
        Host.StartGame();
        SaveLoadControll first = SaveLoadControll.control;
        PlayerPrefs.SetInt("notSavedYet", 1);

        SceneManager.LoadScene(2);
        Engine.RunSeconds(0.5f);
        Assert.True(Scenes.Game.saveLoad == null);
        Assert.True(first != null);
        Assert.Same(first, SaveLoadControll.control);
        Assert.Contains("notSavedYet:2", Tracked());
    }

    [Theory]
    [InlineData("OnApplicationPause", true, true)]
    [InlineData("OnApplicationQuit", null, true)]
    [InlineData("OnApplicationPause", false, false)]
    public void PauseAndQuitSaveTheKeyListAndResumeReadsItBack(string message, object arg, bool kept)
    {
        string d = Host.NewDataPath();
        Host.StartGame(d);
        PlayerPrefs.SetInt("newKey", 1);

        Engine.SendToAll(message, arg == null ? new object[0] : new[] { arg });
        Assert.Equal(kept, Tracked().Contains("newKey:2"));
        Host.StartGame(d);
        Assert.Equal(kept, Tracked().Contains("newKey:2"));
    }
}
