using UnityEngine;

/// <summary>
/// Pooled cannon shot that flies along +z, hurts the boss it touches and returns to BulletPool
/// on that hit or past the far end of the road.
/// </summary>
public class PlayerBullet : MonoBehaviour
{
	private const float roadEnd = 120f;
	private float speed = 150f;
	private int damage;

	// Update is called once per frame
	void Update ()
	{
		transform.position += Vector3.forward * speed * Time.deltaTime;
		if (transform.position.z > roadEnd) {
			TinyPool.Destroy ("BulletPool", gameObject);
		}
	}

	public void setDamage (int newDamage)
	{
		damage = newDamage;
	}

	/// <summary>
	/// Only the boss body stops the shot; its rear collider and range children, traffic and the
	/// player let it through.
	/// </summary>
	void OnTriggerEnter (Collider col)
	{
		BossCar2 boss = col.GetComponent<BossCar2> ();
		if (boss != null) {
			boss.BossShot2 (false, damage);
			TinyPool.Spawn ("BossHurtPool", new Vector3 (transform.position.x, transform.position.y + 1, transform.position.z), Quaternion.identity, new Vector3 (1, 1, 1));
			TinyPool.Spawn ("BossParticlePool", new Vector3 (transform.position.x, transform.position.y + 1, transform.position.z), Quaternion.identity, new Vector3 (1, 1, 1));
			TinyPool.Destroy ("BulletPool", gameObject);
		}
	}
}
