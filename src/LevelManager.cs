using UnityEngine;

public class LevelManager : MonoBehaviour
{
    public int[] LevelBots;                    // Bots IDs that are present on this level
    public float levelMultiplier = 1f;     // Multiplier value based on level complexity.
    public int LevelGoldenStar = 1;        // Level score value that is needed to get a golden star for this level.


    GameManager gm;
    GameMenuCommands gmc;
    bool levelEnded = false;

    // Use this for initialization
    void Start()
    {
        gm = GameObject.Find("__GameManager").GetComponent<GameManager>();
        gmc = GameObject.Find("_GameMenuCommands").GetComponent<GameMenuCommands>();
    }

    public void EndLevel()
    {
        // Later calls return early, so input is disabled and the menu notified only once.
        if (levelEnded)
        {
            return;
        }

        levelEnded = true;
        gm.inputEnabled = false;
        gmc.EndLevel();
    }

    // Reload current level.
    public void ReloadLevel()
    {
        gm.ResetParams();
        Application.LoadLevel(Application.loadedLevel);
    }
    // Load next level.
    public void NextLevel()
    {
        gm.ResetParams();
        // First we check if we are at the end of the loop or the point where we need to start the new level
        if (gm.SubLevelIndex == 25)
        {
            gm.SubLevelIndex = 1;
            gm.LevelIndex += 1;
        }
        // Otherwise just go to the next map.
        else
        {
            gm.SubLevelIndex += 1;
        }
        // LevelIndex 2, SubLevelIndex 3 gives 25 + 1 + 3 = 29; scene 2 holds the first level.
        int sceneIndex = (gm.LevelIndex - 1) * 25 + 1 + gm.SubLevelIndex;

        // Only scenes up to 26, the first set, are free; later ones send non-premium players to
        // scene 1.
        if ( !gm.isPremium && 26 < sceneIndex )
        {
            gm.mainMenuParam = 2; // AD levels !
            Application.LoadLevel(1);
        }
        else
        {
            Application.LoadLevel(sceneIndex);
        }
    }
}
