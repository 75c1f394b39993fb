/*
 * Drives the main menu scene. On Start it finds the shared GameManager and syncs the sound
 * toggles. It then rebuilds three 25-item level grids, the statistics labels and a 32-row
 * achievement list, all from PlayerPrefs. Panels are swapped through ShowPanel, which reuses the
 * two UIPlayTween components on this object, and Update maps Escape to closing whichever panel is
 * on top. Dragging the levels scroll bar cross-fades background sprite groups through SetBG, and
 * tapping a level plays a transition before its scene loads. Leaderboard and achievement buttons
 * set a flag and start connecting, and FixedUpdate finishes the request once connected.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class MainMenuManager : MonoBehaviour
{
	
	public string mainMenuTitle;
	/// <summary>
	/// Activated on Start and later tweened out from the tapped level by LoadLevel, so its child
	/// "center" must carry a TweenPosition.
	/// </summary>
	public GameObject pnlTransition;
	
	public GameObject pnlMain;
	public GameObject pnlLoading;
	public GameObject pnlSubmenu;
	public GameObject pnlQuit;
	public GameObject pnlStatistics;
	public GameObject pnlTutorial;
	
	public GameObject pnlAchievement;
	/// <summary>
	/// Prefab cloned once per achievement row by LoadAchievements; it needs a UIDragScrollView and
	/// the MainLabel, DescLabel, CurrentCountDesc, CurrentCount and icon_check children looked up
	/// there.
	/// </summary>
	public Transform pnlAchievementItem;
	public GameObject[] pnlAchievementItems;
	
	public GameObject pnlReset;
	
	public GameObject pnlLanguage;
	
	public GameObject pnlBuy;
	public GameObject btnBuy;
	public GameObject btnPlay;
	
	public UIScrollBar LevelsScrollBar;
	
	public GameObject bgGreen;
	public GameObject bgYellow;
	public GameObject bgGray;
	public GameObject bgBlue;
	
	/// <summary>
	/// Prefab cloned for each level button; it needs a child "Button" holding a UIDragScrollView, a
	/// SubMenuCampainItem, and lblLevel, Star1-3, GoldenStar and Lock children.
	/// </summary>
	public Transform goMenuItem;
	public UIScrollView mainScrollView;
	public Transform goMenuGrid1;
	public Transform goMenuGrid2;
	public Transform goMenuGrid3;
	public UILabel lblLevelTitle;
	public UILabel lblTopRight;
	
	public UIToggle chkMuteMusic;
	public UIToggle chkMuteSFX;
	public UIToggle chkMuteMusic2;
	public UIToggle chkMuteSFX2;
	
	public UILabel lblScore;
	public UILabel lblSweepersCount;
	public UILabel lblTimeCount;
	public UILabel lblStarsCount;
	public UILabel lblGoldenStarsCount;
	public UILabel lblLevelsCount;
	
	private GameManager gm;
	/// <summary>
	/// First sublevel of the row NewItem is currently filling; reset to 1 before each grid and
	/// moved to 6, 11, 16 and 21 as rows begin.
	/// </summary>
	private int iCol = 1;
	
	/// <summary>
	/// Panel HideBuy returns to: 1 for pnlMain, 2 for pnlSubmenu, as recorded by ShowBuy; while it
	/// is 0 neither is reopened.
	/// </summary>
	private int BackTo;
	
	public Texture2D shareTexture;

	/// <summary>
	/// Pending requests set by the leaderboard and achievement buttons, consumed by FixedUpdate
	/// once the connection reports connected.
	/// </summary>
	bool showLeaderboard = false;
	bool showAchievements = false;

	private void OnEnable () {
	}

    private void Start()
    {
		pnlTransition.SetActive(true);

		// Sublevel 1 of level 1 is unlocked on every menu start, so even a fresh install has one
		// playable item before the grids are built below.
		PlayerPrefs.SetInt("Level_1_Sublevel_1_Unlock", 1);

		// gm is found on the object named __GameManager; the toggles, sound setup, level loading
		// and the later mute handlers all depend on it.
		gm = GameObject.Find("__GameManager").GetComponent<GameManager>();
		chkMuteMusic.value = gm.MusicMute;
		chkMuteSFX.value = gm.SFXMute;
		chkMuteMusic2.value = gm.MusicMute;
		chkMuteSFX2.value = gm.SFXMute;
		
		SoundManager.Stop();
		SoundManager.SetVolumeMusic(gm.VolumeMusic);
        SoundManager.SetVolumeSFX(gm.VolumeSFX);
		SoundManager.PlayConnection("MainMenu", false, 0);

		// The last played level is restored from PlayerPrefs only when the manager holds no
		// positive index, so a level chosen in the current session wins.
		if (gm.LevelIndex <= 0) {
			gm.LevelIndex = PlayerPrefs.GetInt("CurrentLevel", 0);
			gm.LevelTitle = PlayerPrefs.GetString("CurrentLevelTitle", string.Empty);
		}

		// Grids, statistics and achievements are rebuilt in this order; LoadAchievements queries
		// gm, so gm must already be set.
		LoadLevels();
		LoadStatistics();
		LoadAchievements();
		
		ShowSubmenu();
		
		// mainMenuParam picks the entry view: 0 shows the main panel, 1 shows the level submenu
		// and plays the play button's two tweens forward, and 2 runs the buy button's tweens and
		// then ShowBuy; any other value shows neither panel.
		pnlMain.SetActive((gm.mainMenuParam == 0));
		pnlSubmenu.SetActive((gm.mainMenuParam == 1));
		
		if (gm.mainMenuParam == 1) {
			UIPlayTween[] tweens = btnPlay.GetComponents<UIPlayTween>();
			tweens[0].Play(true);
			tweens[1].Play(true);
		} 
		
		if (gm.mainMenuParam == 2) {
			UIPlayTween[] tweens = btnBuy.GetComponents<UIPlayTween>();
			tweens[0].Play(true);
			tweens[1].Play(true);
			ShowBuy();
		} 
		
		// The three extra backgrounds are enabled but faded to alpha 0, leaving green at its scene
		// alpha until onLevelsDrag fades the others in.
		bgYellow.SetActive(true);
		bgGray.SetActive(true);
		bgBlue.SetActive(true);
		
		SetBG("yellow", 0f, 1f);
		SetBG("gray", 0f, 1f);
		SetBG("blue", 0f, 1f);
    }
	
	private void Update () {
		// Escape closes the topmost open panel. Branch order matters because panels can be active
		// together, such as pnlReset over pnlStatistics or pnlBuy over pnlSubmenu, so the overlay
		// is checked before its parent.
		if (Input.GetKeyDown(KeyCode.Escape)) {
			if (pnlQuit.activeInHierarchy) {
				ShowPanel(0, pnlQuit, false, 1);
			} else if (pnlMain.activeInHierarchy && !pnlSubmenu.activeInHierarchy && !pnlStatistics.activeInHierarchy && !pnlTutorial.activeInHierarchy && !pnlLanguage.activeInHierarchy && !pnlReset.activeInHierarchy && !pnlAchievement.activeInHierarchy && !pnlBuy.activeInHierarchy) {
				ShowPanel(0, pnlQuit, true, 1);
			} else if (pnlSubmenu.activeInHierarchy && !pnlBuy.activeInHierarchy) {
				// Closing uses tween 0 and reopening the main panel uses tween 1, so both
				// animations run side by side.
				ShowPanel(0, pnlSubmenu, false, 2);
				ShowPanel(1, pnlMain, true, 1);
			} else if (pnlStatistics.activeInHierarchy && !pnlReset.activeInHierarchy) {
				ShowPanel(0, pnlStatistics, false, 1);
				ShowPanel(1, pnlMain, true, 1);
			} else if (pnlReset.activeInHierarchy) {
				ShowPanel(0, pnlReset, false, 1);
			} else if (pnlLanguage.activeInHierarchy) {
				ShowPanel(0, pnlLanguage, false, 1);
				ShowPanel(1, pnlMain, true, 1);
			} else if (pnlTutorial.activeInHierarchy) {
				ShowPanel(0, pnlTutorial, false, 2);
				ShowPanel(1, pnlMain, true, 1);
			} else if (pnlAchievement.activeInHierarchy) {
				ShowPanel(0, pnlAchievement, false, 1);
				ShowPanel(1, pnlMain, true, 1);
			} else if (pnlBuy.activeInHierarchy) {
				HideBuy();
			}
		}
	}
	
	private void FixedUpdate() {
		// Polled every physics step. The flag is cleared before acting, so one button press
		// submits and opens the view only once, and the score is halved just as in the statistics
		// label.
		if (showLeaderboard && GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED) {
			showLeaderboard = false;
			gm.submitScore(PlayerPrefs.GetInt("ScoreCount", 0) / 2);
			gm.showLeaderBoard();
		}

		if (showAchievements && GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED) {
			showAchievements = false;
			// Every unlocked achievement is reported before the achievements view opens.
			submitAllAchievements();
			gm.showAchievements();
		}
	}
	
	#region Panels	
	/// <summary>
	/// Reuses one of this object's UIPlayTween components; tweenIndex selects it (0 or 1), and the
	/// object needs at least two. Toggle direction means a hiding call must reach a panel that was
	/// last shown forward, otherwise it plays the wrong way.
	/// </summary>
	private void ShowPanel(int tweenIndex, GameObject panel, bool show, int group) {
		// Callers pass 0 to close a panel and 1 to open one, so the two components can animate
		// different panels at once.
		UIPlayTween playTween = GetComponents<UIPlayTween>()[tweenIndex];
		playTween.tweenTarget = panel;
		playTween.includeChildren = true;
		playTween.tweenGroup = group;
		// EnableThenPlay lets an inactive panel be activated and animated in one call; on hide,
		// DisableAfterReverse deactivates it when the reverse play ends.
		playTween.ifDisabledOnPlay = AnimationOrTween.EnableCondition.EnableThenPlay;
		playTween.playDirection = AnimationOrTween.Direction.Toggle;
		if (show) {
			playTween.disableWhenFinished = AnimationOrTween.DisableCondition.DoNotDisable;
		} else {
			playTween.disableWhenFinished = AnimationOrTween.DisableCondition.DisableAfterReverse;
		}
		playTween.Play(true);
	}
	
	public void ShowSubmenu() {
		// Deactivating and then reactivating restarts the submenu, and the scroll view holding the
		// first grid is moved back to its start.
		pnlSubmenu.SetActive(false);
		pnlSubmenu.SetActive(true);
		
		UIScrollView scrollView = NGUITools.FindInParents<UIScrollView>(goMenuGrid1);
		scrollView.ResetPosition();
	}
	
	public void QuitYes() {
		Application.Quit();
	}
	
	public void QuitNo() {
		pnlQuit.SetActive(false);
	}
	
	public void ResetYes() {
		// Reset Levels and General Statistics
		for (int level = 1; level <= 3; level++) {
			// Per level the star total is cleared, and for each of the 25 sublevels its score,
			// stars, unlock, played and golden-star keys; this 3 × 25 matches the grids LoadLevels
			// builds.
			PlayerPrefs.SetInt("Level_" + level + "_Stars", 0);
			for (int sublevel = 1; sublevel <= 25; sublevel++) {
				PlayerPrefs.SetInt("Level_" + level + "_Sublevel_" + sublevel + "_Score", 0);
				PlayerPrefs.SetInt("Level_" + level + "_Sublevel_" + sublevel + "_Stars", 0);
				PlayerPrefs.SetInt("Level_" + level + "_Sublevel_" + sublevel + "_Unlock", 0);
				PlayerPrefs.SetInt("Level_" + level + "_Sublevel_" + sublevel + "_Played", 0);
				PlayerPrefs.SetInt("Level_" + level + "_Sublevel_" + sublevel + "_GoldenStar", 0);
			}
		}
		PlayerPrefs.SetInt("ScoreCount", 0);
		PlayerPrefs.SetInt("SweepersCount", 0);
		PlayerPrefs.SetInt("StarsCount", 0);
		PlayerPrefs.SetFloat("TimeCount", 0f);
		PlayerPrefs.SetString("LastDie", string.Empty);
		PlayerPrefs.SetInt("MinutesPlayed", 0);
		PlayerPrefs.SetInt("DieFall", 0);
		PlayerPrefs.SetInt("DieSpike", 0);
		PlayerPrefs.SetInt("StackCount", 0);
		PlayerPrefs.SetInt("MaxSweepersCount", 0);
		PlayerPrefs.SetInt("MaxMinutesPlayed", 0);
		PlayerPrefs.SetInt("MaxLastDieMinutes", 0);
		
		// Reset Achievements
		for (int i = 1; i <= 32; i++) {
			PlayerPrefs.SetInt("Achieve" + i, 0);
		}
		
		// Unlock first level
		PlayerPrefs.SetInt("Level_1_Sublevel_1_Unlock", 1);
		
		// Reload Statistics, Levels and Achievements
		LoadStatistics();
		// Reloading after the re-unlock above makes sublevel 1 show as unlocked again.
		LoadLevels();
		LoadAchievements();

		// The GameManager's own reset runs only after the local keys are cleared and the UI is
		// rebuilt.
		gm.ResetAllAchievementsAndScore();
	}
	#endregion
	
	#region Levels
	private void LoadLevels() {
		// 225 is 75 sublevels times three stars each.
		lblTopRight.text = PlayerPrefs.GetInt("StarsCount", 0).ToString() + "/225";
		
		SubMenuCampainItem[] cItems1 = goMenuGrid1.GetComponentsInChildren<SubMenuCampainItem>(true);
		foreach (SubMenuCampainItem cItem in cItems1) {
			// DestroyImmediate removes the old items at once, so a rebuild inside the same frame,
			// as in ResetYes, leaves only the new items in the grid.
			DestroyImmediate(cItem.gameObject);
		}
		// iCol must be reset before each grid because NewItem only advances it at row starts.
		iCol = 1;
		for (int sublevel = 1; sublevel <= 25; sublevel++) {
			NewItem(goMenuGrid1, 1, sublevel);
		}
		
		SubMenuCampainItem[] cItems2 = goMenuGrid2.GetComponentsInChildren<SubMenuCampainItem>(true);
        foreach (SubMenuCampainItem cItem in cItems2)
        {
            DestroyImmediate(cItem.gameObject);
        }
		iCol = 1;
		for (int sublevel = 1; sublevel <= 25; sublevel++) {
			NewItem(goMenuGrid2, 2, sublevel);
		}
		
		SubMenuCampainItem[] cItems3 = goMenuGrid3.GetComponentsInChildren<SubMenuCampainItem>(true);
        foreach (SubMenuCampainItem cItem in cItems3)
        {
            DestroyImmediate(cItem.gameObject);
        }
		iCol = 1;
		for (int sublevel = 1; sublevel <= 25; sublevel++) {
			NewItem(goMenuGrid3, 3, sublevel);
		}
	}
	
	private void LoadStatistics() {
		// Collect number of colected Golden Stars, Stars and count of unlocked levels
		int goldenStarsCount = 0; int levelsCount = 0;
		for (int level = 1; level <= 3; level++) {
			for (int sublevel = 1; sublevel <= 25; sublevel++) {
				int iStarSubLevelCount = PlayerPrefs.GetInt("Level_" + level + "_Sublevel_" + sublevel + "_Stars", 0);
				// For sublevel 1 this reads the key for sublevel 0, which yields the default 0
				// when never set.
				int iStarSubLevelCountLast = PlayerPrefs.GetInt("Level_" + level + "_Sublevel_" + (sublevel - 1) + "_Stars", 0);
				int iSubLevelUnlock = PlayerPrefs.GetInt("Level_" + level + "_Sublevel_" + sublevel + "_Unlock", 0);
				
				goldenStarsCount += PlayerPrefs.GetInt("Level_" + level + "_Sublevel_" + sublevel + "_GoldenStar", 0);
				
				// A sublevel counts as reached when it has stars, the one before it has stars, or
				// its unlock flag is set; NewItem applies the same test to unlock buttons.
				if (iStarSubLevelCount > 0 || iStarSubLevelCountLast > 0 || iSubLevelUnlock > 0) {
					levelsCount += 1;
				}
			}
		}

		// Set values and update interface
		// Divided by 2 due to double count points, when player is splitted
		lblScore.text = (PlayerPrefs.GetInt("ScoreCount", 0) / 2).ToString();
		lblSweepersCount.text = PlayerPrefs.GetInt("SweepersCount", 0).ToString(); 
		// Stored seconds become a TimeSpan: 3725 shows as 01:02:05, and 90061, which passes a day,
		// shows as 01.01:01:01.
		TimeSpan t = TimeSpan.FromSeconds(PlayerPrefs.GetFloat("TimeCount", 0f));
		if (t.Days > 0) {
			lblTimeCount.text = string.Format("{0:D2}.{1:D2}:{2:D2}:{3:D2}", t.Days, t.Hours, t.Minutes, t.Seconds);
		} else {
			lblTimeCount.text = string.Format("{0:D2}:{1:D2}:{2:D2}", t.Hours, t.Minutes, t.Seconds);
		}
		// 75 is one golden star per sublevel across the three levels.
		lblGoldenStarsCount.text = goldenStarsCount.ToString() + "/75";
		lblStarsCount.text = PlayerPrefs.GetInt("StarsCount", 0).ToString() + "/225";
		lblLevelsCount.text = levelsCount + "/75";
	}
	
	private void NewItem(Transform gridParent, int level, int sublevel) {
		// Get variables from PlayerPref
		bool isLocked = true; // With default value
		int iStarSubLevelCount = PlayerPrefs.GetInt("Level_" + level + "_Sublevel_" + sublevel + "_Stars", 0);
		int iStarSubLevelCountLast = PlayerPrefs.GetInt("Level_" + level + "_Sublevel_" + (sublevel - 1) + "_Stars", 0);
		int iSubLevelUnlock = PlayerPrefs.GetInt("Level_" + level + "_Sublevel_" + sublevel + "_Unlock", 0);
		int iSubLevelGolden = PlayerPrefs.GetInt("Level_" + level + "_Sublevel_" + sublevel + "_GoldenStar", 0);

		// If stars available (always first play)
		if (iStarSubLevelCount > 0 || iStarSubLevelCountLast > 0 || iSubLevelUnlock > 0) {
			isLocked = false;
		}
		
		// Create a new item, attach it to the grid and set scale
		Transform newMenuObj = (Transform)Instantiate(goMenuItem);
		newMenuObj.parent = gridParent;
		newMenuObj.localScale = new Vector3(1, 1, 1);
		
		Transform refButton = newMenuObj.FindChild("Button");
		// Dragging on the button scrolls the shared main scroll view.
		refButton.GetComponent<UIDragScrollView>().scrollViewMain = mainScrollView;
		
		// Fix position on grid
		if (sublevel == 6 || sublevel == 11 || sublevel == 16 || sublevel == 21) {
			iCol = sublevel;
		}
		int iGridSpacingX = 60;
		int iGridSpacingY = 0;
		int iMenuItemScaleX = 120;
		int iMenuItemScaleY = 120;
		int posX = (sublevel - iCol) * iMenuItemScaleX + iGridSpacingX;
		int rowMultiply = 0;
		if (sublevel > 5 && sublevel < 11) {
			rowMultiply = 1;
		} else if (sublevel > 10 && sublevel < 16) {
			rowMultiply = 2;
		} else if (sublevel > 15 && sublevel < 21) {
			rowMultiply = 3;
		} else if (sublevel > 20) {
			rowMultiply = 4;
		}
		int posY = iGridSpacingY - (rowMultiply * iMenuItemScaleY);
		newMenuObj.localPosition = new Vector3(posX, posY, 0);

		// Set the reference on the CampainItem
		SubMenuCampainItem refSubMenuCampain = refButton.GetComponent<SubMenuCampainItem>();
		refSubMenuCampain.level = level;
        refSubMenuCampain.sublevel = sublevel;
		refSubMenuCampain.title = sublevel.ToString();
		refSubMenuCampain.stars = iStarSubLevelCount;
		refSubMenuCampain.locked = isLocked;

		// Attach the title to the button
		UILabel refLevelTitle = refButton.FindChild("lblLevel").GetComponent<UILabel>();
		refLevelTitle.text = refSubMenuCampain.title;
		 
		// Locked items hide their number and show the lock sprite set below.
		if (isLocked) {
			refLevelTitle.enabled = false;
		}

		// Set the stars and golden stars
		refButton.FindChild("Star1/Star").gameObject.SetActive(refSubMenuCampain.stars > 0);
		refButton.FindChild("Star2/Star").gameObject.SetActive(refSubMenuCampain.stars > 1);
		refButton.FindChild("Star3/Star").gameObject.SetActive(refSubMenuCampain.stars > 2);
		refButton.FindChild("GoldenStar/Star").gameObject.SetActive(iSubLevelGolden > 0);
		
		// Set the lock sprites
		refButton.FindChild("Lock").gameObject.SetActive(refSubMenuCampain.locked);
	}

	public void BackClick() {
		Application.LoadLevel(2);
	}
	
	public void MuteMusic() {
		// Returns early when gm has not been found yet, for example if a toggle fires before
		// Start.
		if (!gm) {
			return;
		}
		
		// UIToggle.current is set only while NGUI dispatches a toggle callback, so this must be
		// wired to a toggle's change event. The choice is kept in gm, applied to SoundManager and
		// saved as 1 or 0.
		if (UIToggle.current.value == true) {
			gm.MusicMute = true; 
			SoundManager.MuteMusic(true);
			PlayerPrefs.SetInt("MusicMute", 1);
		} else {
			gm.MusicMute = false; 
			SoundManager.MuteMusic(false);
			PlayerPrefs.SetInt("MusicMute", 0);
		}
	}
	
	public void MuteSFX() {
		if (!gm) {
			return;
		}
		
		if (UIToggle.current.value == true) {
			gm.SFXMute = true; 
			SoundManager.MuteSFX(true);
			PlayerPrefs.SetInt("MuteSFX", 1);
		} else {
			gm.SFXMute = false; 
			SoundManager.MuteSFX(false);
			PlayerPrefs.SetInt("MuteSFX", 0);
		}
	}
	#endregion
	
	#region Language
	/// <summary>
	/// Each language setter saves the choice for later sessions and switches the active
	/// Localization language immediately.
	/// </summary>
	public void setLanguageEnglish() {
		PlayerPrefs.SetString("Language", "English");
		Localization.language = "English";
	}
	
	public void setLanguagePortuguese() {
		PlayerPrefs.SetString("Language", "Portuguese");
		Localization.language = "Portuguese";
	}
	
	public void setLanguageSpanish() {
		PlayerPrefs.SetString("Language", "Spanish");
		Localization.language = "Spanish";
	}
	#endregion
	
	#region Scrollview Levels
	/// <summary>
	/// Reads UIProgressBar.current, so it only works when called as the levels scroll bar's change
	/// callback.
	/// </summary>
	public void onLevelsDrag() {
		float fOneThird = 0.333333333f;
		int iMultiply = 3; // 3 BGs
		
		// The scroll value from 0 to 1 is split into thirds, and each third cross-fades two
		// backgrounds. In the first, yellow rises while green stays full; in the second, yellow
		// fades as gray rises; in the last, gray fades as blue rises. At 0.5 the second branch
		// gives yellow 1 - (0.5 - 0.333) × 3 ≈ 0.5 and gray ≈ 0.5.
		if (UIProgressBar.current.value <= fOneThird) { // fOneThird
			SetBG("green", 1f, 1f);
			SetBG("gray", 0f, 1f);
			SetBG("blue", 0f, 1f);
			SetBG("yellow", 1f, UIProgressBar.current.value * iMultiply);
		} else if (UIProgressBar.current.value <= (fOneThird * 2)) { // TwoThird
			SetBG("green", 0f, 1f);
			SetBG("blue", 0f, 1f);
			SetBG("yellow", 1f, 1f - ((UIProgressBar.current.value - fOneThird) * iMultiply));
			SetBG("gray", 1f, (UIProgressBar.current.value - fOneThird) * iMultiply);
		} else if (UIProgressBar.current.value <= (fOneThird * 3)) { // ThreeThird
			SetBG("green", 0f, 1f);
			SetBG("yellow", 0f, 1f);
			SetBG("gray", 1f, 1f - ((UIProgressBar.current.value - (fOneThird * 2)) * iMultiply));
			SetBG("blue", 1f, (UIProgressBar.current.value - (fOneThird * 2)) * iMultiply);
		}
	} 
	
	public void SaveCurrentScene() {
		PlayerPrefs.SetFloat("CurrentScene", LevelsScrollBar.value);	
	}
	
	/// <summary>
	/// Scales the tapped item's position into the transition panel's space so that the transition
	/// grows from the button: y goes up by 18 and then both axes are multiplied by 250. Scene
	/// sceneIndex loads 0.5 seconds later so the tween can play first.
	/// </summary>
	public void LoadLevel(int sceneIndex, Vector3 itemPos) {
		// Play transition and set current level
		
		itemPos.x = itemPos.x * 250;
		itemPos.y += 18;
		itemPos.y = itemPos.y * 250;
		
		TweenPosition tween = pnlTransition.transform.FindChild("center").GetComponent<TweenPosition>();
		tween.from = itemPos;
		
		// Tween group 0 keeps the transition apart from groups 1 and 2, which the menu panels use.
		ShowPanel(0, pnlTransition, true, 0);
		// The lambda captures sceneIndex, so the scene chosen at tap time loads after 0.5 seconds.
		StartCoroutine(WaitForExecute(0.5f, delegate(int value) {
			Application.LoadLevel(sceneIndex);
		}));
	}
	#endregion
	
	#region Achievements
	private void LoadAchievements() {
		// The list sits at a fixed path under the achievement panel; old rows are found by their
		// UIDragScrollView and destroyed before rebuilding.
		Transform refAchievementList = pnlAchievement.transform.FindChild("content/pnlList/ScrollView/UIGrid");
		UIDragScrollView[] items = refAchievementList.GetComponentsInChildren<UIDragScrollView>(true);
		foreach (UIDragScrollView item in items) {
			DestroyImmediate(item.gameObject);
		}
		
		float fPosStart = 92.67616f;
		float fPosMove = 90f;
		for (int e = 1; e <= 32; e++) {
			bool isChecked = PlayerPrefs.GetInt("Achieve" + e, 0) == 1;
			
			Transform newItem = (Transform)Instantiate(pnlAchievementItem);
			newItem.parent = refAchievementList;
			newItem.localScale = new Vector3(1, 1, 1);
			// Rows stack downward 90 units apart: row 1 at 92.67616, row 2 at 2.67616, row 32 at
			// -2697.32384.
			float fPosY = fPosStart - ((e - 1) * fPosMove);
			newItem.localPosition = new Vector3(0, fPosY, 0);
			newItem.GetComponent<UIDragScrollView>().scrollView = refAchievementList.parent.GetComponent<UIScrollView>();
			
			// Localization keys follow "Achievement <n> 1", "2" and "3" for the title, description
			// and count caption.
			newItem.FindChild("MainLabel").GetComponent<UILocalize>().key = "Achievement " + e + " 1";
			newItem.FindChild("DescLabel").GetComponent<UILocalize>().key = "Achievement " + e + " 2";
			newItem.FindChild("CurrentCountDesc").GetComponent<UILocalize>().key = "Achievement " + e + " 3";
			newItem.FindChild("icon_check").gameObject.SetActive(isChecked);
			
			UILabel lCurrentCount = newItem.FindChild("CurrentCount").GetComponent<UILabel>();
			// Tiered achievements share one counter: 1-3 show the halved score, 15-17 the stack
			// count, and so on; the rest read per-scene totals from gm or single PlayerPrefs keys.
			switch (e) {
				case 1: 
				case 2: 
				case 3:
					// Divides by 2, avoid double counting because player is split
					lCurrentCount.text = (PlayerPrefs.GetInt("ScoreCount", 0) / 2).ToString();
					break;
				case 4: 
					lCurrentCount.text = gm.getSceneStarsCount(1, true).ToString();
					break;
				case 5: 
					lCurrentCount.text = gm.getSceneStarsCount(1, false).ToString();
					break;
				case 6: 
					lCurrentCount.text = gm.getSceneGoldenStarsCount(1).ToString();
					break;
				case 7: 
					lCurrentCount.text = gm.getSceneStarsCount(2, true).ToString();
					break;
				case 8: 
					lCurrentCount.text = gm.getSceneStarsCount(2, false).ToString();
					break;
				case 9: 
					lCurrentCount.text = gm.getSceneGoldenStarsCount(2).ToString();
					break;
				case 10: 
					lCurrentCount.text = gm.getSceneStarsCount(3, true).ToString();
					break;
				case 11: 
					lCurrentCount.text = gm.getSceneStarsCount(3, false).ToString();
					break;
				case 12: 
					lCurrentCount.text = gm.getSceneGoldenStarsCount(3).ToString();
					break;
				case 13: 
					lCurrentCount.text = PlayerPrefs.GetInt("StarsCount", 0).ToString();
					break;
				case 14: 
					lCurrentCount.text = (gm.getSceneGoldenStarsCount(1) + gm.getSceneGoldenStarsCount(2) + gm.getSceneGoldenStarsCount(3)).ToString();
					break;
				case 15: 
				case 16: 
				case 17: 
					lCurrentCount.text = PlayerPrefs.GetInt("StackCount", 0).ToString();
					break;
				case 18: 
				case 19: 
				case 20: 
					lCurrentCount.text = PlayerPrefs.GetInt("MaxSweepersCount", 0).ToString();
					break;
				case 21: 
				case 22: 
				case 23: 
					lCurrentCount.text = PlayerPrefs.GetInt("MaxMinutesPlayed", 0).ToString();
					break;
				case 24: 
				case 25: 
				case 26: 
					lCurrentCount.text = PlayerPrefs.GetInt("MaxLastDieMinutes", 0).ToString();
					break;
				case 27: 
					lCurrentCount.text = PlayerPrefs.GetInt("DieFall", 0).ToString();
					break;
				case 28: 
					lCurrentCount.text = PlayerPrefs.GetInt("DieSpike", 0).ToString();
					break;
				case 29: 
					lCurrentCount.text = PlayerPrefs.GetInt("SweepersCount", 0).ToString();
					break;
				case 30: 
					TimeSpan t = TimeSpan.FromSeconds(PlayerPrefs.GetFloat("TimeCount", 0f));
					// Unlike the statistics label, this always includes the day field, so 3725
					// seconds shows as 00.01:02:05.
					lCurrentCount.text = string.Format("{0:D2}.{1:D2}:{2:D2}:{3:D2}", t.Days, t.Hours, t.Minutes, t.Seconds);
					break;
				case 31: 
					lCurrentCount.text = gm.getPlayedLevelsCount().ToString();
					break;
				case 32: 
					lCurrentCount.text = gm.getAchievementsCount().ToString();
					break;
			}
		}
	}

	private void submitAllAchievements() {
		for (int i = 1; i <= 32; i++) {
			// Only flags stored as exactly 1 are reported, each by its 1-based index.
			if (PlayerPrefs.GetInt("Achieve" + i, 0) != 1) {
				continue;
			}
			gm.submitAchievementById(i);
		}
	}
	#endregion
	
	#region Methods
	/// <summary>
	/// Waits delay seconds of scaled time and then calls onComplete with 0; it only runs when
	/// started with StartCoroutine.
	/// </summary>
	public IEnumerator WaitForExecute(float delay, Action<int> onComplete) {
		yield return new WaitForSeconds(delay);
		onComplete(0);
	}
	
	/// <summary>
	/// Sets the alpha of every tk2dSprite under the named background to Lerp(0, changeto,
	/// changeValue), that is, changeto × changeValue with changeValue clamped to 0..1. For example,
	/// (1, 0.25) gives 0.25 and (0, anything) gives 0. Unrecognized names change nothing.
	/// </summary>
	private void SetBG(string bgColor, float changeto, float changeValue) {
		if (bgColor == "green") {
			tk2dSprite[] bgs = bgGreen.GetComponentsInChildren<tk2dSprite>();
			foreach (tk2dSprite bg in bgs) {
				Color spriteColor = bg.color;
				spriteColor.a = Mathf.Lerp(0f, changeto, changeValue);
				bg.color = spriteColor;
			}
		} else if (bgColor == "yellow") {
			tk2dSprite[] bgs = bgYellow.GetComponentsInChildren<tk2dSprite>();
			foreach (tk2dSprite bg in bgs) {
				Color spriteColor = bg.color;
				spriteColor.a = Mathf.Lerp(0f, changeto, changeValue);
				bg.color = spriteColor;
			}
		} else if (bgColor == "gray") {
			tk2dSprite[] bgs = bgGray.GetComponentsInChildren<tk2dSprite>();
			foreach (tk2dSprite bg in bgs) {
				Color spriteColor = bg.color;
				spriteColor.a = Mathf.Lerp(0f, changeto, changeValue);
				bg.color = spriteColor;
			}
		} else if (bgColor == "blue") {
			tk2dSprite[] bgs = bgBlue.GetComponentsInChildren<tk2dSprite>();
			foreach (tk2dSprite bg in bgs) {
				Color spriteColor = bg.color;
				spriteColor.a = Mathf.Lerp(0f, changeto, changeValue);
				bg.color = spriteColor;
			}
		}
	}
	#endregion
	
	#region BUY
	public void ShowBuy() {
		// Premium owners get a disabled buy button and no panel change.
		if (gm.isPremium) {
			btnBuy.GetComponent<UIButton>().isEnabled = false;
			return;
		}
		
		UIPlayTween[] tweens = btnBuy.GetComponents<UIPlayTween>();
		// The panel being left is recorded in BackTo for HideBuy. From the main panel, tween 0
		// plays forward in group 1; from the submenu, it plays reversed in group 2.
		if (pnlMain.activeInHierarchy) {
			BackTo = 1;
			tweens[0].tweenTarget = pnlMain;
			tweens[0].tweenGroup = 1;
			tweens[0].Play(true);
		} else if (pnlSubmenu.activeInHierarchy) {
			BackTo = 2;
			tweens[0].tweenTarget = pnlSubmenu;
			tweens[0].tweenGroup = 2;
			tweens[0].Play(false);
		}
		// The buy button's second tween plays forward in every non-premium case.
		tweens[1].Play(true);
	}
	
	public void PremiumBought(bool isBought) {
		// The buy button stays usable only while premium is not owned, and an open buy panel is
		// closed so the view returns to where ShowBuy started.
		btnBuy.GetComponent<UIButton>().isEnabled = (isBought == false);
		if (pnlBuy.activeInHierarchy) {
			HideBuy();
		}
	}
	
	public void HideBuy() {
		// Closes with tween 0 and reopens the recorded panel with tween 1; when BackTo is 0, only
		// the close runs.
		ShowPanel(0, pnlBuy, false, 1);
		
		if (BackTo == 1) {
			ShowPanel(1, pnlMain, true, 1);
		} else if (BackTo == 2) {
			ShowPanel(1, pnlSubmenu, true, 2);
		}
	}
	#endregion
    #region Share & Social
	public void showFacebook() {
        Application.OpenURL("https://www.facebook.com/examplegame");
    }
	
	public void showTwitter() {
        Application.OpenURL("https://www.twitter.com/examplegame");
    }
	
    public void showShare() {
		// The localized share text is followed by fixed store and social lines, then sent with
		// shareTexture through the Android share intent.
		string title = Localization.Get("Share Text") + "\r\n \r\nPEASOUPERS\r\nApp Store: https://itunes.apple.com/app/idAPP_STORE_ID\r\nGoogle Play: https://play.google.com/store/apps/details?id=ANDROID_PACKAGE_NAME\r\nFacebook: https://www.facebook.com/examplegame\r\nTwitter: https://www.twitter.com/examplegame\r\nWebsite: http://www.game.example";
		AndroidSocialGate.StartShareIntent ("Peasoupers", title, shareTexture, "");
    }
	
	public void showRatingPage() {
		AndroidNativeUtility.OpenAppRatingPage("market://details?id=ANDROID_PACKAGE_NAME");
	}
	
	public void showBuyPremium() {
		AndroidInAppPurchaseManager.instance.purchase("peasoupers_premium");
	}
	
	public void showLeaderBoardsUI() {
		// Only marks the request and starts connecting; FixedUpdate completes it once the state is
		// connected.
		showLeaderboard = true;
		GooglePlayConnection.instance.connect();
	}
	
	public void showAchievementsUI() {
		showAchievements = true;
		GooglePlayConnection.instance.connect();
	}
    #endregion
}
