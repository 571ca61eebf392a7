/*
 * Drives an enemy along local -x, or local +y if its name contains truck, and reverses that
 * direction after driveAway. SlowTime sets speed to 20 and NormalTime to 70, so the starting 150
 * is not restored.
 */
using UnityEngine;

public class EnemyFerrari : MonoBehaviour
{
	public static bool drive = true;
	public static bool isHit;
	const float FASTEST_SPEED = 150f;
	const float FAST_SPEED = 90f;
	const float NORMAL_SPEED = 70f;
	float speed = 150f;
	bool playerAlive = true;

	// Update is called once per frame
	void Update ()
	{
		if (playerAlive) {
			// The name is checked every frame.
			if (gameObject.transform.name.Contains ("truck")) {
				transform.Translate (new Vector3 (0, 1, 0) * speed * Time.deltaTime);
			} else {
				transform.Translate (new Vector3 (-1, 0, 0) * speed * Time.deltaTime);
			}
		}

		if (!playerAlive) {
			if (gameObject.transform.name.Contains ("truck")) {
				transform.Translate (new Vector3 (0, -1, 0) * speed * Time.deltaTime);
			} else {
				transform.Translate (new Vector3 (1, 0, 0) * speed * Time.deltaTime);
			}
		}
	}

	void Damaged(){
	}

	public void SlowTime ()
	{
		speed = 20f;
	}

	public void NormalTime ()
	{
		speed = NORMAL_SPEED;
	}

	public void driveAway(){
		playerAlive = false;
	}

}
