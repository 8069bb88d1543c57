using System;
using System.Globalization;
using System.Reflection;
using BelrirenGames;
using PlayFab;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The special offer and its timer, the free spin, interstitials.</summary>
public class OfferTests
{
    static long Now { get { return DateTimeOffset.UtcNow.ToUnixTimeSeconds(); } }

    /// <summary>A player with coins and hints (or skips) left after the given spend.</summary>
    static GameScene Player(int coins, int hints = 0, int skips = 0)
    {
        // PlayFab state is static, so it is reset before each player.
        PlayFabClientAPI.Reset();
        GameScene g = Host.StartGame();
        // A fresh install starts with 500 of coins, hints and skips, so each is moved by the
        // difference: 100 coins means CoinsPlus(-400).
        g.playerPrefsController.CoinsPlus(coins - 500);
        g.playerPrefsController.AddHints(hints - 500);
        g.playerPrefsController.AddSkips(skips - 500);
        return g;
    }

    // ---- the special offer ----
    [Theory]
    [InlineData(3000)]
    [InlineData(20000)]
    public void SpenderShortOfHintsSeesTheOfferAndTheCoinsTab(int offer)
    {
        GameScene g = Player(100);
        CommunicationController.user_spender = true;
        CommunicationController.specialOffer = offer;
        SpecialOffer so = SpecialOffer.instance;
        so.ProveriIUpaliSpecialOffer("no_hints");
        Assert.True(so.gameObject.activeSelf);
        Assert.Equal(offer == 3000 ? "1010" : "0110", ShopTests.On(so.special_3000, so.special_20000, so.specialOfferText.gameObject, so.doubleCoins));
        Assert.True(SpecialOfferTimer.instance.showTimeLeft);
        // The offer ends 24 h from now, with 5 s allowed for the test's run time.
        Assert.InRange(PlayerPrefsX.GetLong("specialOfferEnd") - Now, 24 * 3600 - 5, 24 * 3600);
        Assert.Equal(offer == 3000, g.coinHelperStart.shopOffers[1].activeSelf);
        Assert.Equal(offer == 20000, g.coinHelperLevel.shopOffers[6].activeSelf);
        Engine.Frame();
        // After a frame the level shop opens on the coins tab, not hints.
        Assert.Equal("10", ShopTests.On(ShopLevelHelper.instance.coins, ShopLevelHelper.instance.hints));
    }

    [Theory]
    [InlineData("no_hints", 200, 0, 0, false)]
    [InlineData("no_hints", 199, 1, 0, false)]
    [InlineData("no_skips", 500, 0, 0, false)]
    [InlineData("no_skips", 499, 0, 1, false)]
    [InlineData("no_skips", 499, 5, 0, true)]
    [InlineData("level", 10000, 5, 5, true)]
    public void OfferShowsOnlyWhenThePlayerCannotBuy(string location, int coins, int hints, int skips, bool shown)
    {
        Player(coins, hints, skips);
        CommunicationController.user_spender = true;
        SpecialOffer.instance.ProveriIUpaliSpecialOffer(location);
        Engine.Frame();
        Assert.Equal(shown, SpecialOffer.instance.gameObject.activeSelf);
        Assert.Equal(shown, SpecialOfferTimer.instance.showTimeLeft);
        Assert.Equal(!shown, ShopLevelHelper.instance.hints.activeSelf);
    }

    [Theory]
    [InlineData(true, "de-DE", 28, true)]
    [InlineData(true, "en-US", 63, true)]
    [InlineData(true, "sr-RS", 28, false)]
    [InlineData(true, "de-DE", 29, false)]
    [InlineData(false, "de-DE", 28, false)]
    public void DoubleCoinsOfferNeedsOldInAppsACountryAndALevelSlot(bool oldInapps, string culture, int index, bool shown)
    {
        // CurrentCulture is shared state, so it is restored in finally.
        CultureInfo before = CultureInfo.CurrentCulture;
        try
        {
            CultureInfo.CurrentCulture = new CultureInfo(culture);
            // Drops cached culture data so the new culture is what the game reads.
            CultureInfo.CurrentCulture.ClearCachedData();
            GameScene g = Player(100);
            CoinHelper.showOldInapps = oldInapps;
            // Schedule indices 28 and 63 hold the offer and 29 does not.
            LevelController.currentLevelID = RasporedNivoa.instance.UzmiIDPoIndexu(index);
            SpecialOffer.instance.ProveriIUpaliSpecialOffer("no_hints");
            Assert.Equal(shown, SpecialOffer.instance.gameObject.activeSelf && SpecialOffer.instance.doubleCoins.activeSelf);
            Assert.Equal(shown ? 2 : 0, PlayerPrefs.GetInt("current_offer"));
            Assert.Equal(!shown, g.coinHelperLevel.shopOffers[7].activeSelf);
        }
        finally
        {
            CultureInfo.CurrentCulture = before;
            CultureInfo.CurrentCulture.ClearCachedData();
        }
    }

