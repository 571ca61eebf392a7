/*
 * Hands its own object to TinyPool.Destroy under AmmoPool when CarPickedup is called.
 */
using UnityEngine;

public class AmmoPickup : MonoBehaviour {

	public void CarPickedup () {
		TinyPool.Destroy ("AmmoPool", gameObject);
	}
}
