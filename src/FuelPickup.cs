/*
 * Moves and spins a fuel pickup toward negative z at a switchable speed, handing it to FuelPool
 * when a carPass-tagged collider touches it.
 */
using UnityEngine;

public class FuelPickup : MonoBehaviour {
	private float speed = 150f; 

	void Update () {
		transform.position = transform.position +(Vector3.back *speed*  Time.deltaTime);
		transform.Rotate(0,10,0);
	}

	public void SlowTime() {
		speed = 45;
	}

	public void NormalTime() {
		speed = 150;
	}

	void OnTriggerEnter (Collider col) {
		if(col.tag.Equals("carPass")) {
			TinyPool.Destroy("FuelPool", gameObject);
		}
	}
}
