/*
 * Checks the example end to end. Most tests start it in a process of its own on a fresh data
 * folder with Play, type a script of commands, then cut what it printed into slices between
 * command echoes with Between and assert on them, on PlayerPrefs.txt and on playerProgress.dat. A
 * folder can be reused across Play calls or seeded with WriteProgress first, so saved settings and
 * progress carry into the run. The last test instead builds objects in this process and steps
 * Engine.Frame by hand.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;
using static Example;

/// <summary>One test a job of the started example.</summary>
public class Jobs
{
    [Fact]
    public void StartUpMeasuresTheDeviceSavesTheSettingsAndOpensTheMenu()
    {
        string data = Fresh();
        string output = Play(data, "wait 1", "wait 3");
        // With no end named, the slice runs from the echo of "wait 1" to the next echo of any
        // command, here "wait 3".
        string filling = Between(output, "wait 1");
        Assert.Contains("ProgressBar slider 0.33", filling);
        Assert.Contains("ConfigMessage", filling);
        Assert.Contains("PerformanceConfig=15", Prefs(data));
        Assert.Contains("  Play", Between(output, "wait 3"));
        // The second run reuses the same folder, so the saved setting must be applied before
        // anything else is printed: the stub's quality level starts at 3, and one IncreaseLevel
        // prints level 4.
        Assert.StartsWith("Increasing quality level\nquality level 4\n", Play(data, "wait 1"));
    }

    [Fact]
    public void MainMenuGivesTheDailyBonusOpensStorePagesAndPlaysIntoTheLevelSelector()
    {
        string data = Fresh();
        string output = Play(data, "wait 4", "wait 2", "tap MoreGames", "tap RateUs", "tap Play", "wait 0.1");
        Assert.Contains("BonusText \"Daily bonus: 3 stars!\"", Between(output, "wait 4"));
        string menu = Between(output, "wait 4", "tap Play");
        Assert.Equal(3, Progress(data)[0]);
        // LastIndexOf takes the final Stars line of the menu slice, so a value printed before the
        // bonus was added cannot make this pass.
        Assert.Equal("Stars \"3\"", menu.Substring(menu.LastIndexOf("Stars \"")).Split('\n')[0]);
        Assert.Contains("open URL https://play.google.com/store/apps/developer", Between(output, "tap MoreGames"));
        Assert.Contains("open URL https://play.google.com/store/apps/details", Between(output, "tap RateUs"));
        string play = Between(output, "tap Play");
        Assert.Contains("audio FX: Click", play);
        Assert.Contains("audio Music: play Theme", play);
        Assert.Contains("Headline \"Stage: City\"", Between(output, "wait 0.1"));
    }

    [Fact]
    public void LevelSelectorSlidesStagesKeepsShutOnesShutAndLoadsALevelThroughTheLoader()
    {
        string output = Play(Fresh(), "wait 4", "tap Play", "wait 0.1", "tap Right", "wait 1", "tap Level11", "tap Left", "tap Level2", "tap Level1", "wait 0.2");
        string opened = Between(output, "wait 0.1");
        Assert.Contains("Level1Label \"1\"", opened);
        Assert.Contains("- Level1Lock", opened);
        Assert.Contains("Level2Label (text hidden)", opened);
        Assert.Contains("HighwayBlockerText \"You need at least '10 STARS' to play this stage\"", opened);
        string right = Between(output, "tap Right");
        Assert.Contains("Headline \"Stage: Highway\"", right);
        Assert.Contains("Main Camera depth texture None at (", right);
        Assert.Contains("- Right", right);
        Assert.Contains("Left RGBA", Between(output, "wait 1"));
        Assert.Contains("Level11 is covered by HighwayBlocker", output);
        // Level2 shows a hidden label, so tapping it must start no loading. Its slice ends at the
        // echo of "tap Level1".
        Assert.DoesNotContain("Loading", Between(output, "tap Level2"));
        // The search text ends in a newline, so "tap Level1" does not match the earlier echo of
        // "tap Level11".
        Assert.Contains("  Loading", Between(output, "tap Level1"));
        string level = Between(output, "wait 0.2");
        Assert.Contains("AdMob: show interstitial", level);
        Assert.Contains("CheckPoint1 at", level);
    }

    [Fact]
    public void ALevelBriefsCountsDownAndRunsThroughItsCheckPointsToTheFinish()
    {
        // Play flattens the shared command arrays, so ToLevelOne, ToGo and Drive run in that order
        // before the two waits.
        string output = Play(Fresh(), ToLevelOne, ToGo, Drive, "wait 1.9", "wait 0.3");
        Assert.Contains("MessageText \"Level 1: drive through every check point.", Between(output, "wait 0.2"));
        Assert.Contains("CountDown \"3\"", Between(output, "tap OK"));
        string go = Between(output, "wait 3.1");
        Assert.Contains("audio FX: Go", go);
        Assert.Contains("Timer \"Timer: 0.1", go);
        string first = Between(output, "hit CheckPoint1 Front");
        Assert.Contains("CheckPointCounter \"1 / 5\"", first);
        Assert.Contains("CheckPoint2 at (10.00, 0.00, 40.00) facing (-0.45, 0.00, 0.89)", first);
        Assert.Contains("- CheckPoint1Sparks", first);
        // The end command limits this slice to the hits on check points 2 and 3, each made with
        // the part Drive names, so neither may print a penalty.
        Assert.DoesNotContain("PENALTY", Between(output, "hit CheckPoint2 Rare", "stay CheckPoint4 Front 2.5"));
        string hold = Between(output, "stay CheckPoint4 Front 2.5");
        Assert.Contains("FlashText \"STOP!\"", hold);
        Assert.Contains("CheckPointCounter \"4 / 5\"", hold);
        Assert.DoesNotContain("CheckPoint5Arrow", output);
        Assert.Contains("CheckPointCounter \"5 / 5\"", Between(output, "hit CheckPoint5 Front"));
        Assert.DoesNotContain("Timer", Between(output, "wait 1.9"));
        Assert.Contains("  FinishScreen", Between(output, "wait 0.3"));
    }

    [Fact]
    public void ControlsMoveTheCarsInputsOnlyOnceItGoesAndTheChosenOneIsKept()
    {
        string data = Fresh();
        // Gas is pressed before the countdown and held through ToGo, so the car's input can be
        // compared before and after Go.
        string output = Play(data, ToLevelOne, "press Gas", "wait 0.5", ToGo, "release Gas", "press Break", "wait 0.1", "release Break",
            "press HandBreak", "wait 0.1", "release HandBreak", "press SteerRight", "wait 0.2", "release SteerRight",
            "tap Pause", "tap ShowOptions", "tap TiltToggle", "tilt 0.5 0 -0.866", "wait 0.3", "tap Restart", "wait 0.4");
        // The slice from the press to the tap on OK may show no Car steer line, so input before Go
        // reaches the car not at all.
        Assert.DoesNotContain("Car steer", Between(output, "press Gas", "tap OK"));
        Assert.Contains("throttle 1.00", Between(output, "wait 3.1"));
        Assert.Contains("brake 1.00", Between(output, "press Break", "release Break"));
        Assert.Contains("handbrake 1.00", Between(output, "press HandBreak", "release HandBreak"));
        // After 0.2 seconds on the right arrow, the steer must lie between 0.5 and just under 1,
        // not at full right.
        Assert.Matches(@"Car steer 0\.[5-9]", Between(output, "press SteerRight", "release SteerRight"));
        Assert.Contains("- ArrowButtons", Between(output, "tap TiltToggle"));
        // The tilt (0.5, 0, -0.866) is (sin 30°, 0, -cos 30°), a 30-degree side tilt from lying
        // face up, and it must give full steering.
        Assert.Contains("Car steer 1.00", Between(output, "tilt 0.5 0 -0.866", "tap Restart"));
        Assert.Contains("ControlConfig=2", Prefs(data));
        string again = Between(output, "wait 0.4");
        Assert.Contains("TiltSteering", again);
        Assert.DoesNotContain("ArrowButtons", again);
    }

    [Fact]
    public void InALevelThePauseScreenPausesResumesAndLeads()
    {
        string output = Play(Fresh(), ToLevelOne, ToGo, "tap Pause", "wait 1", "focus off", "focus on", "wait 1.5", "tap Resume", "wait 0.5",
            "tap Pause", "tap ShowOptions", "tap HideOptions", "tap Restart", "wait 0.3", "tap Pause", "tap PauseMenu", "wait 0.15",
            "tap Play", "wait 0.12", "tap Level1", "wait 0.25", "tap Pause", "tap PauseLevels", "wait 0.11", "tap Right", "wait 1.2");
        Assert.Contains("  PauseScreen", Between(output, "tap Pause"));
        // Neither the wait nor losing and regaining focus may start the timer again while the game
        // is paused.
        Assert.DoesNotContain("Timer", Between(output, "wait 1", "tap Resume"));
        Assert.Contains("Timer", Between(output, "wait 0.5"));
        Assert.Contains("ArrowsToggle [on]", Between(output, "tap ShowOptions"));
        Assert.Contains("- OptionsScreen", Between(output, "tap HideOptions"));
        string restart = Between(output, "tap Restart", "tap PauseMenu");
        Assert.Contains("MessageText", restart);
        // The end search starts after "tap PauseMenu", so it stops at the later "tap Play", not at
        // the one in ToLevelOne.
        Assert.Contains("  Play", Between(output, "tap PauseMenu", "tap Play"));
        Assert.Contains("Headline \"Stage: City\"", Between(output, "tap PauseLevels", "tap Right"));
        Assert.Contains("Left RGBA", Between(output, "wait 1.2"));
    }

    [Fact]
    public void FinishShowsTheTimeShinesTheStarsAndSavesWhatBettersTheBest()
    {
        string data = Fresh();
        // Seeds the file as total 2, one level record, then level 0 with 2 stars: the same int
        // layout that Progress reads back.
        WriteProgress(data, 2, (0, 2));
        string output = Play(data, ToLevelOne, ToGo, Drive, "wait 2.1", "wait 0.6", "wait 3.5");
        Assert.Matches("YourTime \"YOUR TIME: 2\\.\\d\\d\"", Between(output, "wait 2.1"));
        string first = Between(output, "wait 0.6");
        Assert.Contains("FinishStar1 RGBA(1.00, 0.80, 0.00, 1.00)", first);
        Assert.DoesNotContain("FinishStar3", first);
        string results = Between(output, "wait 3.5");
        Assert.Contains("FinishStar3 RGBA(1.00, 0.80, 0.00, 1.00)", results);
        Assert.Contains("Stars \"6\"", results);
        int[] progress = Progress(data);
        Assert.Equal(6, progress[0]);
        // Indices 2 and 3 are the first record's level and stars, after the total and the count,
        // so level 0 now holds 3 stars, up from the seeded 2.
        Assert.Equal(new[] { 0, 3 }, progress[2..4]);
        Assert.Contains("Next RGBA", results);
        Assert.Contains("FinishMenu RGBA", results);
        Assert.DoesNotContain("Replay", results);
        Assert.Contains("analytics levelOver levelID=0, stars=3", results);
        Assert.Contains("GoogleAnalytics: event LevelComplete Level0 3 0", results);
    }

    [Fact]
    public void ALevelAppliesTheSavedGraphicsSettingsAndShowsTheFrameRate()
    {
        string output = Play(Fresh(), ToLevelOne, "fps 30", "wait 0.5");
        string level = Between(output, "wait 0.2");
        Assert.Contains("Main Camera depth texture Depth", level);
        Assert.DoesNotContain("ColorCorrectionCurves off", level);
        Assert.Contains("  Vignette", level);
        Assert.Contains("  Trees", level);
        // At the default 60 frames per second the counter shows 59, and after "fps 30" it shows
        // 29.
        Assert.Contains("FPS \"FPS: 59\"", level);
        Assert.Contains("FPS \"FPS: 29\"", Between(output, "wait 0.5"));
    }

    /// <summary>The wheel is in no level, so it is dragged on an object of its own, in this process.</summary>
    [Fact]
    public void SteeringWheelTurnedClockwiseSteersRightAndReturnsWhenLetGo()
    {
        // Runs in the test process. The input object is made before the wheel, and each
        // Engine.Frame runs one frame of the player loop by hand.
        new GameObject("Input").AddComponent<CustomInput>();
        SteeringWheel wheel = new GameObject("Wheel").AddComponent<SteeringWheel>();
        Engine.Frame();
        wheel.OnBeginDrag(new PointerEventData());
        wheel.OnDrag(new PointerEventData { position = new Vector2(100, 0), delta = new Vector2(100, -100) });
        Engine.Frame();
        Assert.Equal(0.25f, CustomInput.GetAxis("Horizontal"), 3);
        wheel.OnEndDrag(new PointerEventData());
        Engine.Frame();
        // After the drag ends, one frame eases the axis from 0.25 to 0.2 rather than snapping it
        // to 0.
        Assert.Equal(0.2f, CustomInput.GetAxis("Horizontal"), 3);
    }
}
