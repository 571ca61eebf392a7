/*
 * Fires the coinget animation trigger each time this pooled UI element is enabled and returns it
 * to coinUIPool 1.2 s later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CoinUI : MonoBehaviour
{
	Animator coinAnim;

	// Use this for initialization
	void Start ()
	{
		coinAnim = gameObject.GetComponent<Animator>();
		Debug.Log ("COIN ANIM: " + coinAnim);
	}

	void OnEnable(){
		// Fetched here too because OnEnable runs before Start on the first enable.
		coinAnim = GetComponent<Animator>();
		coinAnim.SetTrigger ("coinget");
		StartCoroutine (destroy ());
	}

	public IEnumerator destroy(){
		Debug.Log ("COINNNNN....");
		yield return new WaitForSeconds (1.2f);
		TinyPool.Destroy ("coinUIPool", this.gameObject);
	}
}
