/*
 * Keeps lifetime play counters (retries, rebounds, balls, shapes, portals, multi-balls, slow
 * motion, a tap count and seconds played) and reports level events to analytics. Start loads the
 * counters from PlayerPrefs, and a coroutine then writes them back and refreshes the stats text
 * once per second. Update adds unscaled time to the total play time and, while a level is being
 * timed, to a per-level timer. The check methods unlock tiered achievements through
 * UM_GameServiceManager. The level methods send GameAnalytics design events named after
 * LevelObjectsManager's current level name, then zero the per-level timer and retry count.
 */
using GameAnalyticsSDK;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;

/// <summary>
/// The counters are internal so other classes in the assembly can change them directly. A change is
/// only written to PlayerPrefs on the next one-second tick of WaitAndUpdate, so changes made less
/// than a second before the app stops can be lost.
/// </summary>
public class EventManager : Singleton<EventManager>
{
    /// <summary>
    /// These stats-screen labels are overwritten every second by WaitAndUpdate, so any text set on
    /// them elsewhere lasts at most one tick.
    /// </summary>
    [SerializeField] private Text retries;
    [SerializeField] private Text rebounds;
    [SerializeField] private Text balls;
    [SerializeField] private Text shapes;
    [SerializeField] private Text timePlayed;
    [SerializeField] private Text finishedLevels;
    [SerializeField] private Text skippedLevels;

    /// <summary>
    /// Each key is read in Start and written under the same string later, so renaming a key makes
    /// the saved value unreachable and the counter starts again from zero. The dT key is written
    /// only by OnDT, not by the per-second loop.
    /// </summary>
    private string retriesKey = "retries";
    private string reboundsKey = "rebounds";
    private string ballsKey = "balls";
    private string shapesKey = "shapes";
    private string timePlayedKey = "timePlayed";
    private string dT = "dt";
    private string multiB = "multiB";
    private string portals = "portals";
    private string slowMo = "slowMoV";

    internal int retriesV = 0;
    internal int reboundsV = 0;
    internal int ballsV = 0;
    internal int shapesV = 0;
    internal int multiBV = 0;
    internal int portalsV = 0;
    internal int slowMoV = 0;
    /// <summary>
    /// This value is in seconds and is never reset. It is displayed and compared in whole minutes
    /// through Mathf.Floor(timePlayedV / 60); for example, 2735 s gives 45.58 and floors to 45.
    /// </summary>
    private float timePlayedV = 0;
    /// <summary>
    /// This count is saved immediately inside OnDT rather than by the per-second loop.
    /// </summary>
    internal int DTV = 0;

    public string LevelName;

    /// <summary>
    /// ChangeRate flips WanaRate, and SubmitRate sets rated to true.
    /// </summary>
    public bool WanaRate = true;
    public bool rated = true;

    /// <summary>
    /// These are per-level values. Retries is sent and zeroed by PassLevel and OnQuitLevel, but
    /// nothing in this class increments it. time grows only while OnTimeCounting is true.
    /// </summary>
    public int Retries;
    private float time;
    public bool OnTimeCounting;
    public Slider slider;
    public GameObject btn;
    public GameObject ReportPanel;

    /// <summary>
    /// Y and N are the sprites for filled and empty rating images in img. rate holds the last star
    /// count passed to UpdateRateDisplay, and SubmitRate sends that value.
    /// </summary>
    public Sprite Y;
    public Sprite N;
    public int rate;
    public Image[] img;

