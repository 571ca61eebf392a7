using UnityEngine;

/// <summary>
/// Zone just behind the boss: while the player's car is inside it, the player is locked on.
/// </summary>
public class PlayerRange : MonoBehaviour {

	public GameObject player;
	private Ferrari playerScript;

	/// <summary>
	/// Must be called before any trigger event, as with BossRearCollider.
	/// </summary>
	public void GetPlayer(GameObject playerRef){
		player = playerRef;
		playerScript = player.GetComponent<Ferrari> ();
	}

	void OnTriggerEnter(Collider col)
	{
		if (col.tag.Equals ("Player")) {
			playerScript.LockedOn ();
		}
	}

	void OnTriggerExit(Collider col)
	{
		if (col.tag.Equals ("Player")) {
			playerScript.Unlock ();
		}
	}
}
