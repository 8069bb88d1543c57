using System.Collections.Generic;
using PlayFab;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>The PlayFab login of scene 0 and the links.</summary>
public class LoginAndLinkTests : System.IDisposable
{
    /// <summary>
    /// PlayFab state and the log sink are static, so each test clears them for the next.
    /// </summary>
    public void Dispose() { PlayFabClientAPI.Reset(); Debug.sink = null; }

    [Fact]
    public void SceneZeroLogsInAndListsTheTitleDataAndWithoutALoginTheTitleDataReportsItsError()
    {
        Scenes.Boot(Host.NewDataPath());
        PlayFabClientAPI.Reset();
        var log = new List<string>();
        Debug.sink = log.Add;
        new GameObject("PlayFab").AddComponent<PlayFabCommunication>().ClientGetTitleData();
        // With no login, the title-data request logs only "Error".
        Assert.Equal(new[] { "Error" }, log);

        log.Clear();
        PlayFabClientAPI.SetTitleData("test", "1.2");
        PlayFabClientAPI.SetTitleData("offer", "3000");
        // Loading the logo scene logs in, then logs each title-data entry as "key: value".
        SceneManager.Load(Scenes.LogoScene);
        Engine.RunFrames(2);
        Assert.Contains("Congratulations, you made your first successful API call!", log);
        Assert.Contains("test: 1.2", log);
        Assert.Contains("offer: 3000", log);
        Assert.DoesNotContain("No versionKey", log);
    }

    [Fact]
    public void LinksOpenTheirPagesOnlineAndShowTheNoConnectionScreenOffline()
    {
        CommunicationController c = Host.StartGame().communication;
        c.MoreApps();
        Assert.Equal("https://games.example/", Application.lastOpenedURL);
        c.VisitGamePage();
        Assert.Equal("https://www.facebook.com/example-games-page/", Application.lastOpenedURL);
        AppsController apps = new GameObject("Apps").AddComponent<AppsController>();
        apps.Snake();
        Assert.Equal("https://store.example/apps/hangman", Application.lastOpenedURL);

        // Cleared, so the Null assertion proves no page opened while offline.
        Application.lastOpenedURL = null;
        // Offline, every link shows the no-connection screen instead of opening a page.
        Application.internetReachability = NetworkReachability.NotReachable;
        c.MoreApps();
        Assert.True(c.noConnectionScreen.activeSelf);
        c.noConnectionScreen.SetActive(false);
        apps.Snake();
        Assert.True(c.noConnectionScreen.activeSelf);
        Assert.Null(Application.lastOpenedURL);
    }

    [Fact]
    public void AMoreRewardsButtonRightUnderItsCanvasPollsAndWhenLockedPlaysTheLockedSound()
    {
        GameScene g = Host.StartGame();
        GameObject b = Scenes.Obj("ButtonMoreRewards", g.mainCanvas.transform, false);
        b.AddComponent<UnityEngine.UI.Button>();
        onPressButton p = b.AddComponent<onPressButton>();
        p.objForActivation = new GameObject[0];
        // Enabled last, with its fields already set.
        b.SetActive(true);
        // A locked button starts non-interactable, and a press on it plays the locked-item sound.
        Assert.False(b.GetComponent<UnityEngine.UI.Button>().interactable);
        p.OnPointerDown(null);
        p.OnPointerClick(null);
        Assert.True(g.sounds.GameSounds[(int)SoundsController.SOUND_IDS.LOCKED_ITEM].Clip.isPlaying);
    }
}
