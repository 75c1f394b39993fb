/*
 * Keeps game-wide state across scenes: Awake drops a duplicate manager, loads the premium flag and
 * mute settings from PlayerPrefs, starts billing through GPaymnetManager, prepares interstitial
 * ads for non-premium players, and marks itself to survive scene loads. Update turns the pause
 * flag and TimeScale into Time.timeScale every frame. The remaining methods read progress counters
 * from PlayerPrefs keys built from level and sublevel numbers, and forward scores, achievements
 * and UI requests to Google Play only while connected.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {

	// Leader Board Name 
	private string IOS_LEADERBOARD_ID = "peasoupers";
	
	// For Android you need to manualy create leaderBoard and make it the same as IOS_LEADERBOARD_ID
	
	private const string ANDROID_LEADERBOARD_NAME = "LEADERBOARD";
	
	// You Will use this ID of you leaderboard (Which you will find in your android developers console)
	
	private const string ANDROID_LEADERBOARD_ID = "LEADERBOARD_ID_PLACEHOLDER";

	const string MY_BANNERS_AD_UNIT_ID = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";
	const string MY_INTERSTISIALS_AD_UNIT_ID = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";

	public bool inputEnabled = true;
	/// <summary>
	/// Set in Awake from the "isp" key and later by GPaymnetManager; when true, ads are neither
	/// initialised nor shown.
	/// </summary>
	public bool isPremium;
	public int mainMenuParam = 0;

	/// <summary>
	/// Per-level counters; ResetParams puts them back to these defaults.
	/// </summary>
	public int currentBots = 1;
	public int LevelIndex;
	public string LevelTitle;
	public int SubLevelIndex;
	
	public bool LevelStarted = false;
	public bool LevelPaused = false;

	/// <summary>
	/// Applied to Time.timeScale each frame while not paused.
	/// </summary>
	public float TimeScale = 1;

	public int currentLiveBots = 0;

	public bool MusicMute = false;
	public bool SFXMute = false;
	public float VolumeMusic = .5f;
	public float VolumeSFX = 1; 

	/// <summary>
	/// If assigned, its Spawn runs at the end of Awake.
	/// </summary>
	public Spawner2 currentSpawner;

	private static MainMenuManager mmm;

	void Start() {
		Localization.language = PlayerPrefs.GetString("Language", "English");
	}

	/// <summary>
	/// Because this writes Time.timeScale every frame, setting Time.timeScale directly elsewhere
	/// lasts at most one frame; for example TimeScale 2 gives 0 while paused and 2 after unpausing.
	/// </summary>
	void Update() {
		if (LevelPaused == true)
						Time.timeScale = 0;
				else
						Time.timeScale = TimeScale;
	}



	void Awake () {	
		ClearInstances ();		
		// An inspector value of true is kept; otherwise the flag comes from the key
		// GPaymnetManager writes, defaulting to not premium.
		if (!isPremium) isPremium = PlayerPrefs.GetInt("isp", 0) == 1;
		if (GameObject.Find ("__MainMenuManager")) {
			mmm = GameObject.Find ("__MainMenuManager").GetComponent<MainMenuManager> ();
					// The buy button is disabled once premium is owned.
					mmm.btnBuy.GetComponent<UIButton> ().isEnabled = !isPremium;
				}
		// init reads its GameManager from the object named __GameManager, and after its first call
		// only refreshes the menu reference.
		GPaymnetManager.init ();

		if (!isPremium) {
			// Staring to init AdMod		
			if (!SA_Singleton<AndroidAdMobController>.instance.IsInited) {
				//Init should be only once, at the begining of the game			
				SA_Singleton<AndroidAdMobController>.instance.Init (MY_BANNERS_AD_UNIT_ID);
				SA_Singleton<AndroidAdMobController>.instance.SetInterstisialsUnitID (MY_INTERSTISIALS_AD_UNIT_ID);	
			} else {
				if (!SA_Singleton<AndroidAdMobController>.instance.InterstisialUnitId.Equals (MY_INTERSTISIALS_AD_UNIT_ID))
						SA_Singleton<AndroidAdMobController>.instance.SetInterstisialsUnitID (MY_INTERSTISIALS_AD_UNIT_ID);
			}
			// Preloading here gives StartInterstitialAd an ad to show later.
			SA_Singleton<AndroidAdMobController>.instance.LoadInterstitialAd ();		
		}

		// The two mute settings use differently shaped keys, "MusicMute" and "MuteSFX"; both treat
		// 1 as muted.
		MusicMute = PlayerPrefs.GetInt ("MusicMute", 0) == 1;
		SFXMute = PlayerPrefs.GetInt ("MuteSFX", 0) == 1;
		SoundManager.MuteMusic(MusicMute);
		SoundManager.MuteSFX(SFXMute);
		
		LevelStarted = false;
		LevelPaused = false;

		// Make sure the game manager stays between levels
		DontDestroyOnLoad(this);
		if(currentSpawner != null) {			
			currentSpawner.Spawn();
		}
	}

	/// <summary>
	/// Only per-level state is reset; premium, volume, mute and level selection are left as they
	/// are.
	/// </summary>
	public void ResetParams () {
		TimeScale = 1;
		LevelStarted = false;
		LevelPaused = false;
		inputEnabled = true;
		currentBots = 1;
		currentLiveBots=0;
		
	}
	
	void ClearInstances () {
		// This object counts only if it carries the GameManager tag; with a single match nothing
		// is destroyed.
		GameObject[] objects = GameObject.FindGameObjectsWithTag("GameManager");
		// The manager kept from an earlier scene holds the game's state, so the one waking with
		// the new scene goes; the find's order says nothing of which is which.
		if (objects.Length > 1) {
			DestroyImmediate(gameObject);
		}
	}
	
	/// <summary>
	/// Sums the values of keys Achieve1 to Achieve32, so three keys each holding 1 give 3.
	/// </summary>
	public int getAchievementsCount () {
		int achievements = 0;
		
		for (int i=1; i <= 32; i++) {
			achievements = achievements + PlayerPrefs.GetInt("Achieve"+i, 0);
		}
		
		return achievements;
	}
	
	/// <summary>
	/// With OneEach the result counts sublevels 1 to 25 that have any stars, otherwise it sums
	/// their stars; stored stars 3, 0 and 2 give 2 and 5.
	/// </summary>
	public int getSceneStarsCount (int Scene, bool OneEach) {
		int stars = 0;
		
		for (int i = 1; i<= 25; i++) {
			
			if (OneEach == true) {
				if (PlayerPrefs.GetInt("Level_" + Scene + "_Sublevel_" + i + "_Stars", 0) > 0) { stars = stars  + 1;}
				
			} else {
				
				stars = stars + PlayerPrefs.GetInt("Level_" + Scene + "_Sublevel_" + i + "_Stars", 0);
				
			}
		}
		
		return stars;    
	}
	
	/// <summary>
	/// Sums the golden star values of sublevels 1 to 25 of the given level.
	/// </summary>
	public int getSceneGoldenStarsCount (int Scene) {
		int stars = 0;
		
		for (int i=1; i<= 25; i++) {
			
			stars = stars + PlayerPrefs.GetInt("Level_" + Scene + "_Sublevel_" + i + "_GoldenStar", 0);
			
		}
		
		return stars;
	}
	
	/// <summary>
	/// Sums the played markers of 3 levels times 25 sublevels, so at most 75 keys.
	/// </summary>
	public int getPlayedLevelsCount () {
		int playedlevels = 0;
		
		for (int j = 1; j <= 3; j++) {
			for (int i = 1; i <= 25; i++) {
				
				playedlevels = playedlevels + PlayerPrefs.GetInt("Level_" + j + "_Sublevel_" + i + "_Played", 0);
			}
		}
		
		return playedlevels;
	}
	
	/// <summary>
	/// When not connected the score is dropped, not queued.
	/// </summary>
	public void submitScore (int score) {
		if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED) {
			
			//Number ID of a leaderboard
			SA_Singleton<GooglePlayManager>.instance.submitScoreById(ANDROID_LEADERBOARD_ID, score);
		}	
	}
	
	public void submitAchievementStatus (string achievementId, int numsteps) {
		if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED) {
			
			SA_Singleton<GooglePlayManager>.instance.incrementAchievementById(achievementId , numsteps);
			
		}
	}
	
	public void submitAchievement (string achievementId) {
		if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED) {
			SA_Singleton<GooglePlayManager>.instance.reportAchievementById(achievementId);
		}
	}

	/// <summary>
	/// Maps 1 to 32, the same range getAchievementsCount reads, to achievement IDs; any other
	/// number does nothing.
	/// </summary>
	public void submitAchievementById (int achievementId) {
				switch (achievementId) {

				case 1:
			submitAchievement("ACHIEVEMENT_ID_01");
						break;
		case 2:
			submitAchievement("ACHIEVEMENT_ID_02");
			break;
		case 3:
			submitAchievement("ACHIEVEMENT_ID_03");
			break;

		case 4:
			submitAchievement("ACHIEVEMENT_ID_04");
			break;
		case 5:
			submitAchievement("ACHIEVEMENT_ID_05");
			break;
		case 6:
			submitAchievement("ACHIEVEMENT_ID_06");
			break;
		case 7:
			submitAchievement("ACHIEVEMENT_ID_07");
			break;
		case 8:
			submitAchievement("ACHIEVEMENT_ID_08");
			break;
	
		case 9:
			submitAchievement("ACHIEVEMENT_ID_09");
			break;
		case 10:
			submitAchievement("ACHIEVEMENT_ID_10");
			break;
		case 11:
			submitAchievement("ACHIEVEMENT_ID_11");
			break;
		case 12:
			submitAchievement("ACHIEVEMENT_ID_12");
			break;
		case 13:
			submitAchievement("ACHIEVEMENT_ID_13");
			break;
		case 14:
			submitAchievement("ACHIEVEMENT_ID_14");
			break;
		
		case 15:
			submitAchievement("ACHIEVEMENT_ID_15");
			break;
	
		case 16:
			submitAchievement("ACHIEVEMENT_ID_16");
			break;
		case 17:
			submitAchievement("ACHIEVEMENT_ID_17");
			break;
		case 18:
			submitAchievement("ACHIEVEMENT_ID_18");
			break;
		case 19:
			submitAchievement("ACHIEVEMENT_ID_19");
			break;
		case 20:
			submitAchievement("ACHIEVEMENT_ID_20");
			break;

		case 21:
			submitAchievement("ACHIEVEMENT_ID_21");
			break;
		case 22:
			submitAchievement("ACHIEVEMENT_ID_22");
			break;
		case 23:
			submitAchievement("ACHIEVEMENT_ID_23");
			break;
		case 24:
			submitAchievement("ACHIEVEMENT_ID_24");
			break;
		case 25:
			submitAchievement("ACHIEVEMENT_ID_25");
			break;
		
		case 26:
			submitAchievement("ACHIEVEMENT_ID_26");
			break;
		case 27:
			submitAchievement("ACHIEVEMENT_ID_27");
			break;
		case 28:
			submitAchievement("ACHIEVEMENT_ID_28");
			break;
		case 29:
			submitAchievement("ACHIEVEMENT_ID_29");
			break;
		case 30:
			submitAchievement("ACHIEVEMENT_ID_30");
			break;
		
		case 31:
			submitAchievement("ACHIEVEMENT_ID_31");
			break;
		
		case 32:
			submitAchievement("ACHIEVEMENT_ID_32");
			break;

			}

		}
	
	/// <summary>
	/// Only the achievement reset call is made, and only while connected.
	/// </summary>
	public void ResetAllAchievementsAndScore () {
		if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED) {
			
			SA_Singleton<GooglePlayManager>.instance.ResetAllAchievements();
		}
	}
	
	/// <summary>
	/// Premium players never get interstitials; the ad shown is the one preloaded in Awake.
	/// </summary>
	public void StartInterstitialAd () {
		// To show banner ad, or do anything with Addmob make sure not to do it more often then ones in 30 sec and follow PlayStore Policy
		if (isPremium)
			return;
		SA_Singleton<AndroidAdMobController>.instance.ShowInterstitialAd ();

	}
	
	/// <summary>
	/// Both UI calls do nothing while Google Play is not connected.
	/// </summary>
	public void showLeaderBoard () {
		if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED) {
			
			SA_Singleton<GooglePlayManager>.instance.showLeaderBoardsUI();
			
		}
	}
	
	public void showAchievements () {
		if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED) {
			
			SA_Singleton<GooglePlayManager>.instance.showAchievementsUI();
			
		}
	}


}