    [Fact]
    public void OfferTimerCountsRealSecondsIntoItsTexts()
    {
        Player(500);
        SpecialOfferTimer.instance.StartCounting();
        // Game time is stopped, so the timer must count real seconds. 3.5 s shows 24 h minus 3
        // whole seconds.
        Time.timeScale = 0f;
        Engine.RunSeconds(3.5f);
        Assert.Equal("23:59:57", SpecialOfferTimer.instance.specialOfferTimerText[0].text);
        Assert.Equal(SpecialOffer.forLimitedTime + " 23:59:57", SpecialOffer.instance.timerText.text);
    }

    [Fact]
    public void OfferTimerEndsWithNoPromoOnBothShops()
    {
        GameScene g = Player(500);
        // A 2 s offer: 2 / 3600 of an hour.
        SpecialOfferTimer.instance.hoursBetweenSpins = 2 / 3600.0;
        SpecialOfferTimer.instance.StartCounting();
        Assert.True(g.coinHelperStart.shopOffers[1].activeSelf && g.coinHelperLevel.shopOffers[1].activeSelf);
        Engine.RunSeconds(2.5f);
        Assert.False(SpecialOfferTimer.instance.showTimeLeft);
        Assert.Equal(0, PlayerPrefs.GetInt("current_offer"));
        // When it ends, slot 1 goes off and slot 4 comes on in both shops.
        Assert.Equal("0011", ShopTests.On(g.coinHelperStart.shopOffers[1], g.coinHelperLevel.shopOffers[1], g.coinHelperStart.shopOffers[4], g.coinHelperLevel.shopOffers[4]));
    }

    [Fact]
    public void OfferEndSurvivesARestart()
    {
        string data = Host.NewDataPath();
        Host.StartGame(data);
        SpecialOfferTimer.instance.hoursBetweenSpins = 1;
        SpecialOfferTimer.instance.StartCounting();
        // Same data path, so the stored end carries across the restart. 1 h minus under 10 s still
        // shows.
        GameScene g = Host.StartGame(data);
        Assert.True(SpecialOfferTimer.instance.showTimeLeft);
        Assert.Matches("^(01:00:00|00:59:5[0-9])$", SpecialOfferTimer.instance.specialOfferTimerText[0].text);
        Assert.True(g.coinHelperLevel.shopOffers[1].activeSelf);
    }

    // ---- the free spin ----
    [Fact]
    public void FreeSpinCountsDownFromStartCounting()
    {
        GameScene g = Host.StartGame();
        Assert.True(g.timer.spin.activeSelf);
        g.timer.notification.GetComponent<NotifHelper>().badge.SetActive(true);
        g.timer.StartCounting();
        Assert.False(g.timer.spin.activeSelf);
        // A 6 h wait. Its timer shows hours without a leading zero, unlike the offer timer.
        Assert.InRange(PlayerPrefsX.GetLong("timeEnd") - Now, 6 * 3600 - 5, 6 * 3600);
        Assert.False(g.timer.notification.GetComponent<NotifHelper>().badge.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("notifSpin"));
        Engine.RunSeconds(1.5f);
        Assert.Equal("Free spin in 5:59:59", g.timer.timeLeftText.text);
    }

    [Fact]
    public void FreeSpinEndsWithTheSpinButtonInteractable()
    {
        GameScene g = Host.StartGame();
        Button spin = g.timer.spin.GetComponentInChildren<Button>(true);
        spin.interactable = false;
        // A 2 s wait: the button is still off at 1.5 s and on by 3 s.
        g.timer.hoursBetweenSpins = 2 / 3600.0;
        g.timer.StartCounting();
        Engine.RunSeconds(1.5f);
        Assert.False(spin.interactable);
        Engine.RunSeconds(1.5f);
        Assert.True(spin.interactable);
        Assert.True(g.timer.spin.activeSelf);
    }

