using UnityEngine;

public class BossGenerator : MonoBehaviour {

	public GameObject bossCar;

	// Use this for initialization
	void Start () {
		// The boss appears once, 3 seconds after start; it is instantiated, not pooled.
		Invoke ("generateBoss", 3.0f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void generateBoss(){
		Instantiate (bossCar, new Vector3 (transform.position.x, transform.position.y, transform.position.z), Quaternion.identity);
	}
}
