/*
 * Flings a defeated boss away. Init grabs the Rigidbody and starts DisableForce, and Update slides
 * the boss along local -x at 30 units per second. After 0.1 seconds the upward push ends and
 * gravity takes over, and 4 seconds later the object goes back to bossDeadPool.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
 
public class BossDead : MonoBehaviour {

	Rigidbody rb;
	private bool hasRigidbody;
	private bool noforce;

	// Use this for initialization
	void Start () {
		hasRigidbody = false;
	}

	public void Init(){
		Debug.Log (" BOSS DEAD INIT>>>>>>>>>");
		rb = GetComponent<Rigidbody>();
		if (rb == null ) {
			Debug.Log ("RB NELL");
		} else {
			hasRigidbody = true;
			Debug.Log ("RB not NULL");
		}
		noforce = false;
		StartCoroutine ("DisableForce");
	}

	void FixedUpdate()
	{
		if (noforce == false){
		// (0,3,0)*5 is 15 units per second straight up, set again on every physics step rather
		// than added.
		rb.velocity = new Vector3 (0, 3, 0) * 5;
		}
	}

	public IEnumerator DisableForce (){
		yield return new WaitForSeconds (0.1f);
		noforce = true;
		rb.useGravity = true;
		yield return new WaitForSeconds (4);
		TinyPool.Destroy ("bossDeadPool", this.gameObject);
		rb.velocity = Vector3.zero;
	}

	void OnEnable(){
		
	}

	// Update is called once per frame
	void Update () {
		transform.Translate (new Vector3 (-1, 0, 0) * 30 * Time.deltaTime);
	}
}