    [Fact]
    public void AResumeCountsTheTimeAwayOnceAndShowsTheSpinWhenTheWaitRanOut()
    {
        GameScene g = Host.StartGame();
        g.timer.StartCounting();
        Engine.RunSeconds(3.1f);
        Engine.Send(g.timer.gameObject, "OnApplicationPause", true);
        Engine.Send(g.timer.gameObject, "OnApplicationPause", false);
        // Pause and resume must keep the window at 6 h, within 4 s of slack.
        Assert.InRange(PlayerPrefsX.GetLong("timeEnd") - PlayerPrefsX.GetLong("timeStart"), 6 * 3600 - 4, 6 * 3600);

        g.timer.hoursBetweenSpins = 1 / 3600.0;
        g.timer.StartCounting();
        Engine.Send(g.timer.gameObject, "OnApplicationPause", true);
        // Wall-clock sleep, because the time away is measured in real time, not engine time: 1.1 s
        // outlasts the 1 s wait.
        System.Threading.Thread.Sleep(1100);
        Engine.Send(g.timer.gameObject, "OnApplicationPause", false);
        Assert.True(g.timer.spin.activeSelf);
    }

    // ---- interstitials ----
    static bool RequestEnded(InterstitialController ic)
    {
        // Reads the private flag that marks the request procedure as ended.
        return (bool)typeof(InterstitialController).GetField("skipIntersttitialFinishedProcedure", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(ic);
    }

    [Fact]
    public void InterstitialIsRequestedOncePerLocationUntilTheWatchdogEndsIt()
    {
        GameScene g = Host.StartGame();
        var where = InterstitialController.InterstitialLocationType.ENTRY_CONTINUE;
        g.interstitial.ShowInterstitial(where);
        // The dialog shows after about 1 s, while the request is still open.
        Engine.RunSeconds(1.1f);
        Assert.True(BackQuitGame.enabledDialog);
        Assert.False(RequestEnded(g.interstitial));
        BackQuitGame.enabledDialog = false;
        g.interstitial.ShowInterstitial(where);
        Engine.RunSeconds(1f);
        // A repeat for the same location is not shown. The watchdog ends the pending request
        // within 1 s.
        Assert.True(RequestEnded(g.interstitial));
        Assert.False(BackQuitGame.enabledDialog);
        // Once it has ended, the next request for the same location is shown.
        g.interstitial.ShowInterstitial(where);
        Engine.RunSeconds(1.1f);
        Assert.True(BackQuitGame.enabledDialog);
        Assert.False(RequestEnded(g.interstitial));
    }

    [Fact]
    public void AnOpenedInterstitialStopsTheWatchdog()
    {
        GameScene g = Host.StartGame();
        g.interstitial.ShowInterstitial(InterstitialController.InterstitialLocationType.ENTRY_CONTINUE);
        Engine.RunSeconds(1f);
        g.interstitial.InterstitialOpened();
        // Opening the ad stops the watchdog, so 2 s later the request is still open.
        Engine.RunSeconds(2f);
        Assert.False(RequestEnded(g.interstitial));
    }

    [Theory]
    [InlineData("NEXT_LEVEL", true, false)]
    [InlineData("LEVEL_END", false, true)]
    public void InterstitialAnswerFollowsItsLocation(string location, bool nextLevel, bool dialog)
    {
        GameScene g = Host.StartGame();
        int ran = 0;
        g.interstitial.onNextLevelInterstitial.AddListener(() => ran++);
        g.communication.ShowInterstitial(location);
        Engine.RunSeconds(0.9f);
        // Nothing happens before 0.9 s. By 1.1 s NEXT_LEVEL runs the listener once, and LEVEL_END
        // opens the dialog instead.
        Assert.False(BackQuitGame.enabledDialog);
        Engine.RunSeconds(0.2f);
        Assert.Equal(nextLevel ? 1 : 0, ran);
        Assert.Equal(dialog, BackQuitGame.enabledDialog);
    }

    [Fact]
    public void FirstEntryInterstitialIsRecordedThenAllowed()
    {
        GameScene g = Host.StartGame();
        // The first call only records the key and returns false. Every later call returns true.
        Assert.False(g.communication.ShowInterstitialFirstEntry());
        Assert.True(PlayerPrefs.HasKey("show_int_first_enter"));
        Assert.True(g.communication.ShowInterstitialFirstEntry());
    }
}
