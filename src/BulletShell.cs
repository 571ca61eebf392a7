/*
 * Ejects a pooled shell with one of two velocities and returns it to BulletShellPool after 2
 * seconds.
 */
using UnityEngine;

public class BulletShell : MonoBehaviour {

	Rigidbody thisRigid;
	private float ejectForce;

	// Use this for initialization
	void Awake () {
		ejectForce = 20f;
		thisRigid = GetComponent<Rigidbody> ();

	}

	public void Init(){
		// Integer Random.Range(1,3) yields 1 or 2: 1 gives 20 along x, and 2 gives (10,10,0).
		if(Random.Range(1,3) == 1){
			thisRigid.velocity = ejectForce * new Vector3 (1,0,0);
		}
		else{
			thisRigid.velocity = ejectForce * 0.5f * new Vector3 (1,1,0);
		}
		Invoke ("WipeThis", 2.0f);
	}
	
	// Update is called once per frame
	void Update () {
	}

	void WipeThis()
	{
		TinyPool.Destroy ("BulletShellPool", this.gameObject);
	}
}