    /// <summary>
    /// Each counter is loaded only when its key exists, so on a fresh install the zero initializers
    /// remain.
    /// </summary>
    void Start()
    {
        if (PlayerPrefs.HasKey(retriesKey))
        {
            retriesV = PlayerPrefs.GetInt(retriesKey);
        }
        if (PlayerPrefs.HasKey(reboundsKey))
        {
            reboundsV = PlayerPrefs.GetInt(reboundsKey);
        }
        if (PlayerPrefs.HasKey(ballsKey))
        {
            ballsV = PlayerPrefs.GetInt(ballsKey);
        }
        if (PlayerPrefs.HasKey(shapesKey))
        {
            shapesV = PlayerPrefs.GetInt(shapesKey);
        }
        if (PlayerPrefs.HasKey(timePlayedKey))
        {
            timePlayedV = PlayerPrefs.GetFloat(timePlayedKey);
        }
        if (PlayerPrefs.HasKey(portals))
        {
            portalsV = PlayerPrefs.GetInt(portals);
        }
        if (PlayerPrefs.HasKey(multiB))
        {
            multiBV = PlayerPrefs.GetInt(multiB);
        }
        if (PlayerPrefs.HasKey(slowMo))
        {
            slowMoV = PlayerPrefs.GetInt(slowMo);
        }
        if (PlayerPrefs.HasKey(dT))
        {
            DTV = PlayerPrefs.GetInt(dT);
            // This uses the same threshold as OnDT. Because OnDT stops incrementing once the count
            // is above 15, the stored value tops out at 16, and a saved 16 sets TapsDone as soon
            // as the app starts.
            if (DTV > 15)
            {
                TransitionManager.Instance.TapsDone = true;
            }
        }

        // The coroutine loops forever and stops only when this component or its GameObject is
        // disabled or destroyed.
        StartCoroutine(WaitAndUpdate());
    }

    /// <summary>
    /// While the count is at most 15, each call adds one, saves it and returns without setting
    /// TapsDone. Starting from 15, the first call stores 16, and the next call finds 16 &gt; 15 and
    /// sets TapsDone.
    /// </summary>
    public void OnDT()
    {
        if (DTV <= 15)
        {
            DTV += 1;
            PlayerPrefs.SetInt(dT, DTV);
            return;
        }

        Singleton<TransitionManager>.Instance.TapsDone = true;

    }

    /// <summary>
    /// WaitForSeconds uses scaled time, unlike Update, so when Time.timeScale is slowed or set to
    /// zero, the saving and display refresh slow down or pause with it.
    /// </summary>
    IEnumerator WaitAndUpdate()
    {
        while (true)
        {
            yield return new WaitForSeconds(1);
            retries.text = retriesV.ToString();
            rebounds.text = reboundsV.ToString();
            balls.text = ballsV.ToString();
            shapes.text = shapesV.ToString();
            // Time played is displayed in whole minutes, and any partial minute is dropped.
            timePlayed.text = Mathf.Floor(timePlayedV / 60).ToString();
            // The bool picks which of SaveManager's two progress counts is shown. Each count is
            // displayed followed by the literal text "|360".
            finishedLevels.text = SaveManager.Instance.ReturnLvlProg(true).ToString() + "|360";
            skippedLevels.text = SaveManager.Instance.ReturnLvlProg(false).ToString() + "|360";
            // Every counter except DTV is rewritten each second whether or not it changed.
            PlayerPrefs.SetInt(retriesKey, retriesV);
            PlayerPrefs.SetInt(reboundsKey, reboundsV);
            PlayerPrefs.SetInt(ballsKey, ballsV);
            PlayerPrefs.SetInt(shapesKey, shapesV);
            PlayerPrefs.SetInt(slowMo, slowMoV);
            PlayerPrefs.SetInt(multiB, multiBV);
            PlayerPrefs.SetInt(portals, portalsV);
            PlayerPrefs.SetFloat(timePlayedKey, timePlayedV);
            // With safe set to true, each tick unlocks only the highest rebound tier and time tier
            // that have been reached.
            CheckReboundsAchievements(true);
            CheckTimeAchievements(true);
        }
    }

    /// <summary>
    /// Unscaled delta time keeps both clocks running at real speed during slow motion or a zero
    /// time scale. The total keeps growing every frame, even outside levels.
    /// </summary>
    void Update()
    {
        if (OnTimeCounting)
        {
            time += Time.unscaledDeltaTime;
        }
        timePlayedV += Time.unscaledDeltaTime;
    }

