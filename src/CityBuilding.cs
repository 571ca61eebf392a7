/*
 * Fades a building's material alpha from 0 toward 1 and slides it along its local back direction
 * while the shared running flag is set. It destroys the building once it passes behind the object
 * tagged Cleanup.
 */
using UnityEngine;

public class CityBuilding : MonoBehaviour
{
	/// <summary>
	/// Static, so one assignment starts or stops every building at once.
	/// </summary>
	public static bool running = true;
	public float speed = 30f;
	private float durationFade = 1f;

	// Use this for initialization
	void Start ()
	{
		Color objColor = gameObject.GetComponent<Renderer> ().material.color;
		float fade = objColor.a;
		fade = 0f;
		gameObject.GetComponent<Renderer> ().material.color = new Color (objColor.r, objColor.g, objColor.b, fade);
	}
	
	// Update is called once per frame
	void Update ()
	{
		Color objColor = gameObject.GetComponent<Renderer> ().material.color;
		float fadeAmount = objColor.a;
		// Closes 2% of the remaining gap each frame, so the fade depends on frame rate: after 50
		// frames alpha is about 0.64.
		objColor.a = Mathf.Lerp (fadeAmount, 1f, 0.02f);
		gameObject.GetComponent<Renderer> ().material.color = new Color (objColor.r, objColor.g, objColor.b, objColor.a);

		if (running) {
			transform.Translate (Vector3.back * speed * Time.deltaTime);
		}

		if (transform.position.z < GameObject.FindGameObjectWithTag ("Cleanup").transform.position.z) {
			Destroy (gameObject);
		}
	}

	void fadeIn(){

	}

	public void SlowTime ()
	{
		speed = 15f;
	}
}
