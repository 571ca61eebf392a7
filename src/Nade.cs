using UnityEngine;

/// <summary>
/// Bomb thrown back from a boss. It flies under gravity, hits the player's car or bursts on the
/// floor and returns to its pool.
/// </summary>
public class Nade : MonoBehaviour {

	private float throwForce = 4f;
	private Rigidbody rb;
	private GameManager gameManScript;
	protected Ferrari playerScript;

	/// <summary>
	/// Launches the pooled bomb. With the force of 4, a throw of (0, 1.5, -3) from y 1.5 lands
	/// about 15.5 to 17 units back, on the player's car behind the boss.
	/// </summary>
	public void Throw(NadeParams p){
		gameManScript = p.getGameManScript ();
		playerScript = p.getPlayerScript ();
		rb = GetComponent<Rigidbody> ();
		rb.isKinematic = false;
		rb.useGravity = true;
		rb.velocity = new Vector3 (p.getSide (), p.getUp (), p.getBack ()) * throwForce;
	}

	void OnTriggerEnter (Collider col){
		if (col.tag.Equals ("Player")) {
			HitPlayer ();
		} else if (col.tag.Equals ("Floor")) {
			TinyPool.Spawn ("NadeExplodeNewPool", transform.position, Quaternion.identity, new Vector3 (1, 1, 1));
			gameManScript.NadeNewExplodeSound ();
			TinyPool.Destroy (PoolName (), gameObject);
		}
	}

	/// <summary>
	/// A grenade costs the player a shield, or the run when none is left.
	/// </summary>
	protected virtual void HitPlayer (){
		playerScript.NadeHit ();
	}

	protected virtual string PoolName (){
		return "NadePool";
	}
}
