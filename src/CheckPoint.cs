/*
 * Scrolls a pooled checkpoint toward negative z at 60 units/s and returns it to CheckpointPool 5 s
 * after each enable, about 300 units of travel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CheckPoint : MonoBehaviour
{
	float speed = 60f;
	void OnEnable(){
		StartCoroutine (waitAndDie ());
	}

	void Update(){
		transform.position += Vector3.back * speed * Time.deltaTime;
	}

	public IEnumerator waitAndDie(){
		yield return new WaitForSeconds (5f);
		TinyPool.Destroy ("CheckpointPool", this.gameObject);
	}
}