    /// <summary>
    /// For each world index 0 to 2 in both the normal and hard sets, the world counts as complete
    /// when its old-levels list is empty and its chapter count is at least 60. Each call re-sends
    /// the unlock and the design event for every condition that is still true.
    /// </summary>
    public void CheckLvlAchievements()
    {
        if (FirstChapDone())
        {
            UM_GameServiceManager.Instance.UnlockAchievement("1_chap");
        }
        if (SaveManager.Instance.oldLevelPackages[0].Count <= 0 && SaveManager.Instance.normLvlChaptOn[0] >= 60)
        {
            UM_GameServiceManager.Instance.UnlockAchievement("1_world");
            // The per-world events append floored minutes; for example, 3725.4 s is reported as
            // 62.
            GameAnalytics.NewDesignEvent("GameProgression:1_world:" + Mathf.Floor(timePlayedV / 60).ToString());
        }
        if (SaveManager.Instance.oldLevelPackages[1].Count <= 0 && SaveManager.Instance.normLvlChaptOn[1] >= 60)
        {
            UM_GameServiceManager.Instance.UnlockAchievement("2_world");
            GameAnalytics.NewDesignEvent("GameProgression:2_world:" + Mathf.Floor(timePlayedV / 60).ToString());
        }
        if (SaveManager.Instance.oldLevelPackages[2].Count <= 0 && SaveManager.Instance.normLvlChaptOn[2] >= 60)
        {
            UM_GameServiceManager.Instance.UnlockAchievement("3_world");
            GameAnalytics.NewDesignEvent("GameProgression:3_world:" + Mathf.Floor(timePlayedV / 60).ToString());
        }
        if (SaveManager.Instance.oldHardLevels[0].Count <= 0 && SaveManager.Instance.hardLvlChaptOn[0] >= 60)
        {
            UM_GameServiceManager.Instance.UnlockAchievement("1_h_world");
            GameAnalytics.NewDesignEvent("GameProgression:1_h_world:" + Mathf.Floor(timePlayedV / 60).ToString());
        }
        if (SaveManager.Instance.oldHardLevels[1].Count <= 0 && SaveManager.Instance.hardLvlChaptOn[1] >= 60)
        {
            UM_GameServiceManager.Instance.UnlockAchievement("2_h_world");
            GameAnalytics.NewDesignEvent("GameProgression:2_h_world:" + Mathf.Floor(timePlayedV / 60).ToString());
        }
        if (SaveManager.Instance.oldHardLevels[2].Count <= 0 && SaveManager.Instance.hardLvlChaptOn[2] >= 60)
        {
            UM_GameServiceManager.Instance.UnlockAchievement("3_h_world");
            GameAnalytics.NewDesignEvent("GameProgression:3_h_world:" + Mathf.Floor(timePlayedV / 60).ToString());
        }

        // These combined checks repeat the per-world conditions. The events inside them append the
        // raw seconds float rather than minutes, so the same play time is reported as "3725.4"
        // here but as "62" above.
        if (SaveManager.Instance.oldLevelPackages[0].Count <= 0 &&
           SaveManager.Instance.oldLevelPackages[1].Count <= 0 &&
           SaveManager.Instance.oldLevelPackages[2].Count <= 0 &&
            SaveManager.Instance.normLvlChaptOn[0] >= 60 &&
            SaveManager.Instance.normLvlChaptOn[1] >= 60 &&
            SaveManager.Instance.normLvlChaptOn[2] >= 60)
        {
            UM_GameServiceManager.Instance.UnlockAchievement("all_nrml_worlds");
            GameAnalytics.NewDesignEvent("GameProgression:all_nrml_worlds:" + timePlayedV);
        }
        if (SaveManager.Instance.oldHardLevels[0].Count <= 0 &&
           SaveManager.Instance.oldHardLevels[1].Count <= 0 &&
           SaveManager.Instance.oldHardLevels[2].Count <= 0 &&
            SaveManager.Instance.hardLvlChaptOn[0] >= 60 &&
            SaveManager.Instance.hardLvlChaptOn[1] >= 60 &&
            SaveManager.Instance.hardLvlChaptOn[2] >= 60)
        {
            UM_GameServiceManager.Instance.UnlockAchievement("all_hard_worlds");
            GameAnalytics.NewDesignEvent("GameProgression:all_hard_worlds:" + timePlayedV);

        }
        // all_levels needs every condition from both the normal and the hard combined checks.
        if (SaveManager.Instance.oldLevelPackages[0].Count <= 0 &&
           SaveManager.Instance.oldLevelPackages[1].Count <= 0 &&
           SaveManager.Instance.oldLevelPackages[2].Count <= 0 &&
            SaveManager.Instance.normLvlChaptOn[0] >= 60 &&
            SaveManager.Instance.normLvlChaptOn[1] >= 60 &&
            SaveManager.Instance.normLvlChaptOn[2] >= 60 &&
            SaveManager.Instance.oldHardLevels[0].Count <= 0 &&
           SaveManager.Instance.oldHardLevels[1].Count <= 0 &&
           SaveManager.Instance.oldHardLevels[2].Count <= 0 &&
            SaveManager.Instance.hardLvlChaptOn[0] >= 60 &&
            SaveManager.Instance.hardLvlChaptOn[1] >= 60 &&
            SaveManager.Instance.hardLvlChaptOn[2] >= 60)
        {
            UM_GameServiceManager.Instance.UnlockAchievement("all_levels");
            GameAnalytics.NewDesignEvent("GameProgression:all_levels:" + timePlayedV);
        }
    }

