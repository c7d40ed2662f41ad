using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test loads the example's scene and runs it through the engine stand-in's frame loop, reading
/// the events from what the stand-ins print. They share the engine's static state, so they stay in
/// this one class, which xunit runs one test after another.
/// </summary>
public class EventManagerTests
{
    /// <summary>
    /// xunit creates a new instance for each test, so each writer holds only that test's printed
    /// lines.
    /// </summary>
    private readonly StringWriter output = new StringWriter();

    public EventManagerTests()
    {
        // With the file gone every key reads as 0 and HasKey is false, so prefs a test sets before
        // calling Start are the only saved state.
        File.Delete("PlayerPrefs.txt");
        Console.SetOut(output);
    }

    /// <summary>
    /// Runs one frame so each behaviour's Start has run before the test presses buttons; calling it
    /// again drops the earlier scene's behaviours and coroutines, but not the prefs file.
    /// </summary>
    private static Scene Start(params string[] worlds)
    {
        Scene scene = new Scene("L1", worlds);
        Engine.Frame();
        return scene;
    }

    private string[] Printed()
    {
        return output.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
    }

    private string[] Unlocked()
    {
        // 18 is the length of "UnlockAchievement ", so each result is the bare id, in print order.
        return Printed().Where(line => line.StartsWith("UnlockAchievement ")).Select(line => line.Substring(18)).ToArray();
    }

    [Fact]
    public void StatsScreenShowsSavedCountersEachSecondAndSavesThemBack()
    {
        PlayerPrefs.SetInt("retries", 7);
        PlayerPrefs.SetInt("rebounds", 120);
        PlayerPrefs.SetFloat("timePlayed", 5430);
        // Normal progress 60, 30, 0 and hard 10 make 100, with three skipped levels, so the test
        // expects 97 finished and 3 skipped out of 360, six worlds of 60.
        Scene scene = Start("60:5,20", "30", "0", "10:4");
        // One frame has already run, yet the text is still unset until later frames fill it.
        Assert.Null(scene.Stats["retries"].text);

        // At 1/64 of a second a frame, this is 64 frames.
        Engine.Run(1);

        Assert.Equal(new[] { "7", "120", "0", "0", "90", "97|360", "3|360" }, scene.Stats.Values.Select(stat => stat.text));
        Assert.True(PlayerPrefs.HasKey("balls"));
        Assert.True(PlayerPrefs.GetFloat("timePlayed") > 5430);
        Assert.Equal(new[] { "100_rebounds", "90_times" }, Unlocked());
    }

    [Fact]
    public void LevelTimeGrowsOnlyWhileCountingAndPlayTimeAlways()
    {
        Scene scene = Start();
        scene.Events.OnStartLevel();
        Engine.Run(3);
        scene.Events.OnQuitLevel();
        Engine.Run(2);
        scene.Events.PassLevel();

        Assert.Contains("GameAnalytics.NewDesignEvent Quit:Time:L1 3", Printed());
        Assert.Contains("GameAnalytics.NewDesignEvent Time:L1 0", Printed());
        // Play time takes in both the 3 and the 2 seconds; the range leaves room for the frame run
        // in Start.
        Assert.InRange(PlayerPrefs.GetFloat("timePlayed"), 5, 5.1);
    }

    [Fact]
    public void DoubleTapsCountToSixteenThenSetTapsDone()
    {
        Scene scene = Start();
        for (int i = 0; i < 15; i++)
        {
            scene.Events.OnDT();
        }
        // The count survives the new scene because it is kept in PlayerPrefs, not in the dropped
        // behaviours.
        scene = Start();
        Assert.False(scene.Transition.TapsDone);

        scene.Events.OnDT();
        Assert.Equal(16, PlayerPrefs.GetInt("dt"));
        Assert.False(scene.Transition.TapsDone);
        scene.Events.OnDT();
        // The seventeenth tap leaves the count at 16 and sets the flag instead.
        Assert.Equal(16, PlayerPrefs.GetInt("dt"));
        Assert.True(scene.Transition.TapsDone);

        // A scene loaded after the count is saved starts with the flag already set.
        Assert.True(Start().Transition.TapsDone);
    }

    [Fact]
    public void AllLevelsDoneUnlocksEveryLevelAchievement()
    {
        Start("60", "60", "60", "60", "60", "60").Events.CheckLvlAchievements();

        Assert.Equal(new[] { "1_chap", "1_world", "2_world", "3_world", "1_h_world", "2_h_world", "3_h_world", "all_nrml_worlds", "all_hard_worlds", "all_levels" }, Unlocked());
        Assert.Contains("GameAnalytics.NewDesignEvent GameProgression:3_world:0", Printed());
        // 0.015625 is 1/64, the length of one frame, and Start has run one frame since the prefs
        // were cleared.
        Assert.Contains("GameAnalytics.NewDesignEvent GameProgression:all_levels:0.015625", Printed());
    }

    [Fact]
    public void ThirdWorldNotDoneKeepsItsAchievementsLocked()
    {
        // The third normal world stops at 59 and the third hard world still has skipped level 45,
        // so neither third world nor the all-world achievements unlock.
        Start("60", "60", "59", "60", "60", "60:45").Events.CheckLvlAchievements();

        Assert.Equal(new[] { "1_chap", "1_world", "2_world", "1_h_world", "2_h_world" }, Unlocked());
    }

