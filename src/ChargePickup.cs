using UnityEngine;

/// <summary>
/// Spins and moves toward the player until it reaches the carPass trigger.
/// </summary>
public class ChargePickup : MonoBehaviour
{
	/// <summary>
	/// Starts at 150; SlowTime lowers it to 45 and NormalTime restores 150.
	/// </summary>
	private float speed = 150f;
	// Update is called once per frame
	void Update ()
	{
		transform.position += Vector3.back * speed * Time.deltaTime;
		transform.Rotate (0f, 10f, 0f);
	}

	public void SlowTime ()
	{
		speed = 45f;
	}

	public void NormalTime ()
	{
		speed = 150f;
	}

	void OnTriggerEnter(Collider col){
		if (col.tag.Equals ("carPass")) {
			TinyPool.Destroy ("ChargePool", gameObject);
		}
	}
}
