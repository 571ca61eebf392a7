/*
 * Any collider entering this trigger makes the parent BossCar2 run dodgeTraffic2.
 */
using UnityEngine;

public class BossCarAdvanceCollider : MonoBehaviour {

	public BossCar2 bossCarRef;

	// Use this for initialization
	void Start () {
		bossCarRef = transform.GetComponentInParent<BossCar2>();
	}
	
	void OnTriggerEnter (Collider col) {
		bossCarRef.dodgeTraffic2();
	}
}
