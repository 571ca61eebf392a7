/*
 * Moves a pooled charge shot along z toward z 50 and returns it to ChargeShotPool once it passes z
 * 38 or hits something that isn't excluded. A hit on an object whose name contains BossCar calls
 * BossShot and spawns boss hurt and particle effects. Any other counted hit spawns a non-boss hurt
 * effect. The target is rebuilt from the current position in OnEnable, Start and ActivateThis.
 */
using UnityEngine;


public class ChargeBullet : MonoBehaviour
{
	Vector3 movementPosition;
	public AudioClip impactSound;
	private AudioSource source;
	GameObject emitter;
	public GameObject splosion;
	private GameObject gameManager;
	public GameObject splosionRed;
	private bool isBoss = false;
	private bool isActivated = false;
	public GameObject bossHurt1;
	public GameObject[] bossHurtList;
	private float speed = 150f;

	/// <summary>
	/// A pooled shot is reused, so its boss flag is cleared and its target rebuilt from the spawn
	/// position on every enable.
	/// </summary>
	void OnEnable(){
		isBoss = false;
		movementPosition = transform.position;
		movementPosition.z = 50;
	}

	// Use this for initialization
	void Start ()
	{
		isBoss = false;
		source = GetComponent<AudioSource> ();
		movementPosition = transform.position;
		movementPosition.z = 50;
	}

	// Update is called once per frame
	void Update ()
	{
		// At 150 units/s the shot passes z 38 before it reaches z 50, so the z check ends it, not
		// arrival. From z 0 that takes about 0.25 s.
		transform.position = Vector3.MoveTowards (transform.position, movementPosition, speed * Time.deltaTime);
		if (transform.position.z > 38) {
			TinyPool.Destroy ("ChargeShotPool", gameObject);
		}
	}

	public void ActivateThis (bool onoff)
	{
		if (onoff) {
			isActivated = true;
			movementPosition = transform.position;
			movementPosition.z = 50;
		} else {
			isActivated = false;
		}
	}

	void OnTriggerEnter (Collider col)
	{
		// Hits on the player or on the collider behind the boss are ignored, and the shot keeps
		// flying.
		if (!col.tag.Equals ("Player") && !col.name.Equals ("BehindBossCollider")) {
			if (col.name.Contains ("BossCar")) {
				col.GetComponent<BossCar> ().BossShot (true, 0);
				TinyPool.Spawn ("BossHurtPool", new Vector3 (transform.position.x, transform.position.y + 1, transform.position.z), Quaternion.identity, new Vector3 (1, 1, 1));
				TinyPool.Spawn ("BossParticlePool", new Vector3 (transform.position.x, transform.position.y + 1, transform.position.z), Quaternion.identity, new Vector3 (1, 1, 1));
				// Stays true until the next OnEnable, so the non-boss effect below is skipped for
				// this hit.
				isBoss = true;
			}
			if (!isBoss) {
				TinyPool.Spawn ("NonBossHurtPool", new Vector3 (transform.position.x, transform.position.y + 1, transform.position.z), Quaternion.identity, new Vector3 (1, 1, 1));
			}
			isActivated = false;
			TinyPool.Destroy ("ChargeShotPool", gameObject);
		}
	}

	public void setSpeed (float newSpeed)
	{
		speed = newSpeed;
	}
}
