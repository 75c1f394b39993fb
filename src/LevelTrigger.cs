/*
 * Works as a level exit. A qualifying collider that enters is made kinematic and copied this
 * object's scale and rotation tweens. It is destroyed after 0.3 s, and the LevelManager is told to
 * end the level. Until then, Update pulls the player toward the trigger's position.
 */
using UnityEngine;

public class LevelTrigger : MonoBehaviour {
	
	private LevelManager lm;
	public GameObject effect;
	private GameObject player;
	private bool movePlayer = false;
	private Vector3 toPos;
	
	public void Start(){
		lm = GameObject.Find("__LevelManager").GetComponent<LevelManager>();
	}
	
	void OnTriggerEnter2D(Collider2D col){
	
		if(col.tag != "Player"&& col.tag != "Block" ) return;
	
		// A Block-tagged collider must carry PlayerControl and be swimming to count.
		if(col.tag == "Block" && !col.GetComponent<PlayerControl>().isSwimming) return;
		
		if(effect != null) effect.GetComponent<ParticleSystem>().Play();
			
		SoundManager.PlaySFX(this.gameObject, "Spawn");
		
		player = col.gameObject;

		// Making it kinematic stops physics from fighting the position lerp in Update.
		player.rigidbody2D.isKinematic = true;
		movePlayer = true;
		toPos = transform.position;
		
		TweenScale ts = GetComponent<TweenScale>();
		TweenScale ts2 = player.AddComponent<TweenScale>();
		ts2.from = ts.from;
		ts2.to = ts.to;
		ts2.duration = ts.duration;
		ts2.animationCurve = ts.animationCurve;
		ts2.ignoreTimeScale = ts.ignoreTimeScale;
		ts2.PlayForward();
		
		TweenRotation tr = GetComponent<TweenRotation>();
		TweenRotation tr2 = player.AddComponent<TweenRotation>();
		tr2.from = tr.from;
		tr2.to = tr.to;
		tr2.duration = tr.duration;
		tr2.animationCurve = tr.animationCurve;
		tr2.ignoreTimeScale = tr.ignoreTimeScale;
		tr2.PlayForward();
		
		Destroy(player, 0.3f);
		lm.EndLevel();
	}
	
	void Update(){
		if(movePlayer && player != null){
			// Each frame covers deltaTime * 10 of the remaining distance, about a sixth at 60 fps.
			// Once the player is destroyed, the null check ends the movement.
			player.transform.position = Vector3.Lerp(player.transform.position , toPos, Time.deltaTime * 10);
		}
	}
	
}
