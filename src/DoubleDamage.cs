using UnityEngine;

/// <summary>
/// Spins and moves toward the player until it is picked up or reaches the carPass trigger.
/// </summary>
public class DoubleDamage : MonoBehaviour
{
	private float speed = 150f;
	// Update is called once per frame
	void Update ()
	{
		transform.position += Vector3.back * speed * Time.deltaTime;
		transform.Rotate (0f, 10f, 0f);
	}

	void OnTriggerEnter(Collider col){
		if (col.tag.Equals ("carPass")) {
			TinyPool.Destroy ("DoubleDamagePool", gameObject);
		}
	}

	public void CarPickedup ()
	{
		TinyPool.Destroy ("DoubleDamagePool", gameObject);
	}
}
