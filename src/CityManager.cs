using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Scrolls two rows of alternating blocks and wraps each one ahead: the left row by its span of
/// 132 units, the right row by 120.
/// </summary>
public class CityManager : MonoBehaviour
{
	public GameObject cityBlock1;
	public GameObject cityBlock2;
	public GameObject[] cityBlocks;

	// Use this for initialization
	protected const int citySegments = 120;
	protected Queue<Transform> city;
	protected Queue<Transform> cityRight;

	private float moveSpeed = 40f;

	void Start(){
		city = new Queue<Transform> ();
		cityRight = new Queue<Transform>();
		bool toggleBlock = true;
		// Starts at -12 so the first block wraps as soon as the row begins to move; 22 blocks fill
		// z -12 to 114 at spacing 6.
		for (int i = -12; i < citySegments; i+=6) {
			GameObject city;
			if (toggleBlock) {
				city = (GameObject)Instantiate (cityBlock1);
				toggleBlock = false;
			} else {
				city = (GameObject)Instantiate (cityBlock2);
				toggleBlock = true;
			}
			city.transform.position = new Vector3 (-10, 0, i);
			this.city.Enqueue (city.transform);
		}

		// toggleBlock carries over from the left row, so the right row's first block depends on
		// the left count.
		for (int i = 60; i < citySegments; i+=12) {
			GameObject cityRight;
			if (toggleBlock) {
				cityRight = (GameObject)Instantiate (cityBlock1);
				toggleBlock = false;
			} else {
				cityRight = (GameObject)Instantiate (cityBlock2);
				toggleBlock = true;
			}
			cityRight.transform.position = new Vector3 (10, 0, i);
			this.cityRight.Enqueue (cityRight.transform);
		}
	}

	void Update(){
		foreach (Transform city in this.city) {
			city.position -= Vector3.forward * moveSpeed * Time.deltaTime;
		}

		if (this.city.Peek ().position.z <= -12) {
			Transform city = this.city.Dequeue ();
			// Wrapping by 132 puts the block 6 units behind the last one; right blocks
			// are 12 apart from 60, leaving gaps in that row.
			city.position += Vector3.forward * 132;
			this.city.Enqueue (city);
		}

		foreach (Transform cityRight in this.cityRight) {
			cityRight.position -= Vector3.forward * moveSpeed * Time.deltaTime;
		}

		if (this.cityRight.Peek ().position.z <= -12) {
			Transform cityRight = this.cityRight.Dequeue ();
			cityRight.position += Vector3.forward * 120;
			this.cityRight.Enqueue (cityRight);
		}
	}

	public void setSpeed(float newSpeed){
		moveSpeed = newSpeed;
	}
}
