/*
 * Watches this body's spin speed each physics step and switches a linked mechanism between two
 * states. When the speed falls under 40 in either direction, it freezes the listed gears, disables
 * their Gear scripts and tweens the saw disks forward. When the speed is 40 or more, it releases
 * the gears and tweens the disks back.
 */
using UnityEngine;
using System.Collections;

public class Gear : MonoBehaviour {

	public GameObject[] gears;

	public GameObject[] sawdisks;

	private bool isStopped;

	private bool isRunning = true;

	// Use this for initialization
	void Start () {
		StartCoroutine(WaitForStart());
	}
	
	void FixedUpdate () {

		// isStopped starts false, so a body at rest, such as 0, stops the mechanism on its first
		// step.
		if (rigidbody2D.angularVelocity < 40f && rigidbody2D.angularVelocity > -40f && !isStopped) {
			isStopped = true;
			isRunning = false;
			SoundManager.StopSFXObject(gameObject);
			foreach (GameObject gear in gears) {
				gear.rigidbody2D.isKinematic = true;
				gear.GetComponent<Gear>().enabled = false;
				SoundManager.StopSFXObject(gear);
			}
			foreach (GameObject disk in sawdisks) {
				SoundManager.StopSFXObject(disk);
				SoundManager.PlaySFX(disk, "Mechanism");
				disk.GetComponent<TweenPosition>().enabled = true;
				disk.GetComponent<TweenPosition>().PlayForward();
			}

		}
		if (rigidbody2D.angularVelocity >= 40f || rigidbody2D.angularVelocity <= -40f) {
			// isRunning starts true, so the start-up sounds play only after a stop.
			if(!isRunning) {
				isStopped = false;
				isRunning = true;
				foreach (GameObject gear in gears) {
					gear.rigidbody2D.isKinematic = false;
					gear.GetComponent<Gear>().enabled = true;
				}
				SoundManager.PlaySFX(gameObject, "Gear2", true);
				foreach (GameObject disk in sawdisks) {
					SoundManager.PlaySFX(disk, "Mechanism");
					SoundManager.PlaySFX(disk, "Sawdisk", true);
					disk.GetComponent<TweenPosition>().PlayReverse();
				}
			}
		}
	}

	public IEnumerator WaitForStart() {

		

		yield return new WaitForSeconds(1f);
	}

	void Update () {
	

	}
}
