using UnityEngine;

/// <summary>
/// One level button of the menu grid; MainMenuManager.NewItem fills it in.
/// </summary>
public class SubMenuCampainItem : MonoBehaviour {
	public int level;
	public int sublevel;
	public string title;
	public int stars;
	public bool locked;

	// NGUI's click message.
	void OnClick() {
		if (locked) return;

		GameManager gm = GameObject.Find("__GameManager").GetComponent<GameManager>();
		MainMenuManager mmm = GameObject.Find("__MainMenuManager").GetComponent<MainMenuManager>();

		// Level 2, sublevel 3 is scene 29; as in LevelManager.NextLevel, scenes past 26 need premium.
		int sceneIndex = (level - 1) * 25 + 1 + sublevel;
		if (!gm.isPremium && 26 < sceneIndex) {
			mmm.ShowBuy();
			return;
		}

		gm.LevelIndex = level;
		gm.SubLevelIndex = sublevel;
		mmm.LoadLevel(sceneIndex, transform.position);
	}
}
