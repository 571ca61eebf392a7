/*
 * Moves a pooled coin along local negative z at 45 units/s and returns it to CoinPool on any
 * trigger contact.
 */
using UnityEngine;

public class Coin : MonoBehaviour
{
	private float speed = 45f;
	// Update is called once per frame
	void Update ()
	{
		transform.Translate( new Vector3(0,0,-1) * speed * Time.deltaTime);
	}

	void OnTriggerEnter(Collider col){
		Debug.Log ("COIN COLLIDE WITH: " + col.gameObject);
		TinyPool.Destroy ("CoinPool", gameObject);
	}
}
