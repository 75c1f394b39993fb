/*
 * Sits on a child of the hammer and reads the parent's Hammer in Start. With hitTrigger set, it
 * casts upward rays across the collider's width every physics step. Hits tagged Player, ground or
 * Block go to Hammer.HitSomething. Without hitTrigger, a player staying in the trigger calls
 * goHammer(true), at most once per 0.1 s.
 */
using UnityEngine;
using System.Collections;

public class HammerTrigger : MonoBehaviour {
	
	public bool hitTrigger;
	Hammer hammer;
	public bool debugLines;
	private BoxCollider2D col;
	private float yTop;
	private float yBottom;
	private float xLeft;
	private int lines;
	private float dist = 0.25f;
	private bool canHit = true;

	// Use this for initialization
	void Start () {
	
		hammer = transform.parent.GetComponent<Hammer>();
		col = GetComponent<BoxCollider2D>();
		// Sets the ray count. For a width of 1.0 this gives 1.0 / 0.25 = 4, and the loop's i <=
		// lines then casts 5 rays at offsets 0, 0.25, 0.5, 0.75 and 1.0 from the left edge.
		lines = Mathf.FloorToInt(col.size.x / dist);
	}
	
	void FixedUpdate(){
		
		if(!hitTrigger) return;
		
		// The edges are recomputed each step because the trigger moves with the hammer.
		yTop = transform.position.y + col.size.y / 2;
		yBottom = transform.position.y - col.size.y / 2;
		xLeft = transform.position.x - col.size.x / 2;
		for(int i = 0; i <= lines; i++){
			
			Vector2 start = new Vector2( xLeft + i * dist, yBottom);
			Vector2 end = new Vector2( xLeft + i * dist, yTop);
			
			int layerMask = 1 << LayerMask.NameToLayer("Ground") | 1 << LayerMask.NameToLayer("Player") | 1 << LayerMask.NameToLayer("Block")| 1 << LayerMask.NameToLayer("Blocked");
			// Each ray runs the collider's full height from its bottom edge.
			RaycastHit2D hit = Physics2D.Raycast(start, Vector2.up, col.size.y, layerMask);
			if(hit){
				if(hit.transform.tag == "Player" || hit.transform.tag == "ground" || hit.transform.tag == "Block")
					hammer.HitSomething(hit.collider);	
				// Shortening the line to the hit point affects only the debug drawing.
				if(debugLines)
					if(hit.point.y < end.y)
						end = hit.point;
			}
				
				
			if(debugLines) Debug.DrawLine(start, end, Color.red, 0.1f);
			
		}
	}
	
	void OnTriggerEnter2D(Collider2D col){
	}
	
	void OnTriggerExit2D(Collider2D col){
	}
	void OnTriggerStay2D(Collider2D col) {
		if(col.tag != "Player")	return;
		
		if(!canHit) return;
		
		canHit = false;
		StartCoroutine("WaitForEnable");
		
		if(!hitTrigger) hammer.goHammer(true);
	}
	
	public IEnumerator WaitForEnable()
	{
		yield return new WaitForSeconds(0.1f);
		canHit = true;
	}
}
