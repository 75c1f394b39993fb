/*
 * Drives this object's 2D rigidbody down toward moveTo.y and back up to its starting height, one
 * stroke each time goHammer(true) enables it. HammerTrigger enables it and reports contacts
 * through HitSomething. A contact reverses the stroke, can send DieEffect to a player, and plays
 * an impact sound at most once per 0.3 seconds.
 */
using UnityEngine;
using System.Collections;

public class Hammer : MonoBehaviour {
	
	public float moveToSpeed = 1f;
	public float moveBackSpeed = 1f;
	public Vector3 moveTo;
	private bool movingDown = true;
	bool hitSomething;
	private bool enableHammer;
	
	private Vector3 moveFrom;
	
	private bool movingUp;
	private bool canHit = true;
	
	// Use this for initialization
	void Start () {
	
		moveFrom = transform.position;
		
	}
	
	void FixedUpdate(){
		
		if(!enableHammer) return;
		
		// Reaching moveTo.y or a reported hit starts the upward phase. Clearing hitSomething here
		// makes each hit reverse the stroke only once.
		if(transform.position.y <= moveTo.y || hitSomething){
			rigidbody2D.velocity = new Vector2(0,0);
			movingUp = true;
			movingDown = false;
			hitSomething = false;
		}
		
		// Back at the start height while rising, the hammer stops and disarms itself. It resets
		// movingDown so the next enable strikes downward again.
		if(transform.position.y >= moveFrom.y && movingUp){
			rigidbody2D.velocity = new Vector2(0,0);
			enableHammer = false;
			movingUp = false;
			movingDown = true;
		}else{
			
			if(movingDown){
				rigidbody2D.velocity = new Vector2(0, moveToSpeed * -1);
			}
			if(movingUp){
				rigidbody2D.velocity = new Vector2(0, moveBackSpeed);
			}
		}
	}
	
	public void HitSomething(Collider2D col){
		hitSomething = true;
		// This runs before the canHit check, so the 0.3 s sound throttle never suppresses a kill.
		if(enableHammer && movingDown && col.transform.tag == "Player")col.SendMessage("DieEffect", false, SendMessageOptions.DontRequireReceiver);
		
		if(!canHit) return;
		
		canHit = false;
		StartCoroutine("WaitForEnable");
		
		
		if(movingDown){
			
			if(enableHammer && col.transform.tag == "Player"){ 
				SoundManager.PlaySFX(this.gameObject, "ImpactSplash");
			}else{ 
				// The zero-velocity check skips the sound when the hammer is already stopped.
				if(rigidbody2D.velocity.y != 0) SoundManager.PlaySFX(this.gameObject, "Impact");
			}
			
			
		}
	}
	
	public void goHammer(bool go){
		enableHammer = go;
	}
	
	public IEnumerator WaitForEnable()
	{
		yield return new WaitForSeconds(0.3f);
		canHit = true;
	}
}
