/*
 * These tests drive the game through scripted command lists passed to Play against a data folder
 * from Fresh, then check the text output and the saved prefs and progress. Each test starts from
 * its own fresh folder, except the first, which runs Play twice on one folder so the second start
 * sees what the first one stored. Most checks look for substrings in the slice that Between picks
 * out by a command marker, so a change to the output wording breaks these tests.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static Example;

/// <summary>The branches and error paths that the jobs rest on.</summary>
public class Rules
{
    [Fact]
    public void SlowDeviceDropsFeaturesInTurnAndTheSecondStartLoadsThemAndTheProgress()
    {
        string data = Fresh();
        string first = Play(data, "fps 10", "wait 9");
        // Each marker maps to its first index in the output. The next line requires those indices
        // to be in ascending order, so the fallbacks must show up in exactly this order.
        int[] steps = new[] { "SOFT_PARTICLES", "ANTIALIASING", "COLOR_CORRECTION", "quality level 3", "CHECKED" }.Select(s => first.IndexOf(s)).ToArray();
        Assert.Equal(steps.OrderBy(i => i), steps);
        // Ordering alone would accept missing markers, because several -1 values at the front
        // still sort cleanly, so absence is ruled out separately.
        Assert.DoesNotContain(-1, steps);
        Assert.Contains("EvaluationCamera depth texture None", first);
        Assert.Contains("PerformanceConfig=8", Prefs(data));
        Assert.Equal(3, Progress(data)[0]);

        // Reuses the same folder, so this start should load the stored config and progress instead
        // of measuring again or showing a fresh menu.
        string second = Play(data, "wait 4", "tap Play", "wait 0.1", "tap Level1", "wait 0.2");
        Assert.DoesNotContain("quality level", second);
        Assert.DoesNotContain("SOFT_PARTICLES", second);
        string menu = Between(second, "wait 4");
        Assert.Contains("Stars \"3\"", menu);
        Assert.DoesNotContain("BonusPanel", menu);
        string level = Between(second, "wait 0.2");
        Assert.Contains("Main Camera (ColorCorrectionCurves off) depth texture None", level);
        Assert.DoesNotContain("Vignette", level);
        Assert.DoesNotContain("Skidmarks", level);
        Assert.DoesNotContain("Trees", level);
    }

    [Fact]
    public void TruncatedProgressFileGivesEmptyProgress()
    {
        string data = Fresh();
        // Six raw bytes stand in for the progress file. The run must treat the file as unreadable
        // and end with the default progress rather than failing.
        File.WriteAllBytes(Path.Combine(data, "playerProgress.dat"), new byte[] { 7, 0, 0, 0, 1, 0 });
        Play(data, "wait 5");
        Assert.Equal(new[] { 3, 0 }, Progress(data));
    }

    [Fact]
    public void StagesOpenWithTheirStarsAndLevelsAfterAStarredOne()
    {
        string data = Fresh();
        WriteProgress(data, 10, (0, 1));
        // Taps the stage's level after opening the level list. Only the output after that tap is
        // expected to reach loading.
        string output = Play(data, "wait 5", "tap Play", "wait 0.1", "tap Level11");
        string opened = Between(output, "wait 0.1");
        Assert.Contains("- HighwayBlocker", opened);
        Assert.Contains("Level1Star1 RGBA(1.00, 0.80, 0.00, 1.00)", opened);
        Assert.DoesNotContain("Level1Star2", opened);
        Assert.Contains("Level2Label \"2\"", opened);
        Assert.Contains("Level3Label (text hidden)", opened);
        Assert.Contains("  Loading", Between(output, "tap Level11"));
    }

    [Fact]
    public void CheckPointsPenaliseTheWrongPartAndHoldUntilTheCarHasStoppedLongEnoughAndConesOnce()
    {
        // The timer assertions below trace each penalty adding five seconds: 5 after the rear-part
        // miss, 10 after the side miss and 15 after the first cone. A one-second stay only flashes
        // STOP, while the 1.5-second stay moves the counter to 4 / 5. The second cone hit must not
        // play the fail sound.
        string output = Play(Fresh(), ToLevelOne, ToGo, "hit CheckPoint1 Front", "hit CheckPoint2 Front", "hit CheckPoint3 Rare",
            "stay CheckPoint4 Front 1", "stay CheckPoint4 Front 1.5", "hit Cone Front", "hit Cone Rare");
        string rear = Between(output, "hit CheckPoint2 Front");
        Assert.Contains("FlashText \"PENALTY!\\nPass with rear!\"", rear);
        Assert.Contains("audio FX: CheckPointFail", rear);
        Assert.Contains("CheckPointCounter \"2 / 5\"", rear);
        Assert.Matches("Timer \"Timer: 5\\.", rear);
        string side = Between(output, "hit CheckPoint3 Rare");
        Assert.Contains("FlashText \"PENALTY!\\nPass with Side!\"", side);
        Assert.Matches("Timer \"Timer: 10\\.", side);
        string stop = Between(output, "stay CheckPoint4 Front 1");
        Assert.Contains("FlashText \"STOP!\"", stop);
        Assert.DoesNotContain("CheckPointCounter", stop);
        string held = Between(output, "stay CheckPoint4 Front 1.5");
        Assert.Contains("CheckPointCounter \"4 / 5\"", held);
        Assert.DoesNotContain("CheckPointWait", held);
        string cone = Between(output, "hit Cone Front");
        Assert.Contains("FlashText \"PENALTY!\"", cone);
        Assert.Matches("Timer \"Timer: 15\\.", cone);
        Assert.DoesNotContain("CheckPointFail", Between(output, "hit Cone Rare"));
    }

    [Fact]
    public void NextIsNotOfferedWithNoStarNorAfterTheTenthLevelOfAStage()
    {
        // Stopping after four drive steps and waiting 60 before the last checkpoint yields zero
        // stars, so only Replay should be offered.
        string late = Play(Fresh(), ToLevelOne, ToGo, Drive.Take(4).ToArray(), "wait 60", "hit CheckPoint5 Front", "wait 2.1");
        string failed = Between(late, "wait 2.1");
        Assert.DoesNotContain("Next", failed);
        Assert.Contains("Replay RGBA", failed);
        Assert.Contains("analytics levelOver levelID=0, stars=0", failed);
        Assert.Contains("GoogleAnalytics: screen Level0failed", failed);

        string data = Fresh();
        WriteProgress(data, 1, (8, 1));
        // A full drive on the tenth level scores three stars, yet no Next button may follow it.
        string tenth = Play(data, "wait 5", "tap Play", "wait 0.1", "tap Level10", "wait 0.2", ToGo, Drive, "wait 2.1", "wait 4");
        string results = Between(tenth, "wait 4");
        Assert.Contains("analytics levelOver levelID=9, stars=3", results);
        Assert.DoesNotContain("Next", results);
    }

    [Fact]
    public void EveryThirdRestartShowsAnInterstitial()
    {
        string[] restart = { "tap Pause", "tap Restart", "wait 0.3" };
        string output = Play(Fresh(), ToLevelOne, restart, restart, restart);
        // Three restart cycles must produce exactly two interstitials, and the final one must come
        // after the last Restart tap.
        Assert.Equal(2, Regex.Matches(output, "AdMob: show interstitial").Count);
        Assert.True(output.LastIndexOf("> tap Restart") < output.LastIndexOf("AdMob: show interstitial"));
    }
}
