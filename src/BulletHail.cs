/*
 * Moves a bullet at 30.2 units per second toward where the tagged Player stood at spawn, with z
 * forced to -35. The target is fixed, so the bullet does not follow later moves.
 */
using UnityEngine;

public class BulletHail : MonoBehaviour {

	private Vector3 playerPosition;
	private GameObject player;
	float speed = 30.2f;

	// Use this for initialization
	void Start () {
		player = GameObject.FindGameObjectWithTag ("Player");
		playerPosition = player.transform.position;
		playerPosition.z = -35;
	}
	
	// Update is called once per frame
	void Update () {
		transform.position = Vector3.MoveTowards(transform.position, playerPosition, speed * Time.deltaTime);

		if (transform.position.z < GameObject.FindGameObjectWithTag("Player").transform.position.z) {
		}

	}

	void OnTriggerEnter (Collider col){
		// Only an object named exactly BossCar lets the bullet pass; anything else, player
		// included, destroys it.
		if (!col.name.Equals("BossCar")) {
			if (col.name.StartsWith ("Ferrari")) {
				Debug.Log ("HIT PLAYER!");
			}
			Destroy (this.gameObject);
		}
	}
}
