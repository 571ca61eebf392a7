/*
 * Returns a pooled coin-pickup effect to CoinPickPool 0.5 s after each enable.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CoinPick : MonoBehaviour
{
	private float timeLeft = 0.5f;
	// Use this for initialization
	void Start ()
	{
		
	}
	
	void OnEnable ()
	{
		StartCoroutine (sendBack());
	}

	// Update is called once per frame
	void Update ()
	{
		
	}

	void Countdown(){
		Debug.Log ("COUNT DOWN...");
		if (timeLeft > 0) {
			timeLeft -= Time.deltaTime;
		} else {
			timeLeft = 0.5f;
			TinyPool.Destroy ("CoinPickPool", gameObject);
		}
	}

	public IEnumerator sendBack(){
		// Started again on every enable, so each reuse from the pool gets a full 0.5 s.
		yield return new WaitForSeconds (0.5f);
		TinyPool.Destroy ("CoinPickPool", this.gameObject);
	}
}
