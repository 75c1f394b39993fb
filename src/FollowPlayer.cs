using UnityEngine;

public class FollowPlayer : MonoBehaviour {
	public Vector3 offset;
	private Transform player;

	void Awake () {
		// An object tagged Player must exist at Awake, or this throws.
		player = GameObject.FindGameObjectWithTag("Player").transform;
	}

	// Update is called once per frame
	void Update () {
		transform.position = player.position + offset;
	}

}
