using UnityEngine;
using System.Collections;

public class BoxCar : MonoBehaviour {

	public GameObject mainMesh;
	public GameObject[] meshList;
	public Material funniMat;
	public Material origMat;
	public GameObject carBlock;
	private int meshCount;
	private bool shake;

	Vector3 originalPos;
	float shakeDuration = 0.1f;
	float shakeAmount = 0.2f;
	float decreaseFactor = 1f;

	// Use this for initialization
	void Start () {
		meshCount = 0;
		shake = false;
	}
	
	// Update is called once per frame
	void Update () {
		if (shake == true) {
			// The shake lasts 0.1 seconds with a decreaseFactor of 1, jittering up to 0.2 units
			// around originalPos.
			if (shakeDuration > 0) {
				transform.localPosition = originalPos + Random.insideUnitSphere * shakeAmount;                // Shake box when hit
				shakeDuration -= Time.deltaTime * decreaseFactor;
			} else {
				shakeDuration = 0.1f;
				transform.localPosition = originalPos;
				shake = false;
			}
		}
	}

	void OnTriggerEnter(Collider col){
		
	}

	public void HitTest(){
		// The rest position is captured only when not already shaking, so a hit during a shake
		// keeps the original one.
		if (!shake) {
			originalPos = transform.localPosition;
		}
		shake = true;
		// Only the first 9 hits swap meshes, so meshList needs at least 9 entries. Later hits only
		// shake.
		if (meshCount <  9) {
			Instantiate (carBlock, transform.position, Quaternion.identity);
			Debug.Log ("BOX CAR HIT!");
			// The hit material shows for 0.1 seconds, and then Flash restores the original.
			mainMesh.GetComponent<Renderer> ().material = funniMat;
			StartCoroutine (Flash ());
			mainMesh.GetComponent<MeshFilter> ().mesh = meshList [meshCount].gameObject.GetComponent<MeshFilter> ().sharedMesh;
			meshCount++;
		}
	}

	public IEnumerator Flash () { 
		yield return new WaitForSeconds (0.1f);
		mainMesh.GetComponent<Renderer> ().material = origMat;
	}

}