    /// <summary>
    /// With safe set to true, only the highest tier reached is unlocked, and the method returns.
    /// Otherwise every tier at or below the value is unlocked. For example, with 750 rebounds the
    /// safe path unlocks 500_rebounds only, while the other path unlocks 10, 100 and 500.
    /// </summary>
    public void CheckReboundsAchievements(bool safe = false)
    {
        if (safe)
        {
            if (reboundsV >= 2000)
            {
                UM_GameServiceManager.Instance.UnlockAchievement("2000_rebounds");
                return;
            }
            else if (reboundsV >= 1000)
            {
                UM_GameServiceManager.Instance.UnlockAchievement("1000_rebounds");
                return;
            }
            else if (reboundsV >= 500)
            {
                UM_GameServiceManager.Instance.UnlockAchievement("500_rebounds");
                return;
            }
            else if (reboundsV >= 100)
            {
                UM_GameServiceManager.Instance.UnlockAchievement("100_rebounds");
                return;
            }
            else if (reboundsV >= 10)
            {
                UM_GameServiceManager.Instance.UnlockAchievement("10_rebounds");
                return;
            }
            return;
        }

        if (reboundsV >= 10)
        {
            UM_GameServiceManager.Instance.UnlockAchievement("10_rebounds");
        }
        if (reboundsV >= 100)
        {
            UM_GameServiceManager.Instance.UnlockAchievement("100_rebounds");
        }
        if (reboundsV >= 500)
        {
            UM_GameServiceManager.Instance.UnlockAchievement("500_rebounds");
        }
        if (reboundsV >= 1000)
        {
            UM_GameServiceManager.Instance.UnlockAchievement("1000_rebounds");
        }
        if (reboundsV >= 2000)
        {
            UM_GameServiceManager.Instance.UnlockAchievement("2000_rebounds");
        }
    }

    /// <summary>
    /// This follows the same tier pattern for slow-motion uses, with tiers at 10, 50 and 100. Below
    /// 10, nothing is unlocked.
    /// </summary>
    public void CheckSlowMoAchievements(bool safe = false)
    {
        if (safe)
        {
            if (slowMoV >= 100)
            {
                UM_GameServiceManager.Instance.UnlockAchievement("100_slowmo");
                return;
            }
            else if (slowMoV >= 50)
            {
                UM_GameServiceManager.Instance.UnlockAchievement("50_slowmo");
                return;
            }
            else if (slowMoV >= 10)
            {
                UM_GameServiceManager.Instance.UnlockAchievement("10_slowmo");
                return;
            }
            return;
        }

        if (slowMoV >= 10)
        {
            UM_GameServiceManager.Instance.UnlockAchievement("10_slowmo");
        }
        if (slowMoV >= 50)
        {
            UM_GameServiceManager.Instance.UnlockAchievement("50_slowmo");
        }
        if (slowMoV >= 100)
        {
            UM_GameServiceManager.Instance.UnlockAchievement("100_slowmo");
        }
    }
    /// <summary>
    /// This follows the same tier pattern for portal uses, with tiers at 10, 50 and 100.
    /// </summary>
    public void CheckPortalsAchievements(bool safe = false)
    {
        if (safe)
        {
            if (portalsV >= 100)
            {
                UM_GameServiceManager.Instance.UnlockAchievement("100_portals");
                return;
            }
            else if (portalsV >= 50)
            {
                UM_GameServiceManager.Instance.UnlockAchievement("50_portals");
                return;
            }
            else if (portalsV >= 10)
            {
                UM_GameServiceManager.Instance.UnlockAchievement("10_portals");
                return;
            }
            return;
        }

        if (portalsV >= 10)
        {
            UM_GameServiceManager.Instance.UnlockAchievement("10_portals");
        }
        if (portalsV >= 50)
        {
            UM_GameServiceManager.Instance.UnlockAchievement("50_portals");
        }
        if (portalsV >= 100)
        {
            UM_GameServiceManager.Instance.UnlockAchievement("100_portals");
        }
    }

