/*
 * Turns this object once at start to face along the line from the main camera through it.
 */
using UnityEngine;

public class CanvasRotate : MonoBehaviour {

	private Transform cameraTransform;

	// Use this for initialization
	void Start () {
		if (cameraTransform == null && Camera.main != null) {
			cameraTransform = Camera.main.transform;
		}
		transform.rotation = Quaternion.LookRotation (transform.position - cameraTransform.position);
	}

}
