/*
 * Counts traffic reaching this trigger and requests bosses. While no boss is flagged on screen,
 * the second Traffic hit asks CarGenerator for a boss, tells GameManager and blocks further
 * requests until BossOff. Each traffic, checkpoint, ammo or crater object touching it is also
 * handed back to TinyPool; traffic goes to the pool of the first colour word found in its name,
 * and names matching none are left alone.
 */
using UnityEngine;

public class CarPass : MonoBehaviour {

	bool bossOnScreen;
	public GameObject carGen;
	public GameObject gameMan;
	private int carsPassed;
	private GameManager gameManScript;
	private CarGenerator carGenScript;

	// Use this for initialization
	void Start () {
		bossOnScreen = false;
		gameManScript = gameMan.GetComponent<GameManager> ();
		carGenScript = carGen.GetComponent<CarGenerator> ();
	}

	void OnTriggerEnter (Collider col){
		if (bossOnScreen == false) {
			if (col.tag.Equals ("Traffic") ) {
				carsPassed++;
				// A boss is requested on the second vehicle after a reset: the count goes 1, 2,
				// then the request, then back to 0. While the generator is inactive, the count
				// keeps rising and no boss is requested.
				if (carsPassed > 1 && carGenScript.isActiveAndEnabled) {

					carGenScript.generateBoss ();

					gameManScript.BossCreated ();

					bossOnScreen = true;
					carsPassed = 0; 
				}
			}
		} else {

		}
		// Pooling runs whether or not a boss is on screen, so traffic is always collected here.
		if (col.tag.Equals ("Traffic")) {       // new custom car pool
			if (col.name.Contains ("Truck")) {
				TinyPool.Destroy ("TruckFixPool", col.gameObject);
			} else if (col.name.Contains ("Red")) {
				TinyPool.Destroy ("RedCarFixPool", col.gameObject);
			} else if (col.name.Contains ("Yellow")) {
				TinyPool.Destroy ("YellowCarFixPool", col.gameObject);
			} else if (col.name.Contains ("Blue")) {
				TinyPool.Destroy ("BlueCarFixPool", col.gameObject);
			} else if (col.name.Contains ("Green")) {
				TinyPool.Destroy ("GreenCarFixPool", col.gameObject);
			} else if (col.name.Contains ("Orange")) {
				TinyPool.Destroy ("OrangeCarFixPool", col.gameObject);
			}  else if (col.name.Contains ("Amber")) {
				TinyPool.Destroy ("AmberCarFixPool", col.gameObject);
			}
		} else if (col.tag.Equals ("checkpoint")) {
			TinyPool.Destroy ("CheckpointPool", col.gameObject);
		} else if (col.tag.Equals ("ammo")) {
			TinyPool.Destroy ("AmmoPool", col.gameObject);
		} else if (col.tag.Equals ("Crater")) {
			TinyPool.Destroy ("CraterPool", col.gameObject);
		} 
	}

	public void BossOn() {
		Debug.Log ("******BOSS ON!");
		bossOnScreen = true;
	}

	public void BossOff() {
		Debug.Log ("Boss OFf!===========");
		bossOnScreen = false;
	}
}
