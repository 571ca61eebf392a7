/*
 * Moves a truck along local +y at 150 units/s until driveAway is called, then along -y at the same
 * speed.
 */
using UnityEngine;

public class EnemyTruck : MonoBehaviour
{
	const float FASTEST_SPEED = 150f;
	const float FAST_SPEED = 90f;
	const float NORMAL_SPEED = 70f;
	float speed = 150f;
	bool playerAlive = true;

	// Update is called once per frame
	void Update ()
	{
		if (playerAlive) {
			transform.Translate (new Vector3(0,1,0) * speed * Time.deltaTime);
		} else {
			transform.Translate (new Vector3(0,-1,0) * speed * Time.deltaTime);
		}
	}

	public void driveAway(){
		playerAlive = false;
	}
}
