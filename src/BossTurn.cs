/*
 * Plays a boss's turn animation through two Animator bools: each turn call clears the opposite
 * bool, sets its own, and clears both after 0.2 seconds.
 */
using UnityEngine;
using System.Collections;

public class BossTurn : MonoBehaviour {

	private Animator anim;
	private bool turnleft;
	private bool turnright;

	// Use this for initialization
	void Start () {
		turnleft = false;
		turnright = false;
	}

	void OnEnable(){
		anim = GetComponent<Animator> ();
	}
	
	public void turnLeft(){
		// Stopping the earlier timer keeps an old noTurn from clearing a newer turn early.
		StopAllCoroutines ();
		anim.SetBool ("turnRight", false);
		anim.SetBool ("turnLeft", true);
		StartCoroutine (noTurn ());
	}

	public void turnRight(){
		StopAllCoroutines ();
		anim.SetBool ("turnLeft", false);
		anim.SetBool ("turnRight", true);
		StartCoroutine (noTurn ());
	}

	public IEnumerator noTurn () {
		yield return new WaitForSeconds (0.2f);
		anim.SetBool ("turnRight", false);
		anim.SetBool ("turnLeft", false);
	}


}
