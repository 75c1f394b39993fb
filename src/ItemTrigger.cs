/*
 * Works as a pickup. When a Player- or Block-tagged collider enters, it refreshes the GUI if
 * GameMenuCommands was found, destroys the parent object, plays sfx and spawns the optional effect
 * at the trigger.
 */
using UnityEngine;

public class ItemTrigger : MonoBehaviour {
	private GameMenuCommands gmc;
	public GameObject effect;	
	public string sfx;

	// Use this for initialization
	void Start () {
		gmc = GameObject.Find("_GameMenuCommands").GetComponent<GameMenuCommands>();
	}
	
	void OnTriggerEnter2D(Collider2D col){
		if(col.tag != "Player"&& col.tag != "Block") 
			return;

		if(gmc != null)
			gmc.UpdateGUI();
		
		// Unity defers the destruction to the end of the frame, so the lines below can still use
		// this transform.
		Destroy(transform.parent.gameObject);
		SoundManager.PlaySFX(sfx);
		if(effect != null)
			Instantiate(effect, transform.position, transform.rotation);
	}
}
