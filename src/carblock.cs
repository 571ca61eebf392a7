/*
 * Launches the object once, in Start, with velocity 7 times (±1, 1, then 0, -1 or 1), picked at
 * random, and destroys it 0.8 seconds later.
 */
using UnityEngine;
using System.Collections;

public class carblock : MonoBehaviour {

	int select;
	int select2;
	float speed = 7;
	
	int[] direction = new int[2]{-1,1};
	int[] direction2 = new int[3]{0,-1,1};
	
	void Start () 
	{
		select = Random.Range(0,2);
		select2 = Random.Range(0,3);
		GetComponent<Rigidbody>().velocity = new Vector3 (direction[select], 1 , direction2[select2]) * speed;

		
		StartCoroutine (cleanUp ());
	}

	public IEnumerator cleanUp()
	{
		yield return new WaitForSeconds (0.8f);
		Destroy (gameObject);
	}
}
