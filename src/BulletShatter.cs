/*
 * Returns a shatter effect to BulletShatterPool 0.3 seconds after each enable, timing every reuse
 * separately.
 */
using UnityEngine;
using System.Collections;

public class BulletShatter : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	void OnEnable () {
		StartCoroutine (sendBack (  ) );
	}

	public IEnumerator sendBack () {
		yield return new WaitForSeconds (0.3f);
		TinyPool.Destroy ("BulletShatterPool", this.gameObject); 
	}
}
