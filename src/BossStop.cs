/*
 * Tells an entering BossCar2 it reached the stop, then deactivates itself.
 */
using UnityEngine;

public class BossStop : MonoBehaviour {

	void OnTriggerEnter(Collider col)
	{
		col.GetComponent<BossCar2> ().ReachedStop ();
		gameObject.SetActive (false);
	}

}
