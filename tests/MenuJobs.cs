/*
 * Menu checks, run by xUnit on Play. Tests start at the title or in the main menu with PlayerPrefs
 * seeded as saved progress. They press buttons, keys, toggles and the level scroll bar through
 * Run. They then check the menu's labels, panels and level items, the saved preferences, and the
 * lines the platform services print. Menu and Item look up the menu manager and a level's list
 * item afresh on every call, so they follow each reload of the menu by ToMenu.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuJobs : Play
{
    static MainMenuManager Menu { get { return Get<MainMenuManager>("__MainMenuManager"); } }

    static Transform Item(int level, int sublevel)
    {
        // Level 1, 2 or 3 picks its grid at index level − 1. Single fails unless exactly one item
        // in that grid has the sublevel, and passing true also searches hidden items.
        Transform grid = new[] { Menu.goMenuGrid1, Menu.goMenuGrid2, Menu.goMenuGrid3 }[level - 1];
        return grid.GetComponentsInChildren<SubMenuCampainItem>(true).Single(i => i.sublevel == sublevel).transform;
    }

    [Fact]
    public void Start_button_loads_the_menu_after_its_delay()
    {
        Assert.Contains("scene 0: title", Start());
        // The Start button loads the menu after a delay: it has not loaded at 0.9 s and has by 1.1
        // s.
        Assert.DoesNotContain("scene 1", Run("tap btnStart", "wait 0.9"));
        Assert.Contains("scene 1: main menu", Run("wait 0.2"));
    }

    [Fact]
    public void P_pauses_the_title_and_resumes_it()
    {
        Start();
        Run("key P");
        // After P the title's timeScale is 0, and a Start tap has loaded nothing after 2 s. The
        // second P resumes, and the menu loads within a second.
        Assert.Equal(0f, Time.timeScale);
        Assert.DoesNotContain("scene 1", Run("tap btnStart", "wait 2"));
        Assert.Contains("scene 1", Run("key P", "wait 1"));
    }

    [Fact]
    public void Menu_opens_from_saved_progress()
    {
        // Saved progress: 2 stars and the golden star on 1-1, 2 stars in all, a ScoreCount of 500
        // and 3661 s of play time.
        PlayerPrefs.SetInt("Level_1_Sublevel_1_Stars", 2);
        PlayerPrefs.SetInt("Level_1_Sublevel_1_GoldenStar", 1);
        PlayerPrefs.SetInt("StarsCount", 2);
        PlayerPrefs.SetInt("ScoreCount", 500);
        PlayerPrefs.SetFloat("TimeCount", 3661);
        PlayerPrefs.SetInt("Achieve4", 1);
        string printed = ToMenu();

        Assert.Contains("music MainMenu", printed);
        Assert.Contains("billing: store set up", printed);
        Assert.Contains("AdMob: set up", printed);
        // 2 of 225, the total being 75 levels at 3 stars each.
        Assert.Equal("2/225", Menu.lblTopRight.text);
        Assert.True(Item(1, 1).Find("Star2/Star").gameObject.activeSelf);
        Assert.False(Item(1, 1).Find("Star3/Star").gameObject.activeSelf);
        Assert.True(Item(1, 1).Find("GoldenStar/Star").gameObject.activeSelf);
        // 1-2 shows no lock though no Unlock key was set for it, while 1-3 is locked and its level
        // label is off.
        Assert.False(Item(1, 2).Find("Lock").gameObject.activeSelf);
        Assert.True(Item(1, 3).Find("Lock").gameObject.activeSelf);
        Assert.False(Item(1, 3).Find("lblLevel").GetComponent<UILabel>().enabled);
        Assert.Equal(75, Menu.pnlSubmenu.GetComponentsInChildren<SubMenuCampainItem>(true).Length);
        // ScoreCount is shown at half its stored value, so 500 reads 250.
        Assert.Equal("250", Menu.lblScore.text);
        // 3661 s is 1 h 1 min 1 s. The statistics show 01:01:01, and achievement row 29 shows
        // 00.01:01:01 with a leading day field.
        Assert.Equal("01:01:01", Menu.lblTimeCount.text);
        // 2/75 matches the two levels without a lock, 1-1 and 1-2.
        Assert.Equal("2/75", Menu.lblLevelsCount.text);
        Assert.Equal("1/75", Menu.lblGoldenStarsCount.text);

        Transform rows = Menu.pnlAchievement.transform.Find("content/pnlList/ScrollView/UIGrid");
        // The 32 rows run in order, so index 3 is Achieve4, and the last row is achievement 32,
        // which counts the one achievement already earned.
        Assert.Equal(32, rows.childCount);
        Assert.Equal("250", rows.GetChild(0).Find("CurrentCount").GetComponent<UILabel>().text);
        Assert.True(rows.GetChild(3).Find("icon_check").gameObject.activeSelf);
        Assert.Equal("00.01:01:01", rows.GetChild(29).Find("CurrentCount").GetComponent<UILabel>().text);
        Assert.Equal("1", rows.GetChild(31).Find("CurrentCount").GetComponent<UILabel>().text);
        Assert.Equal("Achievement 32 1", rows.GetChild(31).Find("MainLabel").GetComponent<UILocalize>().key);
    }

    [Fact]
    public void Back_key_closes_the_panels_then_asks_to_quit()
    {
        ToMenu();
        // Escape closes the top panel first: the reset question, then statistics, then the level
        // list.
        Run("tap btnStatistics", "tap btnReset", "key Escape");
        Assert.False(Shown("pnlReset"));
        Assert.True(Shown("pnlStatistics"));
        Run("key Escape");
        Assert.True(Shown("pnlMain") && !Shown("pnlStatistics"));
        Run("tap btnPlay", "key Escape");
        Assert.True(Shown("pnlMain") && !Shown("pnlSubmenu"));
        // From the main panel Escape opens the quit question. No, or Escape again, closes it, and
        // Yes sets Engine.QuitRequested.
        Run("key Escape", "tap btnQuitNo");
        Assert.False(Shown("pnlQuit"));
        Run("key Escape", "key Escape");
        Assert.False(Shown("pnlQuit"));
        Run("key Escape", "tap btnQuitYes");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void An_unlocked_level_opens_its_scene_after_the_transition()
    {
        PlayerPrefs.SetInt("Level_1_Sublevel_2_Unlock", 1);
        ToMenu();
        // The level loads between 0.4 and 0.6 s after the tap.
        Assert.DoesNotContain("scene", Run("tap btnPlay", "level 1 2", "wait 0.4"));
        Assert.Contains("scene 3: level 1-2", Run("wait 0.2"));
        Assert.Equal(1, Gm.LevelIndex);
        Assert.Equal(2, Gm.SubLevelIndex);
    }

    [Fact]
    public void A_locked_level_does_nothing()
    {
        ToMenu();
        // 1-3 has no Unlock key, so tapping it loads nothing and SubLevelIndex stays 0.
        Assert.DoesNotContain("scene", Run("tap btnPlay", "level 1 3", "wait 1"));
        Assert.Equal(0, Gm.SubLevelIndex);
    }

    [Fact]
    public void Levels_past_scene_26_open_the_buy_panel_unless_premium()
    {
        PlayerPrefs.SetInt("Level_2_Sublevel_1_Unlock", 1);
        ToMenu();
        // Even unlocked, 2-1 (scene 27) opens only the buy panel without premium.
        Assert.DoesNotContain("scene", Run("tap btnPlay", "level 2 1", "wait 1"));
        Assert.True(Shown("pnlBuy"));

        AndroidInAppPurchaseManager.bought.Add(GPaymnetManager.PREMIUM_ITEM);
        // The menu is opened again so the purchase just recorded is read.
        ToMenu();
        Assert.Contains("scene 27: level 2-1", Run("tap btnPlay", "level 2 1", "wait 1"));
    }

    [Fact]
    public void Reset_wipes_progress_and_keeps_the_first_level_open()
    {
        PlayerPrefs.SetInt("Level_1_Sublevel_1_Stars", 3);
        PlayerPrefs.SetInt("Level_2_Sublevel_1_Unlock", 1);
        PlayerPrefs.SetInt("StarsCount", 3);
        PlayerPrefs.SetInt("SweepersCount", 9);
        PlayerPrefs.SetInt("Achieve7", 1);
        ToMenu();
        // Reset clears stars, unlocks and achievements but saves 1-1 as unlocked; the counters
        // drop to 0 and 2-1 is locked again.
        Run("tap btnStatistics", "tap btnReset", "tap btnResetYes");
        Assert.False(Shown("pnlReset"));
        Assert.Equal(0, Pref("Level_1_Sublevel_1_Stars") + Pref("Level_2_Sublevel_1_Unlock") + Pref("Achieve7"));
        Assert.Equal(1, Pref("Level_1_Sublevel_1_Unlock"));
        Assert.Equal("0", Menu.lblSweepersCount.text);
        Assert.Equal("0/225", Menu.lblTopRight.text);
        Assert.True(Item(2, 1).Find("Lock").gameObject.activeSelf);
        Assert.False(Item(1, 1).Find("Lock").gameObject.activeSelf);
    }

    [Fact]
    public void Mute_toggles_are_kept_and_silence_the_next_start()
    {
        ToMenu();
        // Each toggle is saved as 1 when on. On the next start no menu music plays and chkMuteSFX2
        // comes back on.
        Run("toggle chkMuteMusic on", "toggle chkMuteSFX on");
        Assert.Equal(1, Pref("MusicMute"));
        Assert.Equal(1, Pref("MuteSFX"));
        string printed = ToMenu();
        Assert.DoesNotContain("music MainMenu", printed);
        Assert.True(Menu.chkMuteSFX2.value);
        Run("toggle chkMuteMusic off");
        Assert.Equal(0, Pref("MusicMute"));
        Assert.False(Gm.MusicMute);
    }

    [Fact]
    public void Language_is_kept_and_restored_at_the_next_start()
    {
        ToMenu();
        Run("tap btnLanguage", "tap btnSpanish");
        Assert.Equal("Spanish", PlayerPrefs.GetString("Language"));
        // The language is reset in memory only. The next start restores Spanish from the saved
        // Language, so the share text is in Spanish.
        Localization.language = "English";
        ToMenu();
        Assert.Contains("¡Ven a jugar conmigo!", Run("key Escape", "tap btnShare"));
    }

    [Fact]
    public void Level_scroll_cross_fades_the_backgrounds_and_is_saved()
    {
        ToMenu();
        // At 0.5 the yellow and gray backgrounds are at half alpha and green is hidden. At 0.1
        // green is full and yellow is at 0.3, and the last position is saved as CurrentScene.
        Run("tap btnPlay", "scroll LevelsScrollBar 0.5");
        Assert.Equal(0.5f, Menu.bgYellow.GetComponentsInChildren<tk2dSprite>()[0].color.a, 2);
        Assert.Equal(0.5f, Menu.bgGray.GetComponentsInChildren<tk2dSprite>()[1].color.a, 2);
        Assert.Equal(0f, Menu.bgGreen.GetComponentsInChildren<tk2dSprite>()[0].color.a);
        Run("scroll LevelsScrollBar 0.1");
        Assert.Equal(1f, Menu.bgGreen.GetComponentsInChildren<tk2dSprite>()[0].color.a);
        Assert.Equal(0.3f, Menu.bgYellow.GetComponentsInChildren<tk2dSprite>()[0].color.a, 2);
        Assert.Equal(0.1f, PlayerPrefs.GetFloat("CurrentScene"), 3);
    }

    [Fact]
    public void Buying_premium_is_answered_unpaid_and_closes_the_panel()
    {
        ToMenu();
        Run("tap btnBuy");
        Assert.True(Shown("pnlBuy"));
        // The purchase is answered as not paid. The panel closes, Buy stays enabled, isPremium is
        // false and isp stays 0.
        Assert.Contains("not paid", Run("tap btnBuyPremium"));
        Assert.False(Shown("pnlBuy"));
        Assert.True(Menu.btnBuy.GetComponent<UIButton>().isEnabled);
        Assert.False(Gm.isPremium);
        Assert.Equal(0, Pref("isp"));
        // The same on a later visit to the menu.
        Run("tap btnPlay", "level 1 1", "wait 1.1", "tap btnPause", "tap btnMainMenu", "wait 0.6", "tap btnBuy");
        Assert.Contains("not paid", Run("tap btnBuyPremium"));
        Assert.False(Shown("pnlBuy"));
        Assert.True(Menu.btnBuy.GetComponent<UIButton>().isEnabled);
    }

    [Fact]
    public void A_premium_player_gets_a_disabled_buy_button()
    {
        // The premium item is recorded as bought before the menu opens. A tap on Buy shows no
        // panel, a second prints that btnBuy is disabled, and the next menu starts with it
        // disabled.
        AndroidInAppPurchaseManager.bought.Add(GPaymnetManager.PREMIUM_ITEM);
        ToMenu();
        Assert.True(Gm.isPremium);
        Run("tap btnBuy");
        Assert.False(Shown("pnlBuy"));
        Assert.Contains("btnBuy is disabled", Run("tap btnBuy"));
        ToMenu();
        Assert.False(Menu.btnBuy.GetComponent<UIButton>().isEnabled);
    }

    [Fact]
    public void Leaderboard_and_achievements_open_after_signing_in()
    {
        PlayerPrefs.SetInt("ScoreCount", 500);
        PlayerPrefs.SetInt("Achieve3", 1);
        ToMenu();
        // The first leaderboard tap signs in and shows the board with 250, half the stored 500.
        // The achievements button then reports the earned achievement 3 by its id.
        string printed = Run("tap btnLeaderboard", "wait 0.1");
        Assert.Contains("Google Play: signed in", printed);
        Assert.Contains("Google Play leaderboards: LEADERBOARD_ID_PLACEHOLDER 250", printed);
        Assert.Contains("Google Play achievements: ACHIEVEMENT_ID_03", Run("tap btnGooglePlayAchievements", "wait 0.1"));
    }

    [Fact]
    public void Share_social_pages_rating_and_back()
    {
        ToMenu();
        string printed = Run("tap btnShare", "tap btnFacebook", "tap btnTwitter", "tap btnRate");
        // The menu share carries a 512x512 image. The social and rating buttons only print the
        // address they would open.
        Assert.Contains("with a 512x512 image:\nCome and play with me!", printed);
        Assert.Contains("open URL https://www.facebook.com/examplegame", printed);
        Assert.Contains("open URL https://www.twitter.com/examplegame", printed);
        Assert.Contains("rating page market://details?id=ANDROID_PACKAGE_NAME", printed);
        // From the tutorial, Back loads scene 2, level 1-1.
        Assert.Contains("scene 2: level 1-1", Run("tap btnTutorial", "tap btnBack", "wait 0.1"));
    }
}
