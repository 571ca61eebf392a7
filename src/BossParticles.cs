/*
 * Returns a boss particle effect to BossParticlePool 0.5 seconds after it is enabled.
 */
using UnityEngine;
using System.Collections;

public class BossParticles : MonoBehaviour {

	float timeLeft = 0.5f;

	// Use this for initialization
	void Start () {
	} 
	/// <summary>
	/// The timer restarts on each enable, so every reuse from the pool gets its own half second.
	/// </summary>
	void OnEnable () {
		StartCoroutine (sendBack (  ) );
	}
	
	// Update is called once per frame
	void Update () {
	}

	void Countdown(){
		Debug.Log ("Countdown 2");
		if (timeLeft > 0) {
			timeLeft = timeLeft - Time.deltaTime;
		} else {
			timeLeft = 0.5f;
			TinyPool.Destroy ("BossParticlePool", this.gameObject);
		}
	}

	public IEnumerator sendBack () {
		yield return new WaitForSeconds (0.5f);
		TinyPool.Destroy ("BossParticlePool", this.gameObject); 
	}
}
