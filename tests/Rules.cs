/*
 * Checks the end-of-level rules. Each test seeds PlayerPrefs or manager fields, plays a level
 * through Play's command helpers, and then reads the score label and the saved PlayerPrefs keys.
 */
using System;
using UnityEngine;
using Xunit;

public class Rules : Play
{
    // The level has run about 0.7 s when the sweeper reaches the exit, plus the extra seconds.
    [Theory]
    [InlineData(3, 1.5f, 1, 0f, 742)]     // (240 + 300 - 45) * 1.5, floored
    [InlineData(0, 1f, 2, 0f, 3080)]      // 540 doubled, and 1000 for each bot under the limit
    [InlineData(2, 1f, 1, 45.2f, 420)]    // 240 - 2 * 45 + 300 - 30, no doubling over the limit
    [InlineData(30, 1f, 1, 130f, 0)]      // time and bots both floored at 0
    public void Score_rule(int bots, float multiplier, int goldenLimit, float seconds, int score)
    {
        ToLevel(1, 1);
        // These values are set on the live managers after the level has loaded. Finish(false) then
        // reaches the exit without taking star 1.
        Gm.currentBots = bots;
        LevelManager lm = Get<LevelManager>("__LevelManager");
        lm.levelMultiplier = multiplier;
        lm.LevelGoldenStar = goldenLimit;
        Run("wait " + seconds);
        Finish(false);
        Assert.Equal(score.ToString(), Text("pnlEndLevel/lblScore"));
        Assert.Equal(score, Pref("Level_1_Sublevel_1_Score"));
        // The golden star is saved as 1 exactly when bots is at most the limit. In the third row,
        // 2 bots is over a limit of 1, so it saves 0.
        Assert.Equal(bots <= goldenLimit ? 1 : 0, Pref("Level_1_Sublevel_1_GoldenStar"));
    }

    [Theory]
    [InlineData(23, "Level_1_Sublevel_24_Unlock", "Level_1_Sublevel_25_Unlock", "Level_2_Sublevel_1_Unlock")]
    [InlineData(24, "Level_1_Sublevel_25_Unlock", "Level_2_Sublevel_1_Unlock", "Level_2_Sublevel_2_Unlock")]
    [InlineData(25, "Level_2_Sublevel_1_Unlock", "Level_2_Sublevel_2_Unlock", "Level_1_Sublevel_26_Unlock")]
    public void A_star_unlocks_two_sublevels_spilling_into_the_next_world(int sublevel, string first, string second, string not)
    {
        // The sublevel is unlocked first so the run can enter it. In the last row, sublevel 25
        // ends world 1, so both unlocks spill into world 2 and sublevel 26 stays 0.
        PlayerPrefs.SetInt("Level_1_Sublevel_" + sublevel + "_Unlock", 1);
        ToLevel(1, sublevel);
        Finish();
        Assert.Equal(1, Pref(first));
        Assert.Equal(1, Pref(second));
        Assert.Equal(0, Pref(not));
    }

    [Fact]
    public void Star_totals_count_only_an_improvement()
    {
        // All three totals are seeded as if two stars had already been earned on this sublevel.
        PlayerPrefs.SetInt("Level_1_Sublevel_1_Stars", 2);
        PlayerPrefs.SetInt("Level_1_Stars", 2);
        PlayerPrefs.SetInt("StarsCount", 2);
        ToLevel(1, 1);
        Finish(false);
        Assert.Equal(0, Pref("Level_1_Sublevel_2_Unlock"));
        Run("tap btnRestart", "wait 1.1");
        Finish();
        // A one-star run below the stored two adds nothing, so each total stays 2: 6 - 4 = 2.
        Assert.Equal(2, Pref("Level_1_Sublevel_1_Stars") + Pref("Level_1_Stars") + Pref("StarsCount") - 4);
        Assert.Equal(1, Pref("Level_1_Sublevel_2_Unlock"));
        // The stars at 6,2 and 8,2 are collected, and Finish takes star 1, so this run earns three
        // stars and each total rises by one.
        Run("tap btnRestart", "wait 1.1", "move Player 6 2", "wait 0.05", "move Player 8 2", "wait 0.05");
        Finish();
        Assert.True(Shown("pnlEndLevel/stars/StarSlot03/Star"));
        Assert.Equal(3, Pref("Level_1_Sublevel_1_Stars"));
        Assert.Equal(3, Pref("Level_1_Stars"));
        Assert.Equal(3, Pref("StarsCount"));
    }

    [Fact]
    public void A_break_of_over_five_minutes_restarts_the_minute_count_and_a_pause_stops_it()
    {
        PlayerPrefs.SetInt("MinutesPlayed", 29);
        // LastTime is stored as a DateTime.ToBinary string. Six minutes ago is over the
        // five-minute break, so 29 drops to 0.
        PlayerPrefs.SetString("LastTime", DateTime.Now.AddMinutes(-6).ToBinary().ToString());
        ToLevel(1, 1);
        Assert.Equal(0, Pref("MinutesPlayed"));
        // After the two Escape presses, 60 s of waiting counts exactly one minute.
        Run("key Escape", "key Escape", "wait 60");
        Assert.Equal(1, Pref("MinutesPlayed"));
    }

    [Fact]
    public void Play_time_is_added_once_and_a_full_day_grants_achievement_30()
    {
        // 86400 s is one full day already played.
        PlayerPrefs.SetFloat("TimeCount", 86400);
        ToLevel(1, 1);
        Run("wait 10");
        Finish();
        float total = PlayerPrefs.GetFloat("TimeCount");
        // The range allows the 10 s wait plus about 0.7 s for the level to reach the exit.
        Assert.InRange(total - 86400, 10.5f, 11f);
        Assert.Equal(1, Pref("Achieve30"));
        Run("tap btnMenu", "wait 0.6");
        // Leaving for the menu must not add the time a second time.
        Assert.Equal(total, PlayerPrefs.GetFloat("TimeCount"));
    }
}
