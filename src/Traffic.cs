/*
 * Moves a traffic car along its local z axis each frame, at a speed read from the GameManager
 * every time the car is enabled. The car drives toward -z until driveAway or goSlow changes its
 * flags, and then it reverses. Crash makes the Rigidbody dynamic and throws the car with an
 * explosion force. After 0.8 seconds the car is hidden.
 */
using UnityEngine;
using System.Collections;

public class Traffic : MonoBehaviour {

    const int INSANE_SPEED = 170;
    const int FASTEST_SPEED = 150;
    const int FAST_SPEED = 80;
    const int NORMAL_SPEED = 70;
    const int SLOW_SPEED = 50;

   int speed;
	bool playerAlive = true;
	bool playerCrash = false;
	
    GameManager gameManScript;
    private void Awake(){
        gameManScript = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameManager>();
    }
	 void OnEnable()
	{
		// Both flags are reset here, so a reused car starts driving toward -z again.
		speed = gameManScript.getSpeed ();
		playerCrash = false;
		playerAlive = true;
	}
	
	void Update () {
		if (playerAlive == true && playerCrash == false) {
				transform.Translate (new Vector3 (0, 0, -1) * speed * Time.deltaTime);
		} else {
				transform.Translate (new Vector3 (0,0, 1) * speed * Time.deltaTime);
		}
		// With playerCrash set, the else branch and this block both run, so the car moves +z at
		// twice the speed; after goSlow that is 40 units per second.
		if (playerCrash == true) {
			transform.Translate (new Vector3 (0,0, 1) * speed * Time.deltaTime);
		}
	}

	public void driveAway()
	{
		playerAlive = false;
	}
	
	public void Crash()
	{
		GetComponent<Rigidbody> ().isKinematic = false;
		GetComponent<Rigidbody> ().AddExplosionForce (100, new Vector3 (transform.position.x - 0.9f, transform.position.y, transform.position.z), 1, 1);
		StartCoroutine (CleanUp ());
	}
	
	public IEnumerator CleanUp()
	{
		yield return new WaitForSeconds (0.8f);

		// The body is stopped and made kinematic again before it is hidden, so a re-enabled car
		// carries no leftover physics.
		gameObject.GetComponent<Rigidbody>().velocity = new Vector3(0,0,0);
		gameObject.GetComponent<Rigidbody>().isKinematic = true;
		gameObject.SetActive(false);
	}

	public void setSpeed(int newSpeed)
	{
		speed = newSpeed;
		playerCrash = false;
	}

	public void goSlow()
	{
		speed = 20;
		playerCrash = true;
	}
}
