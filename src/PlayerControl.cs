using System;
using UnityEngine;

/// <summary>
/// Sits on each sweeper. Gun reads the facing, LevelTrigger the swimming flag, and the hammer sends
/// DieEffect when it crushes the sweeper.
/// </summary>
public class PlayerControl : MonoBehaviour {
	public bool facingRight = true;
	public bool isSwimming = false;

	private bool dead = false;

	// Several of the hammer's rays can reach the same sweeper in one step; it dies once.
	public void DieEffect(bool value) {
		if (dead) return;
		dead = true;

		// Stamped the way GameMenuCommands writes it, so MinutesPlayed can parse it back.
		PlayerPrefs.SetString("LastDie", DateTime.Now.ToBinary().ToString());

		GameObject gmObject = GameObject.Find("__GameManager");
		if (gmObject) gmObject.GetComponent<GameManager>().currentLiveBots -= 1;

		Destroy(gameObject);
	}
}
