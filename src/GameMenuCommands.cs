/*
 * Runs a level's menus, end-of-level scoring and saved progress through a single shared
 * UIPlayTween for panel animations, with PlayerPrefs as the store for all persistent stats. Start
 * records the start time, and EndLevel calls CountPoints, which turns that into a duration,
 * computes the score and saves it via SaveStats. Update then counts the score label up and reveals
 * the stars. A self-restarting MinutesPlayed coroutine tracks session minutes; onPause stops it
 * and ResumeClick restarts it, both by name. Every achievement passes through setAchievement,
 * which awards each one only once.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameMenuCommands : MonoBehaviour
{
	public GameObject pnlTransition;
	public GameObject pnlMain;
	public GameObject pnlPause;
	public GameObject pnlControls;
	public GameObject pnlEndLevel;
	public GameObject pnlMainStars;
	public GameObject pnlBest;
	public GameObject pnlGoldenStar;
	public GameObject pnlGoldenStar2;
	public GameObject pnlAchievement;
	public UIToggle chkMuteMusic;
	public UIToggle chkMuteSFX;
	public UIButton btnNext;
	
	private GameManager gm;
	private LevelManager lm;
	/// <summary>
	/// Holds the Time.time at level start until CountPoints turns it into the elapsed duration in
	/// seconds.
	/// </summary>
	private float levelTime;
	private int starsCount;
	private UIPlayTween playtween;
	/// <summary>
	/// Set by EndLevel; once the duration has already been saved, it keeps exit buttons from adding
	/// time again.
	/// </summary>
	private bool endLevel = false;
	/// <summary>
	/// While true, Update advances currentPoints toward scoreCount each frame.
	/// </summary>
	private bool countPoints = false;
	private int scoreCount;
	private int currentPoints = 0;
	private UILabel lblScore;
	/// <summary>
	/// Set by SaveStats on a first play or first positive score, and read after the star reveal
	/// delay.
	/// </summary>
	private bool showGoldenStar = false;
	
	void OnEnable()
	{

	}

    void Start ()
	{
		pnlTransition.SetActive(true);

		// Must run before LastTime is overwritten, because it compares the previous LastTime with
		// now.
		ResetTimePlayed();
		PlayerPrefs.SetString("LastTime", DateTime.Now.ToBinary().ToString());
		// Started by name so that StopCoroutine("MinutesPlayed") in onPause can stop it.
		StartCoroutine("MinutesPlayed");

		playtween = GetComponent<UIPlayTween> ();

		gm = GameObject.Find ("__GameManager").GetComponent<GameManager> ();
		lm = GameObject.Find ("__LevelManager").GetComponent<LevelManager> ();
			
		chkMuteMusic.value = gm.MusicMute;
		chkMuteSFX.value = gm.SFXMute;

		levelTime = Time.time;

		pnlBest.transform.Find ("lblBestScore").GetComponent<UILabel> ().text = PlayerPrefs.GetInt ("Level_" + gm.LevelIndex + "_Sublevel_" + gm.SubLevelIndex + "_Score",0).ToString ();
		pnlGoldenStar.transform.Find ("Star/lblGoldenStarCount").GetComponent<UILabel> ().text = lm.LevelGoldenStar.ToString();
		pnlGoldenStar2.transform.Find ("Star/lblGoldenStarCount").GetComponent<UILabel> ().text = lm.LevelGoldenStar.ToString();

		// The in-level golden star panel only appears once this sublevel has been finished before.
		pnlGoldenStar.SetActive(PlayerPrefs.GetInt ("Level_" + gm.LevelIndex + "_Sublevel_" + gm.SubLevelIndex + "_Played",0) == 1);

		if (SoundManager.IsPaused())
		{
			SoundManager.UnPause();
		}

		SoundManager.Stop ();
		SoundManager.SetVolumeMusic(gm.VolumeMusic);
		SoundManager.SetVolumeSFX(gm.VolumeSFX);
		SoundManager.PlayConnection("Levels",false,0);
    }
	
	void Update()
	{
		// Escape or Menu toggles pause, but not while the end-level panel is up.
		if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Menu))
		{
			if (!pnlEndLevel.activeInHierarchy)
			{
				if (pnlPause.activeInHierarchy)
				{
					ResumeClick();
				}
				else
				{
					onPause();
				}
			}
		}

		if (countPoints)
		{
			// The step is 1% of the final score, with a minimum of 1, so the count-up takes about
			// 100 frames for any large score. For example, 3800 gives a step of 38.
			int addPoints = Mathf.RoundToInt(scoreCount * 0.01f);
			if (addPoints <= 0) {addPoints = 1;}

			// Clamping stops the label from overshooting when the step does not divide the score
			// evenly.
			if (currentPoints + addPoints > scoreCount)
			{
				currentPoints = scoreCount;
			}
			else
			{
				currentPoints = currentPoints + addPoints;
			}
			
			lblScore.text = currentPoints.ToString();
			if (scoreCount == currentPoints)
			{
				countPoints = false;

				pnlEndLevel.transform.Find("stars/StarSlot01/Star").gameObject.SetActive(starsCount >= 1);
				pnlEndLevel.transform.Find("stars/StarSlot02/Star").gameObject.SetActive(starsCount >= 2);
				// The third star needs exactly 3, matching UpdateGUI.
				pnlEndLevel.transform.Find("stars/StarSlot03/Star").gameObject.SetActive(starsCount == 3);

				// Longer delays for more stars, so the golden star appears after the star reveal.
				float delay = 0.3f;

				if (starsCount == 1)
				{
					delay = 0.5f;
				}

				if (starsCount == 2)
				{
					delay = 1.0f;
				}

				if (starsCount == 3)
				{
					delay = 1.3f;
				}

				//achievements
				int iScoreCount = PlayerPrefs.GetInt("ScoreCount",0) / 2;
				if (iScoreCount >= 50000) {setAchievement(1);}
				if (iScoreCount >= 150000) {setAchievement(2);}
				if (iScoreCount >= 300000) {setAchievement(3);}

				if (gm.getSceneStarsCount(1,true) >= 25) {setAchievement(4);}
				if (gm.getSceneStarsCount(1,false) == 75) {setAchievement(5);}
				if (gm.getSceneGoldenStarsCount(1) == 25) {setAchievement(6);}

				if (gm.getSceneStarsCount(2,true) >= 25) {setAchievement(7);}
				if (gm.getSceneStarsCount(2,false) == 75) {setAchievement(8);}
				if (gm.getSceneGoldenStarsCount(2) == 25) {setAchievement(9);}
					
				if (gm.getSceneStarsCount(3,true) >= 25) {setAchievement(10);}
				if (gm.getSceneStarsCount(3,false) == 75) {setAchievement(11);}
				if (gm.getSceneGoldenStarsCount(3) == 25) {setAchievement(12);}

				if (PlayerPrefs.GetInt("StarsCount",0) >= 225) {setAchievement(13);}
				if (gm.getSceneGoldenStarsCount(1) +
					gm.getSceneGoldenStarsCount(2) + 
				    gm.getSceneGoldenStarsCount(3) >= 75) {setAchievement(14);}

				if (gm.getPlayedLevelsCount() == 75) {setAchievement(31);}

				// After the delay, the end panel's golden star shows if the bot count met the
				// level's limit.
				StartCoroutine(WaitForExecute(delay,delegate(int value)
				{
					pnlEndLevel.transform.Find("GoldenStar/Star").gameObject.SetActive(gm.currentBots <= lm.LevelGoldenStar);
					pnlGoldenStar2.SetActive(showGoldenStar);
				}));
			}
		}
	}
	
	public void OnReady()
	{
		pnlControls.SetActive (true);
	}

	public void onPause()
	{
	    StopCoroutine("MinutesPlayed");
		PlayerPrefs.SetString("LastTime", DateTime.Now.ToBinary().ToString());

		SoundManager.Pause();

		gm.LevelPaused=true;
		ShowMenu(true);
		ShowHidePanel(pnlPause,true,true,1,true);

		UILabel lbl = GameObject.Find("Title/Label").GetComponent<UILabel>();
		lbl.text = Localization.Get("Level") + " " + gm.LevelIndex + "-" + gm.SubLevelIndex;
	}
	
	public void LevelsClick()
	{
		if (!endLevel)
		{
			// Adds time played so far, unless EndLevel already saved the duration through
			// SaveStats.
			setTimeCount(Time.time - levelTime);
		}

		SoundManager.Stop();
		SoundManager.PlaySFX(gameObject,"ItemChoose");
		
		// This is the only difference from MainMenuClick; both load scene index 1.
		gm.mainMenuParam=1;
		gm.ResetParams();
		
		// Hides the transition centre, then loads after 0.5 seconds so the animation can play.
		ShowHidePanel(pnlTransition.transform.Find("center").gameObject,false,true,0,false,false);
		StartCoroutine(WaitForExecute(0.5f,delegate(int value)
		                                  {
			Application.LoadLevel(1);

		}));
	}
	
	public void MainMenuClick()
	{
		if (!endLevel)
		{
			setTimeCount(Time.time - levelTime);
		}

		SoundManager.Stop();
		SoundManager.PlaySFX(gameObject,"ItemChoose");

		gm.mainMenuParam=0;
		gm.ResetParams();
		
		ShowHidePanel(pnlTransition.transform.Find("center").gameObject,false,true,0,false,false);
		StartCoroutine(WaitForExecute(0.5f,delegate(int value)
		{
			Application.LoadLevel(1);
			
		}));
	}
	
	public void NextClick()
	{
		ShowHidePanel(pnlTransition.transform.Find("center").gameObject,false,true,0,false,false);
		StartCoroutine(WaitForExecute(0.5f,delegate(int value)
		{
			// No time is added here, because this button is only reached after EndLevel saved the
			// duration.
			lm.NextLevel();
			
		}));
	}
	
	public void RestartClick()
	{
		if (!endLevel)
		{
			setTimeCount(Time.time - levelTime);
		}

		endLevel = false;
		lm.ReloadLevel();
	}

	public void ResumeClick()
	{
		// If the pause lasted more than 5 minutes since onPause saved LastTime, the session minute
		// count restarts from zero.
		ResetTimePlayed();
		StartCoroutine("MinutesPlayed");

		if (SoundManager.IsPaused())
		{
			SoundManager.UnPause();
		}

		// Group 2 with restart and forced disable plays the pause panel's closing tweens.
		ShowHidePanel(pnlPause,true,true,2,true,true);
		gm.LevelPaused=false;
		ShowMenu(false);
	}

	public void EndLevel()
	{
		endLevel = true;

		pnlMain.SetActive (false);
		pnlControls.SetActive (false);
		pnlEndLevel.SetActive (true);

		// ShowAds alternates 0 and 1, so the interstitial starts on every second completed level.
		if (PlayerPrefs.GetInt ("ShowAds", 0) == 1)
		{
			gm.StartInterstitialAd ();
			PlayerPrefs.SetInt ("ShowAds", 0);
		} else
		{
			PlayerPrefs.SetInt ("ShowAds", 1);
		}

		UILabel lbl =  pnlEndLevel.transform.Find("Title/Label").GetComponent<UILabel>();
		// Disabled so the localize component does not replace the composed title.
		lbl.GetComponent<UILocalize>().enabled = false;
		lbl.text = gm.LevelIndex + "-" + gm.SubLevelIndex + " " + Localization.Get("LEVEL COMPLETE");		

		SoundManager.Stop ();

		CountPoints ();
	}

	public void EnableNext()
	{
		btnNext.isEnabled = true;
	}

	public void ShowMenu(bool show)
	{
		if (show)
		{
			pnlMain.SetActive(false);
			pnlControls.SetActive (false);
		} else
		{
			pnlControls.SetActive(true);
			pnlMain.SetActive(true);
		}
	}  

	/// <summary>
	/// Reconfigures the one shared UIPlayTween on every call, so each call sets the target, group,
	/// direction and disable and enable rules before playing. Hiding plays in reverse and disables
	/// the panel afterwards. forcedisable overrides this so the panel disables after playing
	/// forward, which suits a pop-up that shows and then goes.
	/// </summary>
	public void ShowHidePanel(GameObject panel, bool show, bool animate, int group = 0, bool restart = false, bool forcedisable=false)
	{
		playtween.tweenTarget = panel;
		playtween.tweenGroup = group;

		if (show)
		{
			playtween.playDirection = AnimationOrTween.Direction.Forward;
			playtween.disableWhenFinished = AnimationOrTween.DisableCondition.DoNotDisable;
		} else
		{
			playtween.playDirection = AnimationOrTween.Direction.Reverse;
			playtween.disableWhenFinished = AnimationOrTween.DisableCondition.DisableAfterReverse;
		}

		if (animate)
		{
			playtween.ifDisabledOnPlay = AnimationOrTween.EnableCondition.EnableThenPlay;
		} else
		{
			playtween.ifDisabledOnPlay = AnimationOrTween.EnableCondition.DoNothing;
		}

		if (forcedisable)
		{
			playtween.disableWhenFinished = AnimationOrTween.DisableCondition.DisableAfterForward;
		}

		playtween.resetOnPlay = restart;
		playtween.Play(true);
	}

	public void UpdateGUI() //Called when player collect 1 star
	{
		// Called once per collected star; the slots light up cumulatively.
		starsCount ++;
		
		pnlMainStars.transform.Find("StarSlot01/Star").gameObject.SetActive (starsCount >= 1);
		pnlMainStars.transform.Find("StarSlot02/Star").gameObject.SetActive (starsCount >= 2);
		pnlMainStars.transform.Find("StarSlot03/Star").gameObject.SetActive(starsCount == 3);
	}

	public void CountPoints()
	{
		// From here on, levelTime holds a duration, not a start time.
		levelTime = Time.time - levelTime;

		string minutes = Mathf.Floor(levelTime / 60).ToString("00");
		string seconds = Mathf.Floor(levelTime % 60).ToString("00");

		// Time bonus: 240 minus 2 per whole second, reaching 0 at 120 seconds. Example: 75.4
		// seconds gives 240 − 150 = 90.
		scoreCount = 240 - Mathf.FloorToInt(levelTime) * 2;
		if (scoreCount < 0) {scoreCount = 0;}
		
		// Adds 300 minus 15 per bot, floored at 0. With 6 bots: 90 + 300 − 90 = 300.
		scoreCount = scoreCount + 300 - gm.currentBots * 15;
		if (scoreCount < 0) {scoreCount = 0;}

		// Adds 150 per star, then the level multiplier applies. With 2 stars: 600, and a
		// multiplier of 1.5 gives 900.
		scoreCount = scoreCount + starsCount * 150;

		scoreCount = Mathf.FloorToInt(scoreCount * lm.levelMultiplier);

		// Meeting the golden star limit doubles the score and adds 1000 per bot under the limit.
		// With a limit of 8 and 6 bots: 1800 + 2000 = 3800.
		if (gm.currentBots <= lm.LevelGoldenStar)
		{
			scoreCount = scoreCount * 2;

			if (lm.LevelGoldenStar - gm.currentBots > 0)
			{
				scoreCount = scoreCount + ((lm.LevelGoldenStar - gm.currentBots) * 1000);
			}
		}

		SaveStats (scoreCount,starsCount);

		lblScore = pnlEndLevel.transform.Find ("lblScore").GetComponent<UILabel> ();
		countPoints = true;
		pnlEndLevel.transform.Find("Time/LabelCount").GetComponent<UILabel> ().text = minutes + ":" + seconds;
		pnlEndLevel.transform.Find("Bots/LabelCount").GetComponent<UILabel> ().text = gm.currentBots.ToString ();

		if (starsCount == 0) {SoundManager.PlaySFX(gameObject,"NoStars");}
		if (starsCount == 1) {SoundManager.PlaySFX(gameObject,"1Star");}
		if (starsCount == 2) {SoundManager.PlaySFX(gameObject,"2Stars");}
		if (starsCount == 3) {SoundManager.PlaySFX(gameObject,"3Stars");}
		if (gm.currentBots <= lm.LevelGoldenStar) {SoundManager.PlayConnection("Victory",false,0);}

		// Next stays disabled on the 3-25 sublevel and when no star was earned.
		btnNext.isEnabled = (gm.LevelIndex != 3 || gm.SubLevelIndex != 25) && starsCount > 0;		
	}

	public int getStarsCount(int bots)
	{
		int iStars = 0;

		// The thresholds are checked from loosest to tightest, so the lowest bot count wins the
		// most stars. With LevelBots {5, 8, 12}, 7 bots gives 2.
		if (bots <= lm.LevelBots[2])
		{
		   iStars = 1;
		}

		if (bots <= lm.LevelBots[1])
		{
			iStars = 2;
		}

		if (bots <= lm.LevelBots[0])
		{
			iStars = 3;
		}

		return iStars;
	}

	public void SaveStats(int iScore, int iStars)
	{
		if (PlayerPrefs.GetInt ("Level_" + gm.LevelIndex + "_Sublevel_" + gm.SubLevelIndex + "_Played", 0) == 0)
		{
			showGoldenStar = true;
		}

		PlayerPrefs.SetInt ("Level_" + gm.LevelIndex + "_Sublevel_" + gm.SubLevelIndex + "_Played", 1);

		// Unlocks need at least one star. Sublevels below 24 unlock the next two. Sublevel 24
		// unlocks 25 and the next level's first sublevel. Sublevel 25 unlocks the next level's
		// first two sublevels.
		if (iStars > 0)
		{
			if (gm.SubLevelIndex < 24)
			{
				PlayerPrefs.SetInt ("Level_" + gm.LevelIndex + "_Sublevel_" + (gm.SubLevelIndex + 1) + "_Unlock", 1);
				PlayerPrefs.SetInt ("Level_" + gm.LevelIndex + "_Sublevel_" + (gm.SubLevelIndex + 2) + "_Unlock", 1);
			}
			else
			if (gm.SubLevelIndex == 24)
			{
				PlayerPrefs.SetInt ("Level_" + gm.LevelIndex + "_Sublevel_" + (gm.SubLevelIndex + 1) + "_Unlock", 1);
				PlayerPrefs.SetInt ("Level_" + (gm.LevelIndex + 1) + "_Sublevel_1_Unlock", 1);
			}
			else
			if (gm.SubLevelIndex == 25)
			{
				PlayerPrefs.SetInt ("Level_" + (gm.LevelIndex + 1) + "_Sublevel_1_Unlock", 1);
				PlayerPrefs.SetInt ("Level_" + (gm.LevelIndex + 1) + "_Sublevel_2_Unlock", 1);
			}
		}

		int iStarsStored = PlayerPrefs.GetInt ("Level_" + gm.LevelIndex + "_Sublevel_" + gm.SubLevelIndex + "_Stars",0);
		// Stars only ever rise. The per-level and global totals grow by the difference, so
		// improving from 1 to 3 stars adds 2 to each.
		if (iStars > iStarsStored)
		{
			PlayerPrefs.SetInt ("Level_" + gm.LevelIndex + "_Sublevel_" + gm.SubLevelIndex + "_Stars", iStars);

			int iTotalStars = PlayerPrefs.GetInt ("Level_" + gm.LevelIndex + "_Stars",0) + (iStars - iStarsStored);
			PlayerPrefs.SetInt ("Level_" + gm.LevelIndex + "_Stars", iTotalStars);

			PlayerPrefs.SetInt ("StarsCount",PlayerPrefs.GetInt ("StarsCount",0) + (iStars - iStarsStored));
		}

		int iScoreStored = PlayerPrefs.GetInt ("Level_" + gm.LevelIndex + "_Sublevel_" + gm.SubLevelIndex + "_Score",0);

		if (iScoreStored == 0 && iScore > 0)
		{
			showGoldenStar = true;
		}

		// A new best score shows the high-score label and hides the best-score panel.
		if (iScore > iScoreStored)
		{
			pnlEndLevel.transform.Find("lblHighScore").GetComponent<UILabel>().enabled = true;
			pnlBest.SetActive(false);
			PlayerPrefs.SetInt ("Level_" + gm.LevelIndex + "_Sublevel_" + gm.SubLevelIndex + "_Score", iScore);
		}
	
		if (gm.currentBots <= lm.LevelGoldenStar)
		{
			PlayerPrefs.SetInt ("Level_" + gm.LevelIndex + "_Sublevel_" + gm.SubLevelIndex + "_GoldenStar",1);
		}

		// A score above 100000 adds nothing to the cumulative total, though it is still saved as
		// the sublevel best above.
		if (iScore > 100000) {iScore = 0;}

		int iCount = (PlayerPrefs.GetInt ("ScoreCount",0) / 2) + iScore;

		// Stored doubled, which matches the halving wherever ScoreCount is read.
		PlayerPrefs.SetInt ("ScoreCount",iCount * 2);
		gm.submitScore(iCount);	

		// Here levelTime is the duration computed by CountPoints.
		setTimeCount (levelTime);
	}

	public void MuteMusic()
	{
		if(!gm)
			return;
		
		// UIToggle.current is the toggle that raised this callback; its value decides mute or
		// unmute.
		if(UIToggle.current.value)
		{
			gm.MusicMute = true;
			SoundManager.MuteMusic(true);
			PlayerPrefs.SetInt("MusicMute",1);
		}
		else
		{
			gm.MusicMute = false;
			SoundManager.MuteMusic(false);
			PlayerPrefs.SetInt("MusicMute",0);
		}
	}
	
	public void MuteSFX()
	{
		if(!gm)
			return;
		
		if(UIToggle.current.value)
		{
			gm.SFXMute = true;
			SoundManager.MuteSFX(true);
			PlayerPrefs.SetInt("MuteSFX",1);
		}
		else
		{
			gm.SFXMute = false;
			SoundManager.MuteSFX(false);
			PlayerPrefs.SetInt("MuteSFX",0);
		}
	}

	public void NewSweeper()
	{
		if (gm == null)
		{
			return;
		}

		// currentBots counts every bot in the level, while currentLiveBots also feeds the record
		// kept in MaxSweepersCount.
		gm.currentBots = gm.currentBots + 1;
		gm.currentLiveBots = gm.currentLiveBots + 1;

		if (gm.currentLiveBots > PlayerPrefs.GetInt ("MaxSweepersCount", 0))
		{
			PlayerPrefs.SetInt("MaxSweepersCount",gm.currentLiveBots);
		}

		int iSweepersCount = PlayerPrefs.GetInt ("SweepersCount", 0);
		PlayerPrefs.SetInt("SweepersCount",iSweepersCount + 1);

		// The check uses the count before it was incremented, so achievement 29 comes with the
		// 3001st sweeper.
		if (iSweepersCount == 3000)
		{
			setAchievement(29);
		}

		//update golden star
		int missingSweepers = lm.LevelGoldenStar - gm.currentBots;
		pnlGoldenStar.transform.Find ("Star/lblGoldenStarCount").GetComponent<UILabel> ().text = missingSweepers.ToString ();
		if (missingSweepers < 0)
		{
				pnlGoldenStar.transform.Find ("Star/Star").gameObject.SetActive(false);
		}

		//achievements
		if (gm.currentLiveBots >= 50) setAchievement (18);
		if (gm.currentLiveBots >= 100) setAchievement (19);
		if (gm.currentLiveBots >= 150) setAchievement (20);
	}

	//Corutines=====================================================================================
	public IEnumerator WaitForExecute(float delay, Action<int> onComplete)
	{
		yield return new WaitForSeconds(delay);
		onComplete(0);
	}

	private void ResetTimePlayed()
	{
		string sLastTime = PlayerPrefs.GetString("LastTime", string.Empty);
		
		if (sLastTime != string.Empty)
		{
			long lLastTime = Convert.ToInt64(sLastTime);
			DateTime dtLastTime = DateTime.FromBinary(lLastTime);
			
			// Saved play minutes count as one session only if the gap since LastTime is 5 minutes
			// or less.
			if (DateTime.Now.Subtract(dtLastTime).TotalMinutes > 5)
			{
				PlayerPrefs.SetInt ("MinutesPlayed", 0);
			}
		}
	
		string sLastDie = PlayerPrefs.GetString("LastDie", string.Empty);
		// LastDie is set only if absent, so it keeps its first time.
		if (sLastDie == string.Empty)
		{
			PlayerPrefs.SetString("LastDie", DateTime.Now.ToBinary().ToString());
		}
	}

	public IEnumerator MinutesPlayed()
	{
		// Each run adds one minute after 60 seconds, then starts the next run by name at the end,
		// so onPause can stop the chain.
		yield return new WaitForSeconds(60);

		int iMinutesPlayed = PlayerPrefs.GetInt ("MinutesPlayed",0) + 1;
		if (iMinutesPlayed > PlayerPrefs.GetInt ("MaxMinutesPlayed", 0))
		{
			PlayerPrefs.SetInt ("MaxMinutesPlayed",iMinutesPlayed);
		}

		PlayerPrefs.SetInt ("MinutesPlayed",iMinutesPlayed);

		if (iMinutesPlayed >= 30)
		{
			setAchievement(21);
		}
		
		if (iMinutesPlayed >= 60)
		{
			setAchievement(22);
		}
		
		if (iMinutesPlayed >= 120)
		{
			setAchievement(23);
		}

		string sLastDie = PlayerPrefs.GetString("LastDie", string.Empty);
		if (sLastDie != string.Empty)
		{
			long lLastDie = Convert.ToInt64(sLastDie);
			DateTime dtLastDie = DateTime.FromBinary(lLastDie);
			
			// Minutes since LastDie; the record stores the value truncated to whole minutes.
			double dLastDieMinutes = DateTime.Now.Subtract(dtLastDie).TotalMinutes;

			if (dLastDieMinutes > PlayerPrefs.GetInt ("MaxLastDieMinutes", 0))
			{
				PlayerPrefs.SetInt ("MaxLastDieMinutes",(int)dLastDieMinutes);
			}

			if (dLastDieMinutes >= 30)
			{
				setAchievement(24);
			}
			
			if (dLastDieMinutes >= 60)
			{
				setAchievement(25);
			}
			
			if (dLastDieMinutes >= 120)
			{
				setAchievement(26);
			}
		}

		StartCoroutine("MinutesPlayed");
	}
	
	public void setAchievement(int achievement)
	{
		// Any nonzero Achieve flag returns early, so each achievement is stored, shown and
		// submitted once.
		int iStatus = PlayerPrefs.GetInt ("Achieve" + achievement, 0);
		if (iStatus > 0)
		{
			return;
		}

		PlayerPrefs.SetInt ("Achieve" + achievement, 1);

		int iAchievementCount = gm.getAchievementsCount();
		// Reaching 31 awards achievement 32; that nested call sees a count above 31, so the
		// recursion stops there.
		if (iAchievementCount == 31)
		{
			setAchievement(32);
		}

		//Show achievement label
		Transform tMainLabel = pnlAchievement.transform.Find ("ListItem01/MainLabel");
		tMainLabel.GetComponent<UILocalize> ().key = "Achievement " + achievement.ToString () + " 1";

		Transform tDescLabel = pnlAchievement.transform.Find ("ListItem01/DescLabel");
		tDescLabel.GetComponent<UILocalize> ().key = "Achievement " + achievement.ToString () + " 2";

		SoundManager.PlaySFX(gameObject,"Achievement");

		ShowHidePanel (pnlAchievement, true, true);
		// Two plays: the default group first, then group 1 restarted with forced disable, so the
		// pop-up hides after playing forward.
		ShowHidePanel (pnlAchievement, true, true, 1,true,true);

		gm.submitAchievementById (achievement);
	}

	private void setTimeCount(float addTime)
	{
		float fTimeCount = PlayerPrefs.GetFloat ("TimeCount",0);

		// The stored total is checked before adding, so achievement 30 comes on the call after
		// TimeCount reaches 86400 seconds, which is 24 hours.
		if (fTimeCount >= 86400)
		{
			setAchievement(30);
		}

		PlayerPrefs.SetFloat("TimeCount",fTimeCount + addTime);
	}

	public void shareScreen()
	{
		// Buttons are disabled so nothing can change the screen until the capture and share call
		// finish.
		pnlEndLevel.transform.Find ("btnMenu").GetComponent<UIButton> ().isEnabled = false;
		pnlEndLevel.transform.Find ("btnNext").GetComponent<UIButton> ().isEnabled = false;
		pnlEndLevel.transform.Find ("btnRestart").GetComponent<UIButton> ().isEnabled = false;
		pnlEndLevel.transform.Find ("btnShare").GetComponent<UIButton> ().isEnabled = false;

		StartCoroutine (PostScreenshot ());
	}

	IEnumerator PostScreenshot()
	{
		// Waiting until end of frame lets ReadPixels capture the fully rendered frame.
		yield return new WaitForEndOfFrame ();
	
		int width = Screen.width;
		int height = Screen.height;
		// RGB24 with no mipmaps, sized to the whole screen; the texture is destroyed right after
		// the share call.
		Texture2D tex = new Texture2D (width, height, TextureFormat.RGB24, false);
		tex.ReadPixels (new Rect (0, 0, width, height), 0, 0);
		tex.Apply ();

		string minutes = Mathf.Floor(levelTime / 60).ToString("00");
		string seconds = Mathf.Floor(levelTime % 60).ToString("00");

		string shareText =  Localization.Get("Share Level") + "\r\n\r\n" +
							Localization.Get("Level") + ": " + gm.LevelIndex + "-" + gm.SubLevelIndex  + "\r\n" + 
							Localization.Get("SCORE") + ": " + scoreCount  + "\r\n" + 
							Localization.Get("Sweepers:") + " " + gm.currentBots + "\r\n" +
							Localization.Get("Time:") + " " + minutes + ":" + seconds + "\r\n \r\n" +
							"PEASOUPERS\r\n" +
							"App Store: https://store.example/app/id000000000\r\n" +
							"Google Play: https://market.example/store/apps/details?id=com.studio.game\r\n" +
							"Facebook: https://social.example/game\r\n" +
							"Twitter: https://microblog.example/game\r\n" +
							"Website: http://www.game.example";

		AndroidSocialGate.StartShareIntent("Peasoupers",shareText,tex, string.Empty);
		Destroy(tex);

		pnlEndLevel.transform.Find ("btnMenu").GetComponent<UIButton> ().isEnabled = true;
		pnlEndLevel.transform.Find ("btnRestart").GetComponent<UIButton> ().isEnabled = true;
		pnlEndLevel.transform.Find ("btnShare").GetComponent<UIButton> ().isEnabled = true;

		// Next is re-evaluated with the same rule as CountPoints instead of being simply
		// re-enabled.
		btnNext.isEnabled = (gm.LevelIndex != 3 || gm.SubLevelIndex != 25) && starsCount > 0;
	}
}
