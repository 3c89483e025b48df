/*
 * Drives levels 3 to 9 through scripted commands passed to Play: taps, swipes, waits in seconds,
 * and anim lines that name an object and an event. Each Play returns the log text for those
 * commands, and tests check it for audio, ad, screen and outcome lines. Level state carries over
 * between Play calls within a test, so a later call goes on from where the earlier one stopped.
 */
using System.Text.RegularExpressions;
using calvolor.services;
using Xunit;

/// <summary>Each level's win from the start, then the rules its ways to lose rest on.</summary>
public class LevelTests : GameTest
{
    [Fact]
    public void Level3IsWonByCallingPutAndNextOpensLevel4AfterABanner()
    {
        StartLevel(3);
        // The anim step names Trump and SoundTrumpSmile, and the next assertion expects the
        // matching acTrumpSmile play line in this same output.
        string output = Play("tap Phone", "wait 1", "tap Hil", "wait 3", "anim Trump SoundTrumpSmile", "tap Put", "wait 3");
        Assert.Contains("[Audio] play acTrumpSmile", output);
        AssertWon(output, 3);

        // This output holds only what follows the win, so the banner and the L_04 header both come
        // from the Next transition.
        output = Play("tap Next", "wait 2", "screen");
        Assert.Contains("[Appodeal] show banner bottom", output);
        Assert.Contains("== L_04", output);
    }

    [Fact]
    public void Level3LosesOnTheThirdCallToOneCallee()
    {
        StartLevel(3);
        // Two calls each to Hil and Bay do not end the level, so the defeat below comes only from
        // the third Bay call.
        string output = Play("tap Phone", "wait 1", "tap Hil", "wait 3", "tap Hil", "wait 3", "tap Bay", "wait 3", "tap Bay", "wait 3");
        Assert.DoesNotContain("Defeat", output);
        AssertLost(Play("tap Bay", "wait 4.6"));
    }

    [Fact]
    public void Level4IsWonByStoppingMerkelChargingTheHelpmanAndTapping()
    {
        StartLevel(4);
        // Merkel is tapped, stopped, charged by the Helpman swipe and its HCharge event, then
        // tapped again; the 2.1 s wait covers the outcome delay.
        string output = Play("tap Merkel", "wait 2", "tap Merkel", "wait 2.5", "swipe Helpman", "wait 1.5", "anim Helpman PlaySoundHCharge", "tap Merkel", "wait 2.1");
        Assert.Contains("[Audio] play acHCharge", output);
        AssertWon(output, 4);
    }

    [Fact]
    public void Level4SendsMerkelOutOnATapWhileSheWaitsUnchargedOrOnNoTapBeforeTheStopCheck()
    {
        StartLevel(4);
        // First losing path: a third tap while Merkel waits and no charge has happened.
        AssertLost(Play("tap Merkel", "wait 2", "tap Merkel", "wait 2.5", "tap Merkel", "wait 2.1"));

        // Retry restarts the level, and the 2 s wait comes before the next taps.
        Play("tap Retry", "wait 2");
        // Second losing path: after one tap, 3.1 s passes with no defeat, and only the further 2.1
        // s brings it.
        string output = Play("tap Merkel", "wait 3.1");
        Assert.DoesNotContain("Defeat", output);
        AssertLost(Play("wait 2.1"));
    }

    [Fact]
    public void Level4ChargeEndingAfterMerkelGoesOutLeavesTheTapsOff()
    {
        StartLevel(4);
        // Waiting 4.5 s instead of 2.5 s puts the swipe after Merkel goes out, so a Charge line
        // appears but the later tap cannot win.
        string output = Play("tap Merkel", "wait 2", "tap Merkel", "wait 4.5", "swipe Helpman", "wait 1.1", "tap Merkel", "wait 2.1");
        Assert.Contains("Charge", output);
        Assert.DoesNotContain("Victory", output);
        AssertLost(output);
    }

    [Fact]
    public void Level5IsWonByPuttingMedvToSleepThenTurningTheLight()
    {
        StartLevel(5);
        // The Mp3 swipe comes before the Light swipe; the reverse order is the loss checked next.
        string output = Play("swipe Mp3", "wait 2", "swipe Light", "anim Medv Win", "wait 2.1");
        Assert.Contains("[Audio] play win", output);
        AssertWon(output, 5);
    }

