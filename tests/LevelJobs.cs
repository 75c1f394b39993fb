/*
 * Gameplay checks for a level scene, run by xUnit on top of Play. Each test seeds PlayerPrefs as
 * saved progress, opens a level and drives it with Run steps such as tap, wait, move, spin and
 * button. It then reads the result from the printed output Run returns, from label texts and shown
 * panels, from PlayerPrefs and from object positions. The helpers at the top look objects up by
 * name or tag each time they are read, so they see whatever the scene holds after a restart or a
 * level load. Most timings bound an event between two waits rather than name one frame.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class LevelJobs : Play
{
    /// <summary>
    /// Fetched again on each read, so after Restart or Next it is the command object of the newly
    /// loaded scene.
    /// </summary>
    static GameMenuCommands Gmc { get { return Get<GameMenuCommands>("_GameMenuCommands"); } }
    /// <summary>
    /// Counts the objects tagged Player at this moment, which is how these checks count sweepers on
    /// screen.
    /// </summary>
    static int Sweepers { get { return GameObject.FindGameObjectsWithTag("Player").Length; } }
    static float Y(string name) { return GameObject.Find(name).transform.position.y; }

    [Fact]
    public void Level_opens_with_a_sweeper_its_best_score_and_then_the_controls()
    {
        // A saved best of 500 plus the Played flag. With the flag the golden-star hint is shown,
        // while the next check sees it hidden without it.
        PlayerPrefs.SetInt("Level_1_Sublevel_1_Score", 500);
        PlayerPrefs.SetInt("Level_1_Sublevel_1_Played", 1);
        string printed = ToMenu() + Run("tap btnPlay", "level 1 1", "wait 0.6");
        Assert.Contains("scene 2: level 1-1", printed);
        Assert.Contains("music Levels", printed);
        Assert.Equal(1, Sweepers);
        Assert.Equal("500", Text("pnlBest/lblBestScore"));
        Assert.Equal("1", Text("pnlGoldenStar/Star/lblGoldenStarCount"));
        // The controls are hidden 0.6 s into the level and shown after another 0.5 s, so they
        // appear between those two times.
        Assert.False(Shown("pnlControls"));
        Run("wait 0.5");
        Assert.True(Shown("pnlControls/btnSpawn"));
    }

    [Fact]
    public void Golden_star_hint_hides_on_a_first_play()
    {
        // No Played key is set, so this counts as a first play.
        ToLevel(1, 1);
        Assert.False(Shown("pnlGoldenStar"));
    }

    [Fact]
    public void Spawn_button_adds_a_counted_sweeper()
    {
        PlayerPrefs.SetInt("Level_1_Sublevel_1_Played", 1);
        ToLevel(1, 1);
        Run("tap btnSpawn");
        Assert.Equal(2, Sweepers);
        // After one spawn the bot counter is 2 while the live counter is 1, one below the sweepers
        // on screen. The golden-star counter drops to -1 and its star hides.
        Assert.Equal(2, Gm.currentBots);
        Assert.Equal(1, Gm.currentLiveBots);
        Assert.Equal("-1", Text("pnlGoldenStar/Star/lblGoldenStarCount"));
        Assert.False(Shown("pnlGoldenStar/Star/Star"));
        // SweepersCount counts spawned sweepers only: two taps give 2, and the one the level opens
        // with is not added.
        Run("tap btnSpawn");
        Assert.Equal(2, Pref("SweepersCount"));
        Assert.Equal(2, Pref("MaxSweepersCount"));
    }

    [Fact]
    public void Achievements_for_50_live_sweepers_and_the_3001st()
    {
        // From 2999, the first tap makes 3000 and leaves Achieve29 unset; the second makes 3001
        // and sets it.
        PlayerPrefs.SetInt("SweepersCount", 2999);
        ToLevel(1, 1);
        Run("tap btnSpawn");
        Assert.Equal(0, Pref("Achieve29"));
        Run("tap btnSpawn");
        Assert.Equal(1, Pref("Achieve29"));
        Assert.Equal("Achievement 29 1", Get<UILocalize>("pnlAchievement/ListItem01/MainLabel").key);
        // The opening sweeper plus 2 + 47 spawns gives 50 on screen and a live counter of 49.
        // Achieve18 comes only with the next tap, at 51 sweepers and a live counter of 50.
        for (int i = 0; i < 47; i++) Run("tap btnSpawn");
        Assert.Equal(0, Pref("Achieve18"));
        Run("tap btnSpawn");
        Assert.Equal(1, Pref("Achieve18"));
        Assert.Equal(0, Pref("Achieve19"));
        // The achievement panel is gone within 2.1 s of the last grant.
        Run("wait 2.1");
        Assert.False(Shown("pnlAchievement"));
    }

    [Fact]
    public void A_star_fills_a_slot_and_its_effect_goes_when_played()
    {
        ToLevel(1, 1);
        // Moving the sweeper to (4, 2) picks up the first star within 0.05 s: its sound plays,
        // slot one fills and Star1 hides.
        Assert.Contains("sfx Star", Run("move Player 4 2", "wait 0.05"));
        Assert.True(Shown("pnlMainStars/StarSlot01/Star"));
        Assert.False(Shown("pnlMainStars/StarSlot02/Star"));
        Assert.False(Shown("Star1"));
        Assert.True(Shown("StarEffect(Clone)"));
        // The star effect's clone lasts less than half a second.
        Run("wait 0.5");
        Assert.False(Shown("StarEffect(Clone)"));
    }

    [Fact]
    public void Finishing_scores_saves_and_shows_the_result()
    {
        // ScoreCount is stored at twice the shown total. 100000 stands for 50000, the run adds
        // 1350, 102700 is saved and 51350 is reported.
        PlayerPrefs.SetInt("ScoreCount", 100000);
        ToMenu();
        // The leaderboard tap signs in before the level starts.
        Run("tap btnLeaderboard", "wait 0.1", "tap btnPlay", "level 1 1", "wait 1.1");
        // After the star, the move to (12, 0.5) reaches the exit. Every line checked in printed
        // comes from these two steps, including the leaderboard report.
        string printed = Run("move Player 4 2", "wait 0.05", "move Player 12 0.5", "wait 0.05");
        Assert.Contains("sfx Spawn on Exit", printed);
        Assert.Contains("music Victory", printed);
        Assert.Equal(1, Sweepers);
        Assert.Equal("1-1 LEVEL COMPLETE", Text("pnlEndLevel/Title/Label"));
        // The sweeper on the exit is removed between 0.05 and 0.35 s after arriving.
        Run("wait 0.3");
        Assert.Equal(0, Sweepers);
        Run("wait 3");
        // 240 for under a second, +300 -15 for the one bot, +150 for the star, doubled for the golden star.
        Assert.Equal("1350", Text("pnlEndLevel/lblScore"));
        Assert.True(Shown("pnlEndLevel/stars/StarSlot01/Star") && !Shown("pnlEndLevel/stars/StarSlot02/Star"));
        Assert.True(Shown("pnlEndLevel/GoldenStar/Star"));
        Assert.True(Shown("pnlGoldenStar2"));
        Assert.True(Get<UILabel>("pnlEndLevel/lblHighScore").enabled);
        Assert.False(Shown("pnlMain") || Shown("pnlControls") || Shown("pnlBest"));
        // Enabled because this run took a star; the next check finishes without one and finds Next
        // disabled.
        Assert.True(Gmc.btnNext.isEnabled);
        Assert.Equal(1350, Pref("Level_1_Sublevel_1_Score"));
        Assert.Equal(1, Pref("Level_1_Sublevel_1_GoldenStar"));
        Assert.Equal(1, Pref("Level_1_Sublevel_2_Unlock"));
        Assert.Equal(1, Pref("StarsCount"));
        Assert.Equal(2 * (50000 + 1350), Pref("ScoreCount"));
        Assert.Equal(1, Pref("Achieve1"));
        Assert.Equal(0, Pref("Achieve2"));
        Assert.Contains("Google Play: score 51350 sent to LEADERBOARD_ID_PLACEHOLDER", printed);
    }

    [Fact]
    public void Every_second_finished_level_shows_an_interstitial_and_Next_needs_a_star()
    {
        ToLevel(1, 1);
        // Finish(false) leaves Next disabled, while Finish() enables it. Of the three finished
        // runs, only the second shows the interstitial.
        Assert.DoesNotContain("interstitial shown", Finish(false));
        Assert.False(Gmc.btnNext.isEnabled);
        Run("tap btnRestart", "wait 0.1");
        Assert.Contains("AdMob: interstitial shown", Finish(false));
        Run("tap btnRestart", "wait 0.1");
        Assert.DoesNotContain("interstitial shown", Finish());
        Assert.True(Gmc.btnNext.isEnabled);
    }

    [Fact]
    public void Escape_pauses_and_resumes_the_level()
    {
        ToLevel(1, 1);
        Run("key Escape");
        Assert.Equal("Level 1-1", Text("pnlPause/Title/Label"));
        // While paused, timeScale is 0, so deltaTime is 0 and the engine skips FixedUpdate and the
        // physics step. The platform's x must therefore stay the same through the second waited
        // below.
        Assert.Equal(0f, Time.timeScale);
        Assert.True(SoundManager.IsPaused());
        Assert.False(Shown("pnlMain"));
        float platform = GameObject.Find("Platform").transform.position.x;
        Run("wait 1");
        Assert.Equal(platform, GameObject.Find("Platform").transform.position.x);
        Run("key Escape");
        Assert.False(Shown("pnlPause"));
        Assert.True(Shown("pnlMain"));
        Assert.Equal(1f, Time.timeScale);
        Assert.False(SoundManager.IsPaused());
        // The on-screen pause button and Resume do the same as Escape.
        Run("tap btnPause");
        Assert.True(Shown("pnlPause"));
        Run("tap btnResume");
        Assert.False(Shown("pnlPause"));
    }

    [Fact]
    public void Restart_Levels_and_Main_menu_leave_the_level()
    {
        ToLevel(1, 1);
        Assert.Contains("scene 2: level 1-1", Run("tap btnPause", "tap btnRestart", "wait 0.1"));
        // The first sweeper counts after a restart as on the first play.
        Finish();
        Assert.Equal("1", Text("pnlEndLevel/Bots/LabelCount"));
        Assert.Equal("1350", Text("pnlEndLevel/lblScore"));
        Run("tap btnRestart", "wait 0.1");
        // Levels returns to the menu with the level list open; Main menu returns to the main
        // panel.
        Assert.Contains("scene 1: main menu", Run("tap btnPause", "tap btnLevels", "wait 0.6"));
        Assert.True(Shown("pnlSubmenu") && !Shown("pnlMain"));
        Run("level 1 1", "wait 0.6");
        Assert.Contains("scene 1: main menu", Run("tap btnPause", "tap btnMainMenu", "wait 0.6"));
        Assert.True(Shown("pnlMain") && !Shown("pnlSubmenu"));
    }

    [Fact]
    public void Next_opens_the_next_sublevel_or_world()
    {
        ToLevel(1, 1);
        Finish();
        // Scene numbers follow 1 + 25 × (level − 1) + sublevel, so 1-1 is 2, 1-2 is 3, 1-25 is 26
        // and 2-1 is 27.
        Assert.Contains("scene 3: level 1-2", Run("tap btnNext", "wait 0.6"));
        Assert.Equal(2, Gm.SubLevelIndex);

        // The premium purchase is recorded before the level. Finishing 1-25 then shows no
        // interstitial, saves ShowAds as 0, and Next enters world 2.
        AndroidInAppPurchaseManager.bought.Add(GPaymnetManager.PREMIUM_ITEM);
        PlayerPrefs.SetInt("Level_1_Sublevel_25_Unlock", 1);
        ToLevel(1, 25);
        Assert.DoesNotContain("interstitial shown", Finish());
        Assert.Equal(0, Pref("ShowAds"));
        Assert.Contains("scene 27: level 2-1", Run("tap btnNext", "wait 0.6"));
        Assert.Equal(2, Gm.LevelIndex);
    }

    [Fact]
    public void Next_past_scene_26_without_premium_returns_to_the_buy_panel()
    {
        // 1-25 is scene 26. Next would open 27, which without premium lands on the menu with the
        // buy panel over the level list.
        PlayerPrefs.SetInt("Level_1_Sublevel_25_Unlock", 1);
        ToLevel(1, 25);
        Finish();
        Assert.Contains("scene 1: main menu", Run("tap btnNext", "wait 0.6"));
        Assert.True(Shown("pnlBuy"));
        Assert.True(Shown("pnlSubmenu"));
    }

    [Fact]
    public void Next_stays_disabled_on_the_last_level()
    {
        AndroidInAppPurchaseManager.bought.Add(GPaymnetManager.PREMIUM_ITEM);
        PlayerPrefs.SetInt("Level_3_Sublevel_25_Unlock", 1);
        // 3-25 is scene 76, the last of the 75 levels, so Next has nowhere to go.
        ToLevel(3, 25);
        Finish();
        Assert.Contains("btnNext is disabled", Run("tap btnNext"));
    }

    [Fact]
    public void Sharing_the_result_sends_score_bots_and_time()
    {
        ToLevel(1, 1);
        // 59 s of waiting shows as 00:59 and lowers the score from the 1350 of a quick finish to
        // 1114.
        Run("wait 59");
        Finish();
        Assert.Equal("00:59", Text("pnlEndLevel/Time/LabelCount"));
        // While the share is under way Restart is disabled; one more 0.05 s wait brings it and
        // Next back.
        string printed = Run("tap btnShare");
        Assert.False(Get<UIButton>("pnlEndLevel/btnRestart").isEnabled);
        printed += Run("wait 0.05");
        // The level share carries an 800x480 image, whereas the menu share carries a 512x512 one.
        Assert.Contains("with a 800x480 image:\nI finished a level!", printed);
        Assert.Contains("Level: 1-1\nSCORE: 1114\nSweepers: 1\nTime: 00:59", printed);
        Assert.True(Get<UIButton>("pnlEndLevel/btnRestart").isEnabled && Gmc.btnNext.isEnabled);
    }

    [Fact]
    public void Minutes_played_and_time_since_a_death_grant_their_achievements()
    {
        // The 29 saved minutes plus the minute waited give 30, and a death 31 minutes back gives
        // 31. That grants Achieve21 and Achieve24 with two sounds. Another minute makes 31 and
        // grants nothing new.
        PlayerPrefs.SetInt("MinutesPlayed", 29);
        // LastDie holds DateTime.ToBinary written as a decimal string.
        PlayerPrefs.SetString("LastDie", DateTime.Now.AddMinutes(-31).ToBinary().ToString());
        ToLevel(1, 1);
        string printed = Run("wait 60");
        Assert.Equal(30, Pref("MaxMinutesPlayed"));
        Assert.Equal(31, Pref("MaxLastDieMinutes"));
        Assert.Equal(1, Pref("Achieve21") * Pref("Achieve24"));
        Assert.Equal(0, Pref("Achieve22") + Pref("Achieve25"));
        Assert.Equal(2, Regex.Matches(printed, "sfx Achievement").Count);
        Assert.DoesNotContain("sfx Achievement", Run("wait 60"));
        Assert.Equal(31, Pref("MinutesPlayed"));
    }

    [Fact]
    public void The_31st_achievement_grants_the_32nd_once()
    {
        // Every achievement up to 31 except 21 is earned. Granting 21 completes them and grants
        // 32, and the repeated call adds neither a grant nor a sound, so two sounds are heard in
        // all.
        for (int i = 1; i <= 31; i++) if (i != 21) PlayerPrefs.SetInt("Achieve" + i, 1);
        ToLevel(1, 1);
        Gmc.setAchievement(21);
        Gmc.setAchievement(21);
        Assert.Equal(1, Pref("Achieve32"));
        // The panel's first row shows 21, the grant asked for, not 32.
        Assert.Equal("Achievement 21 1", Get<UILocalize>("pnlAchievement/ListItem01/MainLabel").key);
        Assert.Equal(2, Regex.Matches(Printed, "sfx Achievement").Count);
    }

    [Fact]
    public void Hammer_crushes_a_sweeper_under_it_and_rises_back()
    {
        ToLevel(1, 1);
        // A sweeper at x 16 stands under the hammer, which starts at y 4 and is below 4 within
        // 0.05 s.
        Run("move Player 16 0.5", "wait 0.05");
        Assert.True(Y("Hammer") < 4);
        Assert.Contains("sfx ImpactSplash", Run("wait 0.5"));
        Assert.Equal(0, Sweepers);
        // Losing the only sweeper takes the live counter from 0 to -1 and stores the time of death
        // in LastDie.
        Assert.Equal(-1, Gm.currentLiveBots);
        Assert.NotEqual("", PlayerPrefs.GetString("LastDie"));
        Run("wait 2");
        // The hammer is back at y 4 within 2 s, and still at 4 one second later.
        Assert.Equal(4f, Y("Hammer"), 1);
        Run("wait 1");
        Assert.Equal(4f, Y("Hammer"), 1);
    }

    [Fact]
    public void Hammer_drops_to_its_floor_beside_a_sweeper_and_spares_it()
    {
        ToLevel(1, 1);
        // At x 14.6 the sweeper is beside the hammer. Sampled every 0.05 s for 1.5 s, the hammer's
        // lowest y lies between 1.4 and 1.55, and the sweeper survives.
        Run("move Player 14.6 0.5");
        float lowest = 4;
        for (int i = 0; i < 30; i++) { Run("wait 0.05"); lowest = Math.Min(lowest, Y("Hammer")); }
        Assert.InRange(lowest, 1.4f, 1.55f);
        Assert.Equal(1, Sweepers);
        // With the sweeper moved to x 0, the hammer is back at y 4 after 1.5 s.
        Run("move Player 0 0.5", "wait 1.5");
        Assert.Equal(4f, Y("Hammer"), 1);
    }

    [Fact]
    public void Platform_moves_to_its_far_end_and_back()
    {
        ToLevel(1, 1);
        float max = 0;
        // Sampled every 0.5 s for 6 s, the platform's x peaks near 24 and at the end is below 23
        // on its way back.
        for (int i = 0; i < 12; i++) { Run("wait 0.5"); max = Math.Max(max, GameObject.Find("Platform").transform.position.x); }
        float now = GameObject.Find("Platform").transform.position.x;
        Assert.InRange(max, 23.9f, 24.1f);
        Assert.True(now < 23);
    }

    [Fact]
    public void A_slowed_gear_locks_its_gear_and_moves_the_saw_out()
    {
        ToLevel(1, 1);
        Rigidbody2D gear2 = GameObject.Find("Gear2").rigidbody2D;
        // Spinning Gear at 10 makes Gear2 kinematic with its Gear script off, and moves the saw to
        // y 2.5 within a second. Spinning at -50 undoes all three, putting the saw back at y 1.
        Assert.Contains("sfx Mechanism on SawDisk", Run("spin Gear 10", "wait 0.05"));
        Assert.True(gear2.isKinematic);
        Assert.False(gear2.GetComponent<Gear>().enabled);
        Run("wait 1");
        Assert.Equal(2.5f, Y("SawDisk"), 2);
        Assert.Contains("sfx Sawdisk on SawDisk (loop)", Run("spin Gear -50", "wait 0.05"));
        Assert.False(gear2.isKinematic);
        Assert.True(gear2.GetComponent<Gear>().enabled);
        Run("wait 1");
        Assert.Equal(1f, Y("SawDisk"), 2);
    }

    [Fact]
    public void Props_drift_through_their_area_from_a_pool()
    {
        ToLevel(1, 1);
        // Passing true includes inactive children, so both pooled clouds are found whether they
        // are shown or not.
        Rigidbody2D[] clouds = GameObject.Find("PropSpawner").GetComponentsInChildren<Rigidbody2D>(true);
        Assert.Equal(2, clouds.Length);
        int reused = 0, twoAfterRecycling = 0;
        bool[] was = new bool[2];
        float[] wasX = new float[2];
        // 240 samples taken 0.25 s apart cover 60 s.
        for (int i = 0; i < 240; i++)
        {
            Run("wait 0.25");
            for (int p = 0; p < 2; p++)
            {
                GameObject prop = clouds[p].gameObject;
                float x = prop.transform.position.x;
                if (prop.activeSelf) Assert.InRange(x, -20.6f, -9.4f);
                // An active prop only drifts on, at most 2 units a second.
                if (prop.activeSelf && was[p]) Assert.InRange((x - wasX[p]) * Math.Sign(clouds[p].velocity.x), 0f, 0.51f);
                // A change from inactive to active counts as one reuse of a pooled prop.
                if (prop.activeSelf && !was[p]) reused++;
                was[p] = prop.activeSelf;
                wasX[p] = x;
            }
            // Counts samples where both props are shown after more than three reuses, so the pool
            // must show two at once after recycling.
            if (reused > 3 && was[0] && was[1]) twoAfterRecycling++;
        }
        Assert.True(reused > 8 && twoAfterRecycling > 0);
    }

    [Fact]
    public void Rising_props_stop_after_their_show_count()
    {
        ToLevel(1, 1);
        Rigidbody2D[] bubbles = GameObject.Find("PropSpawnerV").GetComponentsInChildren<Rigidbody2D>(true);
        // Three seconds in, the first bubble rises at 1 or more and is at y -10 or above.
        Run("wait 3");
        Assert.True(bubbles[0].velocity.y >= 1 && bubbles[0].transform.position.y >= -10);
        // By 43 s every bubble is hidden, and none comes back in the next 20 s.
        Run("wait 40");
        Assert.DoesNotContain(bubbles, b => b.gameObject.activeSelf);
        Run("wait 20");
        Assert.DoesNotContain(bubbles, b => b.gameObject.activeSelf);
    }

    [Fact]
    public void Falling_props_leave_at_the_bottom_and_stop_after_their_show_count()
    {
        ToLevel(1, 1);
        BackgroundPropSpawner spawner = Get<BackgroundPropSpawner>("PropSpawnerV");
        // Negative speeds are set after the level has started. Within 60 s some bubble falls at 1
        // or more to below y -10.5, and none is still shown.
        spawner.minSpeed = -2;
        spawner.maxSpeed = -1;
        Rigidbody2D[] bubbles = spawner.GetComponentsInChildren<Rigidbody2D>(true);
        Run("wait 60");
        Assert.Contains(bubbles, b => b.velocity.y <= -1 && b.transform.position.y < -10.5f);
        Assert.DoesNotContain(bubbles, b => b.gameObject.activeSelf);
    }

    [Fact]
    public void Fire_shoots_a_rocket_the_way_the_sweeper_faces()
    {
        ToLevel(1, 1);
        // Fire1 plays the shoot animation and the gun sound and sends a rocket right at 20.
        string printed = Run("button Fire1");
        Assert.Contains("Sweeper(Clone) animator: Shoot", printed);
        Assert.Contains("sound on Gun", printed);
        Assert.Equal(20f, Get<Rigidbody2D>("Rocket(Clone)").velocity.x);
        // Renamed so that the Find below returns the second rocket.
        GameObject.Find("Rocket(Clone)").name = "first";
        // After moving to x -3 the rocket flies at -20 and is turned 180° about z.
        Run("move Player -3 0.5", "button Fire1");
        Rigidbody2D second = Get<Rigidbody2D>("Rocket(Clone)");
        Assert.Equal(-20f, second.velocity.x);
        Assert.Equal(180f, second.transform.rotation.eulerAngles.z);
    }

    [Fact]
    public void Camera_follows_the_sweeper_and_the_FPS_label_counts()
    {
        ToLevel(1, 1);
        Run("move Player 5 -1", "wait 0.05");
        // Within 0.05 s the camera sits at the sweeper's x and y with z -10; the two vectors are
        // compared by their text.
        Assert.Equal(new Vector3(5, -1, -10).ToString(), GameObject.Find("MainCamera").transform.position.ToString());
        Run("wait 1");
        // After a second the label reads 60.0 FPS, the rate of the engine's fixed 1/60 s frames.
        Assert.Equal("60.0 FPS", Text("lblFPS"));
    }

    [Fact]
    public void Reverse_gives_the_frames_backwards_and_leaves_the_clip()
    {
        tk2dSpriteAnimationClip clip = new tk2dSpriteAnimationClip { fps = 12, frames = new[] { 1, 2, 3 }.Select(i => new tk2dSpriteAnimationFrame { spriteId = i }).ToArray() };
        // Reverse returns a new clip with frames 3, 2, 1 and the same fps, and leaves the source
        // unchanged. The result is kept, so a second call returns the same object, and reversing
        // it returns the original clip.
        tk2dSpriteAnimationClip reversed = clip.Reverse();
        Assert.Equal(new[] { 3, 2, 1 }, reversed.frames.Select(f => f.spriteId));
        Assert.Equal(new[] { 1, 2, 3 }, clip.frames.Select(f => f.spriteId));
        Assert.Equal(12f, reversed.fps);
        Assert.Same(reversed, clip.Reverse());
        Assert.Same(clip, reversed.Reverse());
    }

    [Fact]
    public void Star_rating_by_sweepers_follows_the_level_thresholds()
    {
        ToLevel(1, 1);
        // For level 1-1, 1 or 2 sweepers earn 3 stars, 3 or 4 earn 2, 5 or 6 earn 1, and 7 earn
        // none.
        Assert.Equal(new[] { 3, 3, 2, 2, 1, 1, 0 }, new[] { 1, 2, 3, 4, 5, 6, 7 }.Select(Gmc.getStarsCount));
    }
}