    /// <summary>
    /// Only two tiers exist for multi-balls, 25 and 100, so a count of 24 or less unlocks nothing
    /// on either path.
    /// </summary>
    public void CheckMultiBallsAchievements(bool safe = false)
    {
        if (safe)
        {
            if (multiBV >= 100)
            {
                UM_GameServiceManager.Instance.UnlockAchievement("100_multiballs");
                return;
            }
            else if (multiBV >= 25)
            {
                UM_GameServiceManager.Instance.UnlockAchievement("25_multiballs");
                return;
            }
            return;
        }

        if (multiBV >= 25)
        {
            UM_GameServiceManager.Instance.UnlockAchievement("25_multiballs");
        }
        if (multiBV >= 100)
        {
            UM_GameServiceManager.Instance.UnlockAchievement("100_multiballs");
        }
    }

    /// <summary>
    /// Tiers for balls start at 250, then 500 and 1000. For example, 600 balls unlocks only
    /// 500_balls on the safe path, and both 250_balls and 500_balls on the other path.
    /// </summary>
    public void CheckBallsAchievements(bool safe = false)
    {
        if (safe)
        {
            if (ballsV >= 1000)
            {
                UM_GameServiceManager.Instance.UnlockAchievement("1000_balls");
                return;
            }
            else if (ballsV >= 500)
            {
                UM_GameServiceManager.Instance.UnlockAchievement("500_balls");
                return;
            }
            else if (ballsV >= 250)
            {
                UM_GameServiceManager.Instance.UnlockAchievement("250_balls");
                return;
            }
            return;
        }

        if (ballsV >= 250)
        {
            UM_GameServiceManager.Instance.UnlockAchievement("250_balls");
        }
        if (ballsV >= 500)
        {
            UM_GameServiceManager.Instance.UnlockAchievement("500_balls");
        }
        if (ballsV >= 1000)
        {
            UM_GameServiceManager.Instance.UnlockAchievement("1000_balls");
        }
    }

    /// <summary>
    /// Retries has five tiers: 10, 50, 100, 500 and 1500. The safe path tests them from the highest
    /// down, so only the first match is unlocked.
    /// </summary>
    public void CheckRetriesAchievements(bool safe = false)
    {
        if (safe)
        {
            if (retriesV >= 1500)
            {
                UM_GameServiceManager.Instance.UnlockAchievement("1500_retries");
                return;
            }
            else if (retriesV >= 500)
            {
                UM_GameServiceManager.Instance.UnlockAchievement("500_retries");
                return;
            }
            else if (retriesV >= 100)
            {
                UM_GameServiceManager.Instance.UnlockAchievement("100_retries");
                return;
            }
            else if (retriesV >= 50)
            {
                UM_GameServiceManager.Instance.UnlockAchievement("50_retries");
                return;
            }
            else if (retriesV >= 10)
            {
                UM_GameServiceManager.Instance.UnlockAchievement("10_retries");
                return;
            }
            return;
        }

        if (retriesV >= 10)
        {
            UM_GameServiceManager.Instance.UnlockAchievement("10_retries");
        }
        if (retriesV >= 50)
        {
            UM_GameServiceManager.Instance.UnlockAchievement("50_retries");
        }
        if (retriesV >= 100)
        {
            UM_GameServiceManager.Instance.UnlockAchievement("100_retries");
        }
        if (retriesV >= 500)
        {
            UM_GameServiceManager.Instance.UnlockAchievement("500_retries");
        }
        if (retriesV >= 1500)
        {
            UM_GameServiceManager.Instance.UnlockAchievement("1500_retries");
        }
    }

    /// <summary>
    /// Shapes has two tiers, 50 and 250, following the same safe/full pattern as the other checks.
    /// </summary>
    public void ChecShapesAchievements(bool safe = false)
    {
        if (safe)
        {
            if (shapesV >= 250)
            {
                UM_GameServiceManager.Instance.UnlockAchievement("250_shapes");
                return;
            }
            else if (shapesV >= 50)
            {
                UM_GameServiceManager.Instance.UnlockAchievement("50_shapes");
                return;
            }
            return;
        }

        if (shapesV >= 50)
        {
            UM_GameServiceManager.Instance.UnlockAchievement("50_shapes");
        }
        if (shapesV >= 250)
        {
            UM_GameServiceManager.Instance.UnlockAchievement("250_shapes");
        }
    }

