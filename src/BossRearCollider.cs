/*
 * Relays trigger contact to the player's Ferrari script: entering or staying calls LockingOn, and
 * leaving calls LoseLock. GetPlayer must supply the player before any trigger fires, since
 * playerScript is only set there.
 */
using UnityEngine;

public class BossRearCollider : MonoBehaviour {

	public GameObject player;
	private Ferrari playerScript;
	private bool running;

	// Use this for initialization
	void OnEnable () {
		running = true;
	}
	
	void OnDisable () {
	
	}

	public void GetPlayer(GameObject playerRef){
		player = playerRef;
		playerScript = player.GetComponent<Ferrari> ();
	}

	void OnTriggerEnter(Collider col)
	{
		playerScript.LockingOn ();
	}

	void OnTriggerStay(Collider col)
	{
		Debug.Log ("LOCKING ONNNNNNNNNNN!!!!!111");
		playerScript.LockingOn ();
	}

	void OnTriggerExit(Collider col)
	{
		playerScript.LoseLock ();
	}

	public void iSRunning(bool run){
		running = run;
	}
}
