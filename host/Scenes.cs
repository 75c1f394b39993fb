// Builds the scenes the way the editor's scene files would lay them out: scene 0 the title, 1 the main
// menu, 2 to 76 the levels 1-1 to 3-25 (one layout for all). Objects carry the names that the scripts
// look up, fields are set and handlers wired as the inspector would. There is no art: the share
// picture is a blank Texture2D.
using System;
using UnityEngine;
using AnimationOrTween;

public static class Scenes
{
    public static void Build(int index)
    {
        // Each level scene covers 25 sublevels: scene 2 is 1-1, scene 29 is (27/25+1)-(27%25+1) =
        // 2-3, matching SubMenuCampainItem's (2-1)*25+1+3, and scene 76 is 3-25. Every index from
        // 2 up gets the same Level layout.
        if (index == 0) { Debug.Log("scene 0: title"); Title(); }
        else if (index == 1) { Debug.Log("scene 1: main menu"); Menu(); }
        else { Debug.Log("scene " + index + ": level " + ((index - 2) / 25 + 1) + "-" + ((index - 2) % 25 + 1)); Level(); }
    }

    static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, bool active = true)
    {
        GameObject go = new GameObject(name);
        // The parent is set before localPosition, so x and y are offsets from the parent; with no
        // parent they are world positions.
        if (parent != null) go.transform.parent = parent.transform;
        go.transform.localPosition = new Vector3(x, y, 0);
        // Objects made inactive still exist and keep their children, which are then inactive in
        // the hierarchy.
        go.SetActive(active);
        return go;
    }

    static T Add<T>(string name, GameObject parent, bool active = true) where T : Component, new()
    {
        // The component goes on a fresh child at the parent's origin, named for its role.
        return Make(name, parent, 0, 0, active).AddComponent<T>();
    }

    static UILabel Label(string name, GameObject parent, string key = null)
    {
        UILabel label = Add<UILabel>(name, parent);
        // Any non-null key, the empty string included, adds a UILocalize; a null key adds none.
        if (key != null) label.gameObject.AddComponent<UILocalize>().key = key;
        return label;
    }

    static UIButton Button(string name, GameObject parent, Action onClick)
    {
        UIButton button = Add<UIButton>(name, parent);
        button.onClick = onClick;
        return button;
    }

    static UIToggle Toggle(string name, GameObject parent, Action onChange)
    {
        UIToggle toggle = Add<UIToggle>(name, parent);
        toggle.onChange = onChange;
        return toggle;
    }

    static UIPlayTween PlayTween(GameObject on, GameObject target, int group, EnableCondition enable, DisableCondition disable)
    {
        UIPlayTween tween = on.AddComponent<UIPlayTween>();
        tween.tweenTarget = target;
        tween.tweenGroup = group;
        tween.ifDisabledOnPlay = enable;
        tween.disableWhenFinished = disable;
        return tween;
    }

    // A button that hides one panel and shows another through its UIPlayTweens.
    static GameObject Opens(string name, GameObject parent, GameObject hide, GameObject show, Action also = null)
    {
        GameObject button = Make(name, parent);
        // Both tweens use group 1. The hidden panel is switched off once its forward play ends,
        // and the shown panel is switched on before it plays. A null panel simply gets no tween.
        UIPlayTween hideTween = hide == null ? null : PlayTween(button, hide, 1, EnableCondition.DoNothing, DisableCondition.DisableAfterForward);
        UIPlayTween showTween = show == null ? null : PlayTween(button, show, 1, EnableCondition.EnableThenPlay, DisableCondition.DoNotDisable);
        // The handler captures the two tweens and plays both forward before running the extra
        // action, so btnResetYes closes pnlReset and then calls ResetYes.
        button.AddComponent<UIButton>().onClick = () =>
        {
            if (hideTween != null) hideTween.Play(true);
            if (showTween != null) showTween.Play(true);
            if (also != null) also();
        };
        return button;
    }

    static BoxCollider2D Box(GameObject go, float width, float height, bool trigger)
    {
        BoxCollider2D box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        return box;
    }

    static GameManager Manager(Spawner2 spawner)
    {
        GameObject go = Make("__GameManager");
        // The tag is set as well as the name: PlayerControl and SubMenuCampainItem find the
        // manager by the name "__GameManager".
        go.tag = "GameManager";
        GameManager gm = go.AddComponent<GameManager>();
        // In the menu the spawner is null, since Menu passes none.
        gm.currentSpawner = spawner;
        return gm;
    }

    static void Title()
    {
        GameObject start = Make("btnStart");
        LoadScene load = start.AddComponent<LoadScene>();
        // btnStart leads to scene 1, the main menu, with a one-second delay.
        load.Scene = 1;
        load.delay = 1f;
        // The method group is wired straight to the click, so a tap on btnStart calls LoadLevel on
        // this LoadScene.
        start.AddComponent<UIButton>().onClick = load.LoadLevel;
        Make("Pauser").AddComponent<Pauser>();
    }

    static void Menu()
    {
        Manager(null);
        GameObject managerObject = Make("__MainMenuManager");
        MainMenuManager m = managerObject.AddComponent<MainMenuManager>();
        managerObject.AddComponent<UIPlayTween>();
        managerObject.AddComponent<UIPlayTween>();

        m.pnlTransition = Make("pnlTransition");
        TweenPosition transition = Add<TweenPosition>("center", m.pnlTransition);
        transition.duration = 0.5f;
        // The transition tween starts disabled.
        transition.enabled = false;
        m.pnlMain = Make("pnlMain");
        // Only pnlMain and pnlTransition start active; each other panel waits for a button or the
        // manager to show it.
        m.pnlLoading = Make("pnlLoading", null, 0, 0, false);
        m.pnlSubmenu = Make("pnlSubmenu", null, 0, 0, false);
        m.pnlQuit = Make("pnlQuit", null, 0, 0, false);
        m.pnlStatistics = Make("pnlStatistics", null, 0, 0, false);
        m.pnlTutorial = Make("pnlTutorial", null, 0, 0, false);
        m.pnlAchievement = Make("pnlAchievement", null, 0, 0, false);
        m.pnlReset = Make("pnlReset", null, 0, 0, false);
        m.pnlLanguage = Make("pnlLanguage", null, 0, 0, false);
        m.pnlBuy = Make("pnlBuy", null, 0, 0, false);

        // The buy button stays on screen over the main panel and the level list.
        m.btnBuy = Button("btnBuy", null, m.ShowBuy).gameObject;
        // The two tweens on btnBuy use different groups, 2 for pnlSubmenu and 1 for pnlBuy, and
        // neither switches its panel off.
        PlayTween(m.btnBuy, m.pnlSubmenu, 2, EnableCondition.EnableThenPlay, DisableCondition.DoNotDisable);
        PlayTween(m.btnBuy, m.pnlBuy, 1, EnableCondition.EnableThenPlay, DisableCondition.DoNotDisable);
        Button("btnBuyPremium", m.pnlBuy, m.showBuyPremium);
        Button("btnBuyClose", m.pnlBuy, m.HideBuy);

        // Play hides pnlMain, shows pnlSubmenu and then calls ShowSubmenu; the result is also kept
        // in m.btnPlay.
        m.btnPlay = Opens("btnPlay", m.pnlMain, m.pnlMain, m.pnlSubmenu, m.ShowSubmenu);
        Opens("btnStatistics", m.pnlMain, m.pnlMain, m.pnlStatistics);
        Opens("btnAchievements", m.pnlMain, m.pnlMain, m.pnlAchievement);
        Opens("btnLanguage", m.pnlMain, m.pnlMain, m.pnlLanguage);
        Opens("btnTutorial", m.pnlMain, m.pnlMain, m.pnlTutorial);
        Button("btnLeaderboard", m.pnlMain, m.showLeaderBoardsUI);
        Button("btnGooglePlayAchievements", m.pnlMain, m.showAchievementsUI);
        Button("btnShare", m.pnlMain, m.showShare);
        Button("btnFacebook", m.pnlMain, m.showFacebook);
        Button("btnTwitter", m.pnlMain, m.showTwitter);
        Button("btnRate", m.pnlMain, m.showRatingPage);
        m.chkMuteMusic = Toggle("chkMuteMusic", m.pnlMain, m.MuteMusic);
        m.chkMuteSFX = Toggle("chkMuteSFX", m.pnlMain, m.MuteSFX);
        Button("btnBack", m.pnlTutorial, m.BackClick);
        Button("btnQuitYes", m.pnlQuit, m.QuitYes);
        Button("btnQuitNo", m.pnlQuit, m.QuitNo);
        // Reset opens pnlReset without hiding pnlStatistics behind it.
        Opens("btnReset", m.pnlStatistics, null, m.pnlReset);
        // Both answers close pnlReset; only Yes also calls ResetYes.
        Opens("btnResetYes", m.pnlReset, m.pnlReset, null, m.ResetYes);
        Opens("btnResetNo", m.pnlReset, m.pnlReset, null);
        Button("btnEnglish", m.pnlLanguage, m.setLanguageEnglish);
        Button("btnPortuguese", m.pnlLanguage, m.setLanguagePortuguese);
        Button("btnSpanish", m.pnlLanguage, m.setLanguageSpanish);

        m.lblScore = Label("lblScore", m.pnlStatistics);
        m.lblSweepersCount = Label("lblSweepersCount", m.pnlStatistics);
        m.lblTimeCount = Label("lblTimeCount", m.pnlStatistics);
        m.lblStarsCount = Label("lblStarsCount", m.pnlStatistics);
        m.lblGoldenStarsCount = Label("lblGoldenStarsCount", m.pnlStatistics);
        m.lblLevelsCount = Label("lblLevelsCount", m.pnlStatistics);
        // The level title and the top-right label sit at the root, outside every panel.
        m.lblLevelTitle = Label("lblLevelTitle", null);
        m.lblTopRight = Label("lblTopRight", null);

        GameObject scrollView = Make("ScrollView", m.pnlSubmenu);
        m.mainScrollView = scrollView.AddComponent<UIScrollView>();
        // The three grids lie 700 apart at x -300, 400 and 1100 under the scroll view; Game's
        // "level" command indexes them 1 to 3.
        m.goMenuGrid1 = Make("Grid1", scrollView, -300, 240).transform;
        m.goMenuGrid2 = Make("Grid2", scrollView, 400, 240).transform;
        m.goMenuGrid3 = Make("Grid3", scrollView, 1100, 240).transform;
        m.LevelsScrollBar = Add<UIScrollBar>("LevelsScrollBar", m.pnlSubmenu);
        // Each scrollbar change runs onLevelsDrag first, then SaveCurrentScene.
        m.LevelsScrollBar.onChange = () => { m.onLevelsDrag(); m.SaveCurrentScene(); };
        // The submenu's mute toggles call the same handlers as those on pnlMain.
        m.chkMuteMusic2 = Toggle("chkMuteMusic2", m.pnlSubmenu, m.MuteMusic);
        m.chkMuteSFX2 = Toggle("chkMuteSFX2", m.pnlSubmenu, m.MuteSFX);

        GameObject[] backgrounds = new GameObject[4];
        string[] colours = { "bgGreen", "bgYellow", "bgGray", "bgBlue" };
        for (int i = 0; i < 4; i++)
        {
            // Only bgGreen (i == 0) starts active; each background carries a sky and a hills
            // sprite.
            backgrounds[i] = Make(colours[i], null, 0, 0, i == 0);
            Add<tk2dSprite>("sky", backgrounds[i]);
            Add<tk2dSprite>("hills", backgrounds[i]);
        }
        m.bgGreen = backgrounds[0];
        m.bgYellow = backgrounds[1];
        m.bgGray = backgrounds[2];
        m.bgBlue = backgrounds[3];

        // The level button prefab.
        GameObject item = Make("MenuItem");
        GameObject button = Make("Button", item);
        button.AddComponent<UIDragScrollView>();
        button.AddComponent<SubMenuCampainItem>();
        Label("lblLevel", button);
        // Each of Star1, Star2, Star3 and GoldenStar gets a child named Star, so the item holds
        // four objects of that name under different parents.
        foreach (string star in new[] { "Star1", "Star2", "Star3", "GoldenStar" }) Make("Star", Make(star, button));
        Make("Lock", button);
        // The manager gets the object returned by Engine.Prefab, not item itself.
        m.goMenuItem = Engine.Prefab(item).transform;

        // The nesting reads pnlAchievement/content/pnlList/ScrollView, with UIGrid under the
        // scroll view.
        GameObject list = Make("ScrollView", Make("pnlList", Make("content", m.pnlAchievement)));
        list.AddComponent<UIScrollView>();
        Make("UIGrid", list);
        GameObject row = Make("AchievementItem");
        row.AddComponent<UIDragScrollView>();
        // The three text labels get a UILocalize with an empty key, while CurrentCount gets none.
        Label("MainLabel", row, "");
        Label("DescLabel", row, "");
        Label("CurrentCountDesc", row, "");
        Make("icon_check", row);
        Label("CurrentCount", row);
        m.pnlAchievementItem = Engine.Prefab(row).transform;

        // Its 512x512 size is what the share log reports as the image.
        m.shareTexture = new Texture2D(512, 512);
    }

    static void Level()
    {
        // The rocket's Rigidbody2D is added to the object Prefab returned, and Gun.rocket takes
        // that body.
        GameObject rocket = Engine.Prefab(Make("Rocket"));
        rocket.AddComponent<Rigidbody2D>();
        GameObject sweeper = Make("Sweeper");
        // The tag and the layer are both "Player"; the layer index is looked up by name.
        sweeper.tag = "Player";
        sweeper.layer = LayerMask.NameToLayer("Player");
        Box(sweeper, 1, 1, false);
        sweeper.AddComponent<Rigidbody2D>();
        sweeper.AddComponent<Animator>();
        sweeper.AddComponent<PlayerControl>();
        // The gun sits half a unit to the sweeper's right, in local space.
        GameObject gun = Make("Gun", sweeper, 0.5f, 0);
        gun.AddComponent<Gun>().rocket = rocket.GetComponent<Rigidbody2D>();
        gun.AddComponent<AudioSource>();
        // The sweeper is made a prefab only after its gun and components are attached, and
        // Spawner2.Spawn instantiates copies of it at the spawner.
        Engine.Prefab(sweeper);

        // The spawner stands at (0, 0.5), where each sweeper appears.
        Spawner2 spawner = Make("Spawner", null, 0, 0.5f).AddComponent<Spawner2>();
        spawner.sweeper = sweeper;
        Manager(spawner);
        LevelManager lm = Make("__LevelManager").AddComponent<LevelManager>();
        lm.LevelBots = new[] { 2, 4, 6 };
        GameObject commands = Make("_GameMenuCommands");
        GameMenuCommands gmc = commands.AddComponent<GameMenuCommands>();
        commands.AddComponent<UIPlayTween>();

        // The opening transition shows the controls when it ends.
        gmc.pnlTransition = Make("pnlTransition");
        TweenScale opening = Add<TweenScale>("center", gmc.pnlTransition);
        opening.to = new Vector3(1, 1, 1);
        opening.duration = 0.5f;
        // The opening scales the transition's center to (1, 1, 1) over half a second, then calls
        // OnReady.
        opening.onFinished = gmc.OnReady;

        gmc.pnlMain = Make("pnlMain");
        Button("btnPause", gmc.pnlMain, gmc.onPause);
        // pnlControls, and with it btnSpawn, starts inactive.
        gmc.pnlControls = Make("pnlControls", null, 0, 0, false);
        Button("btnSpawn", gmc.pnlControls, spawner.Spawn);

        gmc.pnlPause = Make("pnlPause", null, 0, 0, false);
        Label("Label", Make("Title", gmc.pnlPause));
        Button("btnResume", gmc.pnlPause, gmc.ResumeClick);
        Button("btnRestart", gmc.pnlPause, gmc.RestartClick);
        Button("btnLevels", gmc.pnlPause, gmc.LevelsClick);
        Button("btnMainMenu", gmc.pnlPause, gmc.MainMenuClick);
        gmc.chkMuteMusic = Toggle("chkMuteMusic", gmc.pnlPause, gmc.MuteMusic);
        gmc.chkMuteSFX = Toggle("chkMuteSFX", gmc.pnlPause, gmc.MuteSFX);

        gmc.pnlEndLevel = Make("pnlEndLevel", null, 0, 0, false);
        // The title label gets the key "LEVEL COMPLETE"; the pause title gets no key.
        Label("Label", Make("Title", gmc.pnlEndLevel), "LEVEL COMPLETE");
        GameObject slots = Make("stars", gmc.pnlEndLevel);
        // The slots StarSlot01 to StarSlot03 each hold an inactive Star, as does GoldenStar.
        for (int i = 1; i <= 3; i++) Make("Star", Make("StarSlot0" + i, slots), 0, 0, false);
        Make("Star", Make("GoldenStar", gmc.pnlEndLevel), 0, 0, false);
        Label("lblScore", gmc.pnlEndLevel);
        UILabel highScore = Label("lblHighScore", gmc.pnlEndLevel);
        highScore.text = "NEW HIGH SCORE";
        // The label carries its text but starts disabled, so Game's show prints "(label hidden)"
        // for it.
        highScore.enabled = false;
        // The two LabelCount labels differ only by their parents, Time and Bots.
        Label("LabelCount", Make("Time", gmc.pnlEndLevel));
        Label("LabelCount", Make("Bots", gmc.pnlEndLevel));
        // btnMenu uses the same handler as the pause panel's btnLevels.
        Button("btnMenu", gmc.pnlEndLevel, gmc.LevelsClick);
        gmc.btnNext = Button("btnNext", gmc.pnlEndLevel, gmc.NextClick);
        Button("btnRestart", gmc.pnlEndLevel, gmc.RestartClick);
        Button("btnShare", gmc.pnlEndLevel, gmc.shareScreen);

        gmc.pnlMainStars = Make("pnlMainStars");
        for (int i = 1; i <= 3; i++) Make("Star", Make("StarSlot0" + i, gmc.pnlMainStars), 0, 0, false);
        gmc.pnlBest = Make("pnlBest");
        Label("lblBestScore", gmc.pnlBest);
        gmc.pnlGoldenStar = Make("pnlGoldenStar");
        // In pnlGoldenStar the Star holds both the count label and a nested Star; in
        // pnlGoldenStar2 the label sits directly under its Star.
        GameObject golden = Make("Star", gmc.pnlGoldenStar);
        Label("lblGoldenStarCount", golden);
        Make("Star", golden);
        gmc.pnlGoldenStar2 = Make("pnlGoldenStar2", null, 0, 0, false);
        Label("lblGoldenStarCount", Make("Star", gmc.pnlGoldenStar2));

        // An achievement shows for two seconds (its group 1 tween), then hides.
        gmc.pnlAchievement = Make("pnlAchievement", null, 0, 0, false);
        GameObject listItem = Make("ListItem01", gmc.pnlAchievement);
        Label("MainLabel", listItem, "");
        Label("DescLabel", listItem, "");
        TweenScale shown = gmc.pnlAchievement.AddComponent<TweenScale>();
        // With from equal to to, the scale never changes; only the two-second timing matters.
        shown.from = shown.to = new Vector3(1, 1, 1);
        shown.duration = 2f;
        shown.tweenGroup = 1;
        shown.enabled = false;

        // Three stars, each a trigger child that leaves a pickup effect.
        GameObject effect = Engine.Prefab(Make("StarEffect"));
        tk2dSpriteAnimator animator = effect.AddComponent<tk2dSpriteAnimator>();
        // Six frames at 12 fps make a half-second pickup clip.
        animator.clip = new tk2dSpriteAnimationClip { name = "StarPickup", fps = 12, frames = new tk2dSpriteAnimationFrame[6] };
        effect.AddComponent<AutoDestroyAnimation>();
        for (int i = 1; i <= 3; i++)
        {
            // 2 + 2 * i puts the stars at x 4, 6 and 8, all at y 2; each trigger is a 1x1 child at
            // its star's origin.
            GameObject trigger = Make("Trigger", Make("Star" + i, null, 2 + 2 * i, 2));
            Box(trigger, 1, 1, true);
            ItemTrigger item = trigger.AddComponent<ItemTrigger>();
            item.effect = effect;
            item.sfx = "Star";
        }

        // The exit pulls a sweeper in with a copy of its own scale and spin tweens.
        GameObject exit = Make("Exit", null, 12, 0.5f);
        Box(exit, 1, 1, true);
        GameObject burst = Make("ExitEffect", exit);
        burst.AddComponent<ParticleSystem>();
        exit.AddComponent<LevelTrigger>().effect = burst;
        // Both tweens start disabled and last 0.3 s: the scale starts from 1 and the spin turns to
        // 360 degrees about z.
        TweenScale shrink = exit.AddComponent<TweenScale>();
        shrink.from = new Vector3(1, 1, 1);
        shrink.duration = 0.3f;
        shrink.enabled = false;
        TweenRotation spin = exit.AddComponent<TweenRotation>();
        spin.to = new Vector3(0, 0, 360);
        spin.duration = 0.3f;
        spin.enabled = false;

        // The hammer hangs over the ground; its zone starts it and its head's rays hit.
        GameObject hammer = Make("Hammer", null, 16, 4);
        hammer.AddComponent<Rigidbody2D>();
        Hammer h = hammer.AddComponent<Hammer>();
        h.moveToSpeed = 4;
        h.moveBackSpeed = 2;
        // The hammer drops from (16, 4) to (16, 1.5) at speed 4 and goes back at 2.
        h.moveTo = new Vector3(16, 1.5f, 0);
        // Offsets are local, so the zone's 2x4 box is centred at (16, 1) and the head's box at
        // (16, 3); only the head is marked hitTrigger.
        GameObject zone = Make("Zone", hammer, 0, -3);
        Box(zone, 2, 4, true);
        zone.AddComponent<HammerTrigger>();
        GameObject head = Make("Head", hammer, 0, -1);
        Box(head, 1.1f, 1, true);
        head.AddComponent<HammerTrigger>().hitTrigger = true;
        GameObject ground = Make("Ground", null, 16, -0.5f);
        // The ground tag is lowercase "ground", and its box is solid (not a trigger), 4x1, centred
        // at (16, -0.5).
        ground.tag = "ground";
        ground.layer = LayerMask.NameToLayer("Ground");
        Box(ground, 4, 1, false);

        GameObject platform = Make("Platform", null, 20, 3);
        platform.AddComponent<Rigidbody2D>();
        MovePlatform move = platform.AddComponent<MovePlatform>();
        move.velocity = 2;
        // The platform moves between its start (20, 3) and pointB (24, 3) at velocity 2.
        move.pointB = new Vector3(24, 3, 0);

        GameObject gear = Make("Gear", null, 28, 3);
        GameObject gear2 = Make("Gear2", null, 30, 3);
        GameObject saw = Make("SawDisk", null, 29, 1);
        TweenPosition sawTween = saw.AddComponent<TweenPosition>();
        sawTween.from = new Vector3(29, 1, 0);
        sawTween.to = new Vector3(29, 2.5f, 0);
        // The saw's tween runs from (29, 1) up to (29, 2.5) and starts disabled.
        sawTween.enabled = false;
        foreach (GameObject g in new[] { gear, gear2 })
        {
            g.AddComponent<Rigidbody2D>().angularVelocity = 100;
            Gear script = g.AddComponent<Gear>();
            // Only Gear lists Gear2 and the saw; Gear2 gets empty arrays, not null. Both gears
            // start spinning at 100.
            script.gears = g == gear ? new[] { gear2 } : new GameObject[0];
            script.sawdisks = g == gear ? new[] { saw } : new GameObject[0];
        }

        Props("PropSpawner", BackgroundPropSpawner.Direction.Horizontal, -20, 5, 10, 0);
        Props("PropSpawnerV", BackgroundPropSpawner.Direction.Vertical, -20, -10, 6, 3);

        // The camera follows ten units back along z.
        Make("MainCamera").AddComponent<FollowPlayer>().offset = new Vector3(0, 0, -10);
        Label("lblFPS", null).gameObject.AddComponent<FPSCounterNGUI>();
    }

    // Clouds drift across a 10x4 area without end; bubbles rise through a 6x4 one until more than showCount have left.
    static void Props(string name, BackgroundPropSpawner.Direction direction, float x, float y, float width, int showCount)
    {
        // The prefab is named after the direction, "HorizontalProp" or "VerticalProp".
        GameObject prop = Engine.Prefab(Make(direction + "Prop"));
        prop.AddComponent<Rigidbody2D>();
        BackgroundPropSpawner spawner = Make(name).AddComponent<BackgroundPropSpawner>();
        spawner.backgroundProp = prop.GetComponent<Rigidbody2D>();
        spawner.direction = direction;
        spawner.showCount = showCount;
        spawner.SpawnArea = Make(name + "Area", null, x, y);
        // The spawn area is a solid box, width by 4, centred at (x, y): 10 wide at (-20, 5) for
        // clouds, 6 wide at (-20, -10) for bubbles.
        Box(spawner.SpawnArea, width, 4, false);
        // Spawns come every 1 to 3 s, at speeds 1 to 2, scaled up to 1.5.
        spawner.minTimeBetweenSpawns = 1;
        spawner.maxTimeBetweenSpawns = 3;
        spawner.minSpeed = 1;
        spawner.maxSpeed = 2;
        spawner.maxScale = 1.5f;
    }
}