    /// <summary>
    /// The comparisons use floored minutes, not seconds; for example, 2699 s floors to 44 and
    /// reaches only 10_times, while 2700 s gives 45 and reaches 45_times.
    /// </summary>
    public void CheckTimeAchievements(bool safe = false)
    {
        if (safe)
        {
            if (Mathf.Floor(timePlayedV / 60) >= 90)
            {
                UM_GameServiceManager.Instance.UnlockAchievement("90_times");
                return;
            }
            else if (Mathf.Floor(timePlayedV / 60) >= 45)
            {
                UM_GameServiceManager.Instance.UnlockAchievement("45_times");
                return;
            }
            else if (Mathf.Floor(timePlayedV / 60) >= 10)
            {
                UM_GameServiceManager.Instance.UnlockAchievement("10_times");
                return;
            }
            return;
        }
        if (Mathf.Floor(timePlayedV / 60) >= 10)
        {
            UM_GameServiceManager.Instance.UnlockAchievement("10_times");
        }
        if (Mathf.Floor(timePlayedV / 60) >= 45)
        {
            UM_GameServiceManager.Instance.UnlockAchievement("45_times");
        }
        if (Mathf.Floor(timePlayedV / 60) >= 90)
        {
            UM_GameServiceManager.Instance.UnlockAchievement("90_times");
        }
    }