    [Theory]
    [InlineData("12:13,30", true)]
    [InlineData("20:30,12", false)]
    [InlineData("11", false)]
    public void FirstChapterNeedsTwelveLevelsAndNoneOfThemSkipped(string world, bool unlocked)
    {
        // Skipped 13 and 30 lie past the first twelve, a skipped 12 blocks the chapter, and
        // progress 11 falls short.
        Start(world).Events.CheckLvlAchievements();

        Assert.Equal(unlocked, Unlocked().Contains("1_chap"));
    }

    [Fact]
    public void CounterAchievementsUnlockEveryTierReachedOrWithSafeOnlyTheHighest()
    {
        PlayerPrefs.SetInt("rebounds", 500);
        PlayerPrefs.SetInt("slowMoV", 50);
        PlayerPrefs.SetInt("portals", 10);
        PlayerPrefs.SetInt("multiB", 100);
        PlayerPrefs.SetInt("balls", 250);
        PlayerPrefs.SetInt("retries", 50);
        PlayerPrefs.SetInt("shapes", 250);
        PlayerPrefs.SetFloat("timePlayed", 2700);
        EventManager events = Start().Events;

        // The first pass, with safe false, unlocks every tier each counter reaches; the second,
        // with safe true, only its highest.
        foreach (bool safe in new[] { false, true })
        {
            events.CheckReboundsAchievements(safe);
            events.CheckSlowMoAchievements(safe);
            events.CheckPortalsAchievements(safe);
            events.CheckMultiBallsAchievements(safe);
            events.CheckBallsAchievements(safe);
            events.CheckRetriesAchievements(safe);
            events.ChecShapesAchievements(safe);
            events.CheckTimeAchievements(safe);
        }

        Assert.Equal(new[]
        {
            "10_rebounds", "100_rebounds", "500_rebounds", "10_slowmo", "50_slowmo", "10_portals", "25_multiballs", "100_multiballs",
            "250_balls", "10_retries", "50_retries", "50_shapes", "250_shapes", "10_times", "45_times",
            "500_rebounds", "50_slowmo", "10_portals", "100_multiballs", "250_balls", "50_retries", "250_shapes", "45_times"
        }, Unlocked());
    }

    [Fact]
    public void SubmittedRateIsSentThenStarsResetAndButtonHides()
    {
        Scene scene = Start();
        scene.Events.ChangeRate();
        scene.Events.UpdateRateDisplay(2);
        Assert.False(scene.Events.WanaRate);
        Assert.Equal("Y Y N N N", scene.Stars);

        scene.Events.SubmitRate();

        // Only these two lines are printed, so changing and showing the rate sends nothing.
        Assert.Equal(new[] { "GameAnalytics.NewDesignEvent Levels:L1:Rating 2", "GameAnalytics.NewDesignEvent Rating:L1 2" }, Printed());
        Assert.Equal("Y Y Y N N", scene.Stars);
        Assert.False(scene.Events.btn.activeSelf);
    }

    [Fact]
    public void LevelEventsCarryTimeAndRetriesThenClearThem()
    {
        Scene scene = Start();
        scene.Events.OnStartLevel();
        scene.Events.Retries = 2;
        Engine.Run(3);
        scene.Events.PassLevel();
        Engine.Run(1);
        scene.Events.OnQuitLevel();
        scene.Events.OnSkip("L7");

        // Quit reports 1 second and 0 retries, so the pass cleared both and time counted on until
        // the quit.
        Assert.Equal(new[]
        {
            "Levels:L1:Time 3", "Time:L1 3", "Levels:L1:Retries 2", "Retries:L1 2",
            "Levels:L1:Quit", "Quit:L1", "Levels:L1:Quit:Time 1", "Quit:Time:L1 1", "Levels:L1:Quit:Retries 0", "Quit:Retries:L1 0",
            "Levels:L1:QuitTime 1", "QuitTime:L1 1", "Levels:L1:QuitRetries 0", "QuitRetries:L1 0", "Skip:L7:0"
        }, Printed().Where(line => line.StartsWith("GameAnalytics.")).Select(line => line.Substring(29)));
        Assert.Contains("Analytics.CustomEvent Level Finished name=L1 retries=2 time=3", Printed());
        Assert.False(scene.Events.OnTimeCounting);
    }

    [Fact]
    public void ShopAndAdsEventsAreSent()
    {
        Scene scene = Start();
        scene.Events.Purchase();
        scene.Events.OnMoneyFlow("Coins:In");
        scene.Events.IssueWithAds();

        // The same purchase goes out as 1.36 to Unity Analytics and as 136 to GameAnalytics.
        Assert.Equal(new[]
        {
            "Analytics.Transaction Premium 1.36 USD", "GameAnalytics.NewBusinessEvent USD 136 Premium 1 Cart type",
            "GameAnalytics.NewDesignEvent MoneyFlow:Coins:In", "GameAnalytics.NewDesignEvent IssueWithAds:" + Environment.MachineName
        }, Printed());
    }

    [Fact]
    public void ReportPanelOpensAndClosesAndReportCarriesLevelAndMessage()
    {
        Scene scene = Start();
        scene.Events.OnPressReportBtn();
        Assert.True(scene.Events.ReportPanel.activeSelf);
        scene.Events.OnCloseReport();
        Assert.False(scene.Events.ReportPanel.activeSelf);
        scene.Events.OnPressReportBtn();
        scene.Events.OnReport("Stuck");

        Assert.False(scene.Events.ReportPanel.activeSelf);
        // Closing the panel prints nothing; the report sends its message as the event name.
        Assert.Equal(new[]
        {
            "Levels:L1:OnPressedReport", "OnPressedReport:L1", "Levels:L1:OnPressedReport", "OnPressedReport:L1", "Levels:L1:Stuck", "Stuck:L1"
        }, Printed().Select(line => line.Substring(29)));
    }
}
