/*
 * Flies toward where the player stood at spawn, with z fixed at -23. It destroys itself once past
 * the player's z or on touching any trigger.
 */
using UnityEngine;

public class EnemyBullet : MonoBehaviour
{
	Vector3 playerPosition;
	GameObject player;
	float speed = 35.2f;
	// Use this for initialization
	void Start ()
	{
		player = GameObject.FindGameObjectWithTag ("Player");
		// Captured once, so the shot doesn't follow later player movement.
		playerPosition = player.transform.position;
		playerPosition.z = -23;
	}
	
	// Update is called once per frame
	void Update ()
	{
		transform.position = Vector3.MoveTowards (transform.position, playerPosition, speed * Time.deltaTime);
		// Looks up the player by tag every frame.
		if (transform.position.z < GameObject.FindGameObjectWithTag ("Player").transform.position.z) {
			Destroy (gameObject);
		}
	}

	void OnTriggerEnter(Collider col){
		if (col.name.StartsWith ("Ferrari")) {
			Debug.Log ("HIT PLAYER!");
		}
		Destroy (gameObject);
	}
}
