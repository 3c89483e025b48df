/*
 * Drives the game's menus, settings, purchases, ads, reminders and menu decorations end to end. It
 * sends text commands through Program.Command using the inherited Play helper, then checks the
 * printed log and the "screen" dump that helper returns. Each test starts from the fresh engine
 * and empty prefs file that GameTest sets up, and usually reaches the menu with Start or one open
 * level with StartLevel. Waits give timed steps such as loading, scene changes and ad delays room
 * to finish before the next check. Saved state is checked by reading the prefs file back, and
 * shared counters like AppodealADS.countShows and NotificationManager.Scheduled are read directly.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Assets.SimpleAndroidNotifications;
using calvolor.services;
using EvlaLin;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>The game outside the levels, played through the example's scenes and commands.</summary>
public class GameJobsTests : GameTest
{
    [Fact]
    public void StartLoadsUiAndMenuThroughTheLoadingPanel()
    {
        // Program.Start is called directly because the Start helper's built-in 3-second wait would
        // run past the preloader and loading panel checked here.
        Program.Start(PrefsFile);
        Assert.Contains("PreloadBar fill 0.60", Play("wait 0.1", "screen"));

        // By 0.4 seconds the preloader is gone, and prefs reading, ad start-up and menu music have
        // all been logged behind the loading bar.
        string loading = Play("wait 0.3", "screen");
        Assert.Contains("LoadingBar", loading);
        Assert.DoesNotContain("== preloader", loading);
        Assert.Contains("[Log] get from prefs0", loading);
        Assert.Contains("[Appodeal] initialize", loading);
        Assert.Contains("[Audio] play Music/MenuTheme (loop)", loading);

        string menu = Play("wait 3", "screen");
        Assert.Contains("== menu", menu);
        Assert.Contains("    Play", menu);
        Assert.DoesNotContain("LoadingPanel", menu);
    }

    [Fact]
    public void FirstStartSchedulesFiveRemindersInTheDayAndTheNextNone()
    {
        DateTime before = DateTime.Now;
        Start();

        // Nominal delays are 2 hours, 2 days, 1, 2 and 30 weeks apart from 0. Each may run up to
        // 12 hours late, so that a reminder can be moved into the 10 to 22 o'clock window checked
        // next.
        double[] hours = { 2, 48, 7 * 24, 14 * 24, 30 * 24 };
        Assert.Equal(5, NotificationManager.Scheduled.Count);
        for (int i = 0; i < hours.Length; i++)
        {
            Assert.InRange(NotificationManager.Scheduled[i].Delay.TotalHours, hours[i] - 0.1, hours[i] + 12);
            Assert.InRange((before + NotificationManager.Scheduled[i].Delay).Hour, 10, 22);
        }
        Assert.Contains("NIS=True", File.ReadAllLines(PrefsFile));

        // Program.Start is used instead of Start, because Start would overwrite the prefs file and
        // erase the saved NIS flag that stops a second round of reminders.
        NotificationManager.Scheduled.Clear();
        Program.Start(PrefsFile);
        Play("wait 3");
        Assert.Empty(NotificationManager.Scheduled);
    }

    [Fact]
    public void MainMenuOpensTheChooserWithAnAdAndTheSettingsAndDonatePanels()
    {
        Start();
        string output = Play("tap Play", "screen");
        Assert.Contains("[Appodeal] show interstitial", output);
        // countShows is reset to 0 by GameTest, so 1 means this single tap on Play showed exactly
        // one ad.
        Assert.Equal(1, AppodealADS.countShows);
        Assert.Contains("Levels", output);
        Assert.DoesNotContain("MainPanel", output);

        Assert.Contains("MainPanel", Play("tap Back", "screen"));
        Assert.Contains("SettingsPanel", Play("tap Settings", "screen"));
        Assert.Contains("DonatePanel", Play("tap Back", "tap Donate", "screen"));
    }

    [Fact]
    public void ChooserShowsSavedStatusesAndLoadsAnOpenLevel()
    {
        Start("LevelStatuses=Complited,Opened,Closed,Closed,Closed,Closed,Closed,Closed,Closed,Closed");
        string screen = Play("tap Play", "screen");
        Assert.Contains("1 [complited]", screen);
        // An open level's button keeps a Text child showing its number; the closed level 3 is
        // dumped as not tappable.
        Assert.Contains("2 [numb]\n        Text \"2\"", screen);
        Assert.Contains("3 [close] (can't tap)", screen);

        // Tapping the closed level loads nothing, so no level soundtrack starts within 2 seconds.
        Assert.DoesNotContain("Soundtrack", Play("tap 3", "wait 2"));
        string output = Play("tap 2", "wait 2", "screen");
        Assert.Contains("[Audio] play Music/Soundtrack", output);
        Assert.Contains("== L_02", output);
        Assert.Contains("GameUIPanel", output);
    }

    [Fact]
    public void SettingsShowSavedVolumesAndFlipTheFlags()
    {
        Start("SoundsVolume=0.5", "MusicVolume=0.25");
        string screen = Play("tap Settings", "screen");
        Assert.Contains("SoundSlider value 0.5", screen);
        Assert.Contains("MusicSlider value 0.25", screen);

        // Turning a sound flag off dims its button to alpha 0.40 and saves 0. The next tap on
        // Sound saves 1 and drops its alpha from the dump.
        screen = Play("tap Sound", "tap Music", "screen");
        Assert.Contains("Sound alpha 0.40", screen);
        Assert.Contains("Music alpha 0.40", screen);
        Assert.Contains("SoundStatus=0", File.ReadAllLines(PrefsFile));
        Assert.Contains("MusicStatus=0", File.ReadAllLines(PrefsFile));

        Assert.DoesNotContain("Sound alpha", Play("tap Sound", "screen"));
        Assert.Contains("SoundStatus=1", File.ReadAllLines(PrefsFile));
    }

    [Fact]
    public void EndLevelButtonsGoToNoStoredLevelRetryAndMenu()
    {
        StartLevel(6);
        // After level 6 is finished by tapping Justin, Next has no scene to load and only logs an
        // error. After a retry finished through the spoon and food steps, Next loads level 7.
        Play("tap Justin", "wait 3.1");
        Assert.Contains("[Error] GET A SCENE NAME!!!", Play("tap Next"));

        string retry = Play("tap Retry", "wait 2", "screen");
        Assert.Matches(@"\[Analytics\] Restart \| \w+ \| Restarts: \d+", retry);
        Assert.Contains("== L_06", retry);
        Assert.Contains("GameUIPanel", retry);

        Play("tap Spoon", "wait 1", "swipe Food", "wait 1", "swipe Spoon", "wait 2.1");
        Assert.Contains("== L_07", Play("tap Next", "wait 2", "screen"));

        string menu = Play("tap Pause", "tap Menu", "wait 2", "screen");
        Assert.Contains("[Audio] play Music/MenuTheme", menu);
        Assert.Contains("== menu", menu);
        Assert.DoesNotContain("== L_07", menu);
    }

    [Fact]
    public void PauseSwitchesTheLevelViewOffAndResumeOn()
    {
        StartLevel(3);
        Assert.Contains("PausePanel", Play("tap Pause", "screen"));
        // Pausing disables the level's ViewController, so it takes no input until Resume enables
        // it again.
        Assert.False(Find<ViewController>().enabled);

        Assert.Contains("GameUIPanel", Play("tap Resume", "screen"));
        Assert.True(Find<ViewController>().enabled);
    }

    [Fact]
    public void HintsUnlockTheEnabledCardAfterAnAdAndSpinOpenedOnes()
    {
        StartLevel(4);
        string output = Play("tap Hint", "wait 0.1", "screen");
        // Tapping Hint lays out four hint cards, all closed, and shows no ad.
        Assert.Equal(4, output.Split('\n').Count(l => l.Trim() == "HintCard(Clone)"));
        Assert.DoesNotContain("non-skippable", output);
        Assert.Equal(4, output.Split('\n').Count(l => l.Trim() == "Closed [closed]"));
        Assert.Equal(1200, Find<HorizontalLoyaoutContentScrollPnale>().GetComponent<RectTransform>().sizeDelta.x);

        Assert.DoesNotContain("non-skippable", Play("drag Closed 50", "wait 0.1"));

        // Taps go straight to EngineHost.Tap at the origin, and Find's second argument picks which
        // card named Closed is meant.
        EngineHost.Tap(Program.Find("Closed", 1), new Vector2(0, 0));
        EngineHost.Tap(Program.Find("Closed", 1), new Vector2(0, 0));
        Assert.DoesNotContain("non-skippable", Play("wait 0.1"));

        // After tapping the first and then the second closed card, exactly one ad is shown and one
        // card opens, leaving three closed.
        EngineHost.Tap(Program.Find("Closed", 1), new Vector2(0, 0));
        EngineHost.Tap(Program.Find("Closed", 2), new Vector2(0, 0));
        output = Play("wait 0.1", "screen");
        Assert.Single(output.Split('\n'), l => l.Contains("show non-skippable video"));
        Assert.Equal(3, output.Split('\n').Count(l => l.Trim() == "Closed [closed]"));

        // The hint text appears only after the 7-second wait that follows the ad.
        output = Play("drag Closed 5", "wait 0.1", "tap Closed 2", "wait 7.1", "screen");
        Assert.Contains("show non-skippable video", output);
        Assert.Contains("HintText \"Stop Merkel by her assistant.\"", output);
    }

    [Fact]
    public void BuyingNoAdsNeedsAPaidPurchase()
    {
        Start();
        Assert.Contains("[Billing] buy noads: unpaid", Play("tap Donate", "tap DonateBuy"));
        Assert.Equal(0, Find<AppodealADS>().Flag);
        Assert.DoesNotContain(File.ReadAllLines(PrefsFile), l => l.StartsWith("noads"));

        // Billing stays paid until Dispose resets it. Once paid, noads=1 is saved, Play shows no
        // interstitial and Donate no longer opens its panel.
        Billing.SetPaid(true);
        Assert.Contains("[Billing] buy noads: paid", Play("tap DonateBuy"));
        Assert.Contains("noads=1", File.ReadAllLines(PrefsFile));
        Assert.DoesNotContain("show interstitial", Play("tap Back", "tap Play"));
        Assert.DoesNotContain("DonatePanel", Play("tap Back", "tap Donate", "screen"));
    }

    [Fact]
    public void OfferAppearsAfterThreeAdShowsThenEveryTwo()
    {
        Start();
        // Each tap on Play shows an ad. Shows 1 and 2 bring no offer, and show 3 does. Then show 4
        // brings none and show 5 brings it again.
        Assert.DoesNotContain("InAppPanel", Play("tap Play", "tap Back", "tap Play", "tap Back", "screen"));
        Assert.Contains("InAppPanel", Play("tap Play", "screen"));
        Assert.Contains("[Billing] buy noads: unpaid", Play("tap InAppBuy"));

        Assert.DoesNotContain("InAppPanel", Play("tap Back", "screen"));
        Assert.DoesNotContain("InAppPanel", Play("tap Back", "tap Play", "screen"));
        Assert.Contains("InAppPanel", Play("tap Back", "tap Play", "screen"));
    }

    [Fact]
    public void MenuCharactersWalkAndAnimateThenAnotherTakesOver()
    {
        Start();
        CharacterHelloController last = null;
        float lastX = 0;
        int changes = 0;
        // The loop samples for 20 seconds of game time. A character seen twice in a row must not
        // have moved back, and a new one must walk over 1.5 units within 2 seconds.
        for (int i = 0; i < 40; i++)
        {
            CharacterHelloController unit = Find<CharacterHelloController>();
            Assert.True(unit != last || unit.transform.position.x >= lastX, "the same character twice in a row");
            if (unit != last && last != null)
            {
                changes++;
                float x = unit.transform.position.x;
                Play("wait 2");
                Assert.True(unit.transform.position.x > x + 1.5f);
                Assert.Contains(unit.GetComponent<Animator>().parameters, p => p.name == "StartAnim");
            }
            last = unit;
            lastX = unit.transform.position.x;
            Play("wait 0.5");
        }
        Assert.True(changes >= 4);
    }

    [Fact]
    public async Task AMenuWithOneCharacterWalksItAgain()
    {
        // Replaces the menu scene with one character, two points and a start point at x = -3, so
        // that character has to be reused.
        EngineHost.RegisterScene("menu", () => SceneTable.Build(new[]
        {
            "Characters: MenuCharacterCreator _prefabs=Solo _points=0:0,3:0 _startPoint=-3:0",
            "*Solo: Animator; CharacterHelloController",
        }));
        SceneManager.LoadSceneAsync("menu", LoadSceneMode.Additive);
        Play("wait 4");
        Transform unit = Find<CharacterHelloController>().transform;
        Assert.True(unit.position.x > -1);

        // Play runs on a worker task raced against a 10-second delay, so a wait that never returns
        // fails the test instead of hanging the run. Afterwards the character is back near its
        // start.
        Task next = Task.Run(() => Play("wait 0.2"));
        Assert.Same(next, await Task.WhenAny(next, Task.Delay(10000)));
        Assert.True(unit.position.x < -2.5f);
    }

    [Fact]
    public void ShareSendsTheStoreLinkAndRateOpensTheMarket()
    {
        Start();
        string output = Play("tap Share", "tap Rate");
        Assert.Contains("[Android] android.content.Intent.putExtra(EXTRA_TEXT, https://play.google.com/store/apps/details?id=" + Application.identifier + ")", output);
        Assert.Contains("[Android] currentActivity.startActivity(createChooser)", output);
        Assert.Contains("[OpenURL] market://details?id=" + Application.identifier, output);
    }

    [Fact]
    public void ShiningPingPongsAndBlinkingRunsTwoCyclesForever()
    {
        Start();
        Play("tap Donate", "wait 0.02");
        Transform shine = Program.Find("ShineSprite(Clone)", 1).transform;
        Image label = Program.Find("BuyLabel", 1).GetComponent<Image>();
        float[] alphas = new float[14];
        for (int i = 0; i < alphas.Length; i++)
        {
            alphas[i] = label.color.a;
            if (i == 3) Assert.Equal(50, shine.localPosition.x, 1.5);
            if (i == 3) Assert.Equal(50, shine.localPosition.y, 1.5);
            if (i == 6) Assert.Equal(-50, shine.localPosition.x, 1.5);
            if (i == 6) Assert.Equal(-50, shine.localPosition.y, 1.5);
            Play("wait 1");
        }
        // Alpha is sampled once a second. It is 1 at 0 s, 0.2 at 3 s and 1 at 6 s, then alternates
        // every second up to 10 s, and is 0.2 again at 13 s.
        Assert.Equal(new[] { 1, 0.2, 1, 0.2, 1, 0.2, 1 }, new[] { 0, 3, 6, 7, 8, 9, 10 }.Select(i => Math.Round(alphas[i], 1)));
        Assert.Equal(0.2, Math.Round(alphas[13], 1));
    }
}
