using UnityEngine;

/// <summary>
/// Makes the sweepers of a level. GameManager.Awake spawns the first one and the level's spawn
/// button each further one.
/// </summary>
public class Spawner2 : MonoBehaviour {
	public GameObject sweeper;

	public void Spawn() {
		Instantiate(sweeper, transform.position, transform.rotation);

		// GameMenuCommands counts the sweeper; before its Start it ignores the report.
		GameObject gmc = GameObject.Find("_GameMenuCommands");
		if (gmc) gmc.GetComponent<GameMenuCommands>().NewSweeper();
	}
}
