/*
 * While switched on through setActiveFlag (it starts off), removes vehicles entering its trigger
 * by passing each to TinyPool.Destroy under a pool chosen from the collider's name; anything
 * unmatched stays.
 */
using UnityEngine;

public class ForwardCleaner : MonoBehaviour {

	private bool activeFlag = false;

	public void setActiveFlag(bool on) {

		if(on) {
			activeFlag = true;
		} else {
			activeFlag = false;
		}
	}

	void OnTriggerEnter(Collider col) {
		
		if (activeFlag) {
			// The first matching name wins, so a name containing both Red and Truck goes to
			// RedCarFixPool; these three checks run before the Boss tag test, so a Boss-tagged
			// object with such a name is still pooled.
			if (col.name.Contains("Red")) {
				TinyPool.Destroy("RedCarFixPool", col.gameObject);
			} else if (col.name.Contains("Yellow")) {
				TinyPool.Destroy("YellowCarFixPool", col.gameObject);
			} else if (col.name.Contains("Truck")) {
				TinyPool.Destroy("TruckFixPool", col.gameObject);
			} else if (!col.tag.Equals("Boss")) {
				
				if (col.name.Contains ("Amber")) {
					TinyPool.Destroy ("AmberCarFixPool", col.gameObject);
				} else if (col.name.Contains ("Orange")) {
					TinyPool.Destroy ("OrangeCarFixPool", col.gameObject);
				} else if (col.name.Contains ("Blue")) {
					TinyPool.Destroy ("BlueCarFixPool", col.gameObject);
				} else if (col.name.Contains ("Green")) {
					TinyPool.Destroy ("GreenCarFixPool", col.gameObject);
				}
			}
		}
	}

}
