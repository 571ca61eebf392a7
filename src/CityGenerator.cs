using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Spawns a random building at this position every invoker seconds while running.
/// </summary>
public class CityGenerator : MonoBehaviour
{
	public static bool running = true;
	public GameObject[] buildingsList;
	public GameObject cityBuilding;
	private bool slow;
	private float invoker = 0.35f;
	// Use this for initialization
	void Start ()
	{
		// Started by name so the coroutine can be stopped with StopCoroutine("GenerateCity").
		StartCoroutine ("GenerateCity");
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

	void generateCity(){
		float randomY = Random.Range (1, 5);

		if (running) {
			// Random.Range with ints excludes the max, so every index in the list can be picked.
			GameObject building = buildingsList [Random.Range (0, buildingsList.Length)];
			GameObject instance = Instantiate (building, new Vector3 (transform.position.x, randomY, transform.position.z), Quaternion.identity) as GameObject;

			if (slow) {
				instance.SendMessage ("SlowTime");
			}
		}
	}

	/// <summary>
	/// Lengthens the spawn interval to 0.65 s; generateCity calls SlowTime on the buildings it
	/// spawns from then on.
	/// </summary>
	public void SlowTime ()
	{
		slow = true;
		invoker = 0.65f;
	}

	private IEnumerator GenerateCity() {
		while (true) {
			generateCity ();
			yield return new WaitForSeconds (invoker);
		}
	}

	void CreateInstance() {
		// Integer Range(1, 5) gives heights 1 to 4 only.
		float randomY = Random.Range (1, 5);

		if (running) {
			GameObject building = buildingsList [Random.Range (0, buildingsList.Length)];
			Instantiate (building, new Vector3 (transform.position.x, randomY, transform.position.z), Quaternion.identity);
		}
	}
}
