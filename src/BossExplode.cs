using UnityEngine;

public class BossExplode : MonoBehaviour {

	float timeLeft = 0.5f;

	// Use this for initialization
	void Start () {
	} 
	
	// Update is called once per frame
	void Update () {
		Countdown ();
	}

	/// <summary>
	/// Resets the timer before returning to the pool, so a reused explosion lives another 0.5
	/// seconds.
	/// </summary>
	void Countdown(){
		if (timeLeft > 0) {
			timeLeft = timeLeft - Time.deltaTime;
		} else {
			timeLeft = 0.5f;
			TinyPool.Destroy ("BossExplosionPool", this.gameObject);
		}
	}
}
