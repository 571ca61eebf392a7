/*
 * Turns the crosshair to face the main camera when it starts and each time it is enabled.
 */
using UnityEngine;

public class Crosshair : MonoBehaviour
{
	void Start(){
		transform.LookAt (Camera.main.transform);
	}
	void OnEnable ()
	{
		transform.LookAt (Camera.main.transform);
		Debug.Log ("transform position: " + transform.position);
		Debug.Log ("transform localposiiton: " + transform.localPosition);
	}
}