    /// <summary>
    /// The chapter counts as done unless some entry in the first old-levels list is 12 or less, or
    /// the first normal chapter count is below 12. For example, the list {15, 9} fails because of
    /// the 9. An empty list with a chapter count of 12 or more passes.
    /// </summary>
    bool FirstChapDone()
    {
        bool done = true;

        for (int i = 0; i < SaveManager.Instance.oldLevelPackages[0].Count; i++)
        {
            if (SaveManager.Instance.oldLevelPackages[0][i] <= 12)
            {
                done = false;
                break;
            }
        }
        if (SaveManager.Instance.normLvlChaptOn[0] < 12)
        {
            done = false;
        }
        return done;
    }
    /// <summary>
    /// The same rating is sent under two event names, one grouped under Levels and one under
    /// Rating.
    /// </summary>
    public void SubmitRate()
    {
        GameAnalytics.NewDesignEvent("Levels:" + LevelObjectsManager.Instance.LevelName + ":Rating", rate);
        GameAnalytics.NewDesignEvent("Rating:" + LevelObjectsManager.Instance.LevelName, rate);
        rated = true;
        // This must run after the sends, because UpdateRateDisplay overwrites rate with 3 and
        // resets the stars for the next rating.
        UpdateRateDisplay(3);
        btn.SetActive(false);
    }
    public void ChangeRate()
    {
        WanaRate = !WanaRate;
    }
    /// <summary>
    /// Fills the first <paramref name="stars"/> images with Y and the rest with N, then stores it as
    /// the rate; for example 2 with five images gives Y, Y, N, N, N.
    /// </summary>
    public void UpdateRateDisplay(int stars)
    {
        for (int i = 0; i < img.Length; i++)
        {
            if (i < stars)
            {
                img[i].sprite = Y;
                continue;
            }
            img[i].sprite = N;
        }
        // rate is stored even when stars is larger than img.Length, and a stars value of zero or
        // less shows every image as N.
        rate = stars;
    }
    /// <summary>
    /// Sends the level's elapsed time and retry count to GameAnalytics and Unity Analytics, then
    /// zeroes both. OnTimeCounting is left true, so the timer keeps running from zero until
    /// OnQuitLevel or OnStartLevel.
    /// </summary>
    public void PassLevel()
    {
        GameAnalytics.NewDesignEvent("Levels:" + LevelObjectsManager.Instance.LevelName + ":Time", time);
        GameAnalytics.NewDesignEvent("Time:" + LevelObjectsManager.Instance.LevelName, time);
        GameAnalytics.NewDesignEvent("Levels:" + LevelObjectsManager.Instance.LevelName + ":Retries", Retries);
        GameAnalytics.NewDesignEvent("Retries:" + LevelObjectsManager.Instance.LevelName, Retries);
        Analytics.CustomEvent("Level Finished", new Dictionary<string, object>
          {
              { "name", LevelObjectsManager.Instance.LevelName},
              { "retries", Retries },
              { "time", time }
          });
        Retries = 0;
        time = 0;
    }
    public void Purchase()
    {
        // Both calls report the same price: Unity Analytics takes a decimal amount in dollars, and
        // GameAnalytics takes an integer amount in cents.
        Analytics.Transaction("Premium", 1.36m, "USD");
        GameAnalytics.NewBusinessEvent("USD", 136, "Premium", "1", "Cart type");
    }
    public void OnMoneyFlow(string txt)
    {
        // The caller's text becomes the second part of the event id, so its colons add further
        // levels to the event hierarchy.
        GameAnalytics.NewDesignEvent("MoneyFlow:" + txt);
    }
    public void IssueWithAds()
    {
        // Ad problems are grouped by the device model string.
        GameAnalytics.NewDesignEvent("IssueWithAds:" + SystemInfo.deviceModel);
    }
    /// <summary>
    /// Sends five pairs of quit events, each under a Levels-prefixed name and a short name. The
    /// time and retry values appear under two different name patterns.
    /// </summary>
    public void OnQuitLevel()
    {
        GameAnalytics.NewDesignEvent("Levels:" + LevelObjectsManager.Instance.LevelName + ":Quit");
        GameAnalytics.NewDesignEvent("Quit:" + LevelObjectsManager.Instance.LevelName);
        GameAnalytics.NewDesignEvent("Levels:" + LevelObjectsManager.Instance.LevelName + ":Quit:Time", time);
        GameAnalytics.NewDesignEvent("Quit:Time:" + LevelObjectsManager.Instance.LevelName, time);
        GameAnalytics.NewDesignEvent("Levels:" + LevelObjectsManager.Instance.LevelName + ":Quit:Retries", Retries);
        GameAnalytics.NewDesignEvent("Quit:Retries:" + LevelObjectsManager.Instance.LevelName, Retries);
        GameAnalytics.NewDesignEvent("Levels:" + LevelObjectsManager.Instance.LevelName + ":QuitTime", time);
        GameAnalytics.NewDesignEvent("QuitTime:" + LevelObjectsManager.Instance.LevelName, time);
        GameAnalytics.NewDesignEvent("Levels:" + LevelObjectsManager.Instance.LevelName + ":QuitRetries", Retries);
        GameAnalytics.NewDesignEvent("QuitRetries:" + LevelObjectsManager.Instance.LevelName, Retries);
        Retries = 0;
        time = 0;
        // Timing stays off until the next OnStartLevel, unlike PassLevel, which leaves it on.
        OnTimeCounting = false;
    }
    public void OnSkip(string lvl)
    {
        // This uses the level passed in rather than LevelObjectsManager's current name, and
        // appends total play time in floored minutes.
        GameAnalytics.NewDesignEvent("Skip:" + lvl + ":" + Mathf.Floor(timePlayedV / 60).ToString());
    }
    /// <summary>
    /// Zeroes time and starts it counting. Retries is not reset here, so it carries whatever was
    /// left over since the last PassLevel or OnQuitLevel.
    /// </summary>
    public void OnStartLevel()
    {
        OnTimeCounting = true;
        time = 0;
    }
    public void OnPressReportBtn()
    {
        // Opens the panel and records that the report button was pressed, before the player picks
        // a reason.
        ReportPanel.SetActive(true);
        GameAnalytics.NewDesignEvent("Levels:" + LevelObjectsManager.Instance.LevelName + ":OnPressedReport");
        GameAnalytics.NewDesignEvent("OnPressedReport:" + LevelObjectsManager.Instance.LevelName);
    }
    public void OnCloseReport()
    {
        ReportPanel.SetActive(false);
    }
    /// <summary>
    /// Closes the panel and embeds the message in two event ids. Any colons in _msg become extra
    /// levels of the event hierarchy.
    /// </summary>
    public void OnReport(string _msg)
    {
        ReportPanel.SetActive(false);
        GameAnalytics.NewDesignEvent("Levels:" + LevelObjectsManager.Instance.LevelName + ":" + _msg);
        GameAnalytics.NewDesignEvent(_msg + ":" + LevelObjectsManager.Instance.LevelName);

    }
}
