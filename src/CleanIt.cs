using UnityEngine;

/// <summary>
/// Handles every trigger that enters this collider.
/// </summary>
public class CleanIt : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

	void OnTriggerEnter(Collider col){
		Debug.Log ("DESTROYED");
		Destroy (col.gameObject);
	}
}