    [Fact]
    public void Level5LosesOnALightSwipeWhileMedvIsAwake()
    {
        StartLevel(5);
        AssertLost(Play("swipe Light", "wait 1.1"));
    }

    [Fact]
    public void Level6IsWonBySpoonFoodThenSpoonToJustin()
    {
        StartLevel(6);
        string output = Play("tap Spoon", "wait 1", "swipe Food", "wait 1", "anim Dinner Eating", "swipe Spoon", "wait 2.1");
        Assert.Contains("[Audio] play eating", output);
        AssertWon(output, 6);
    }

    [Fact]
    public void Level6LosesOnAFoodTapBeforeTheSpoon()
    {
        StartLevel(6);
        // Two Food taps still produce exactly one Defeat line.
        string output = Play("tap Food", "tap Food", "wait 2.1");
        AssertLost(output);
        Assert.Single(Regex.Matches(output, "Defeat!"));
    }

    [Fact]
    public void Level6SpoonAndFoodMovesOutOfOrderDoNothing()
    {
        StartLevel(6);
        Assert.DoesNotContain("Victory", Play("swipe Spoon", "wait 2.1", "swipe Food", "wait 1.1", "swipe Spoon", "wait 2.1"));
        // Index 5 is level 6, which stays Opened because it was not completed.
        Assert.Equal(LevelStatus.Opened, Statuses[5]);
    }

    [Fact]
    public void Level7IsWonByDroppingThePosterBeforeTheTimer()
    {
        StartLevel(7);
        string output = Play("swipe PosterRolled", "anim Visitor SoundPoster", "wait 10.5");
        Assert.Contains("[Audio] play poster", output);
        AssertWon(output, 7);
    }

    [Fact]
    public void Level7DropAfterTheTimerDoesNothing()
    {
        StartLevel(7);
        // At 8.5 s the drop comes too late, so PosterRolled is still on screen and the level is
        // lost 2 s later.
        Play("wait 8.5", "swipe PosterRolled");
        Assert.Contains("PosterRolled", Screen());
        AssertLost(Play("wait 2"));
    }

    [Fact]
    public void Level8IsWonByBushsSignThenArnold()
    {
        StartLevel(8);
        // Arnold is tapped twice, yet the win is reported once.
        string output = Play("swipe Bush", "wait 1", "tap Bush", "wait 1", "tap Arnold", "tap Arnold", "anim Arnold SoundI_llBeBack", "wait 2.1");
        Assert.Contains("[Audio] play illBeBack", output);
        AssertWon(output, 8);
        Assert.Single(Regex.Matches(output, "Victory!"));
    }

    [Fact]
    public void Level8LosesOnTheThirdWastedTap()
    {
        StartLevel(8);
        // Without the swipe, Bush taps are wasted, and two of them do not lose.
        Assert.DoesNotContain("Defeat", Play("tap Bush", "wait 1", "tap Bush", "wait 1"));
        AssertLost(Play("tap Bush", "wait 2.1"));
    }

    [Fact]
    public void Level9IsWonByTwoPushesAndStopsItsSpeechWhenUnloaded()
    {
        StartLevel(9);
        // Two Reporter1 swipes after the tap make the win; the test name counts them as two
        // pushes.
        string output = Play("tap Reporter1", "wait 1", "swipe Reporter1", "wait 1.1", "swipe Reporter1", "anim Hall SoundBushSpeech", "anim Hall SoundMuntazarSpeech", "wait 2.1");
        Assert.Contains("[Audio] play bushSpeech", output);
        AssertWon(output, 9);

        // Going to the menu unloads the level, which must stop both speech sounds.
        output = Play("tap Menu", "wait 2");
        Assert.Contains("[Audio] stop bushSpeech", output);
        Assert.Contains("[Audio] stop muntazarSpeech", output);
    }

    [Fact]
    public void Level9LosesOnTheSecondOtherReporterAndOnAMissedSecondPush()
    {
        StartLevel(9);
        Assert.DoesNotContain("Defeat", Play("tap Reporter2", "wait 1.1"));
        AssertLost(Play("tap Reporter3", "wait 2.1"));

        Play("tap Retry", "wait 2");
        // A single push followed by 2.9 s does not lose, and the extra 1.2 s does.
        Assert.DoesNotContain("Defeat", Play("tap Reporter1", "wait 1", "swipe Reporter1", "wait 2.9"));
        AssertLost(Play("wait 1.2"));
    }
}
