/*
 * Moves a Rigidbody2D platform back and forth between its starting local position and pointB,
 * along each axis where the two differ, setting its velocity every physics step and slowing it
 * near either end.
 */
using UnityEngine;

public class MovePlatform : MonoBehaviour {
	public float velocity;
	public Vector3 pointB;
	
	private Vector3 pointA;
	private float velocityX;
	private float velocityY;
	private bool horizontal;
	private bool vertical;
	
	// Use this for initialization
	void Start () {
		pointA = transform.localPosition;
		// An axis moves only if pointB differs from the start on it; otherwise that axis keeps
		// velocity 0.
		horizontal = !Mathf.Approximately(pointB.x, pointA.x);
		vertical = !Mathf.Approximately(pointB.y, pointA.y);
		if (horizontal) velocityX = velocity;
		if (vertical) velocityY = velocity;
	}
	
	void FixedUpdate() {
		float difference = 0f;
		float differenceB = 0f;
		float currentVelocity = velocity;
		if (horizontal) {
			difference = Mathf.Abs(transform.localPosition.x - pointA.x);
			// Within 1 unit of an end, speed is multiplied by that distance, floored at 0.1. With
			// velocity 5, 0.4 units from A gives 2 and 0.05 units gives 0.5.
			if (difference <= 1f) {
				if (difference <= 0.10f) difference = 0.10f;
				currentVelocity *= difference;
			}
			
			differenceB = Mathf.Abs(transform.localPosition.x - pointB.x);
			if (differenceB <= 1f) {
				if (differenceB <= 0.10f) differenceB = 0.10f;
				currentVelocity *= differenceB;
			}
			
			// Near an end, the direction follows the sign of the body's current velocity, so the
			// platform keeps moving the same way while slowed.
			if (difference <= 1f || differenceB <= 1f) {
				if (rigidbody2D.velocity.x < 0) {
					velocityX = currentVelocity * -1;
				}	else {
					velocityX = currentVelocity;
				}
			}
			
			// Reaching or passing B turns the platform negative, and reaching or going below A
			// turns it positive; these checks come last, so they override the sign chosen above.
			if (transform.localPosition.x >= pointB.x ) velocityX = currentVelocity * -1;
			if (transform.localPosition.x <= pointA.x ) velocityX = currentVelocity;
		} 
		
		if (vertical) {
			difference = Mathf.Abs(transform.localPosition.y - pointA.y);
			if (difference <= 1f) {
				if (difference <= 0.10f) difference = 0.10f;
				// currentVelocity carries over from the horizontal branch, so on a diagonal path
				// both axes' scalings multiply together.
				currentVelocity *= difference;
			}
			
			differenceB = Mathf.Abs(transform.localPosition.y - pointB.y);
			if (differenceB <= 1f) {
				if (differenceB <= 0.10f) differenceB = 0.10f;
				currentVelocity *= differenceB;
			}
			
			if (difference <= 1f || differenceB <= 1f) {
				if (rigidbody2D.velocity.y < 0) {
					velocityY = currentVelocity * -1;
				}	else {
					velocityY = currentVelocity;
				}
			}
			
			if (transform.localPosition.y >= pointB.y ) velocityY = currentVelocity * -1;
			if (transform.localPosition.y <= pointA.y ) velocityY = currentVelocity;
		}
		
		rigidbody2D.velocity = new Vector2(velocityX, velocityY);
	}
}
