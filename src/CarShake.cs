/*
 * Makes a vehicle bob up and down and cycle three textures on another object's second material,
 * each driven by a looping coroutine started on every enable. It also mirrors left and right turn
 * state into Animator bools. setShake and setTextureRate change the delays each loop reads at its
 * next wait. turnLeft and turnRight clear the opposite flag and Animator bool before setting their
 * own.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CarShake : MonoBehaviour
{
	Animator anim;
	private bool turnleft;
	private bool turnright;
	private Vector3 startEuler;
	private Vector3 euler;
	private float shakeRate;
	private float textureRate;
	public Texture origTexture1;
	public Texture origTexture2;
	public Texture origTexture3;
	public GameObject cuboid;
	private Material carMats;

	// Use this for initialization
	void Start ()
	{
		shakeRate = 0.05f;
		textureRate = 0.06f;
		turnleft = false;
		turnright = false;
		// Needs the cuboid's renderer to have at least two materials. Reading .materials gives
		// per-renderer instances, so texture swaps change only this renderer.
		carMats = cuboid.GetComponent<Renderer> ().materials [1];
		startEuler = transform.localEulerAngles;
	}

	void OnEnable ()
	{
		// Resets y to 0.2 on each enable so the shake starts from a known height, whatever offset
		// was left when the object was disabled mid-cycle.
		transform.localPosition = new Vector3 (0f, 0.2f, 0f);
		anim = GetComponent<Animator> ();
		turnleft = false;
		turnright = false;
		StartCoroutine (shakeCar ());
		StartCoroutine (animatedTexture ());
	}

	// Update is called once per frame
	void Update ()
	{
	}

	public IEnumerator shakeCar ()
	{
		while (true) {
			// Net movement per loop is zero: up 0.2, then down 0.2, with each position held for
			// shakeRate seconds.
			transform.Translate (0f, 0.2f, 0f);
			yield return new WaitForSeconds (shakeRate);
			transform.Translate (0f, -0.2f, 0f);
			yield return new WaitForSeconds (shakeRate);
		}
	}

	public void setShake (float rate)
	{
		shakeRate = rate;
	}

	public void setTextureRate (float rate)
	{
		textureRate = rate;
	}

	public IEnumerator animatedTexture ()
	{
		while (true) {
			yield return new WaitForSeconds (textureRate);
			carMats.mainTexture = origTexture1;
			yield return new WaitForSeconds (textureRate);
			carMats.mainTexture = origTexture2;
			yield return new WaitForSeconds (textureRate);
			carMats.mainTexture = origTexture3;
		}
	}

	public void turnLeft ()
	{
		turnright = false;
		turnleft = true;
		anim.SetBool ("turnRight", false);
		anim.SetBool ("turnLeft", true);
	}

	public void carCrash ()
	{
	}

	public void carRecover ()
	{
	}

	public void turnRight ()
	{
		turnleft = false;
		turnright = true;
		anim.SetBool ("turnLeft", false);
		anim.SetBool ("turnRight", true);
	}

	/// <summary>
	/// Clears only the Animator bools, while noTurn2 clears only the fields, so callers pick which
	/// state to reset.
	/// </summary>
	public void noTurn ()
	{
		anim.SetBool ("turnRight", false);
		anim.SetBool ("turnLeft", false);
	}
	public void noTurn2 ()
	{
		turnleft = false;
		turnright = false;
	}
}
