using UnityEngine;

public class BossShootCollider : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Matches by substring, so any object whose name contains "BossCar" counts, including clones.
	/// </summary>
	void OnTriggerEnter(Collider col)
	{
		if (col.name.Contains("BossCar")) {
			// Static flag shared by every instance. With two bosses, one exit clears it for both.
			Ferrari.behindBoss = true;
		}
	}

	void OnTriggerExit(Collider col)
	{
		if (col.name.Contains("BossCar")) {
			Ferrari.behindBoss = false;
		}
	}
}
