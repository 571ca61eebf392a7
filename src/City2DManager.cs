/*
 * Builds two rows of randomly chosen building prefabs along z at startup and scrolls them toward
 * negative z each frame. Each row's front object wraps to the back, so the rows repeat endlessly.
 * Each row is a queue in spawn order, which is also z order, so Peek gives the object nearest
 * negative z. The wrapped object goes to the queue's end, which keeps that order.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class City2DManager : MonoBehaviour
{
	public GameObject lampPost;

	public GameObject cityTaller;
	public GameObject cityTall2;
	public GameObject cityTall3;
	public GameObject cityTall4;
	public GameObject cityTall5;
	public GameObject blendTest1;

	public GameObject cityTall6;

	/// <summary>
	/// Objects are placed every 18 units from z 0 while z &lt; 162, giving 9 per row (0, 18 … 144).
	/// Wrapping by 162 keeps the 18-unit spacing.
	/// </summary>
	protected const int citySegments = 162;
	protected Queue<Transform> lampPosts;
	protected Queue<Transform> lampPostsRight;
	protected Queue<Transform> cityFarLeft;
	protected Queue<Transform> cityFarRight;

	private int randomPick;
	private float moveSpeed = 40f;

	// Use this for initialization
	void Start ()
	{
		lampPosts = new Queue<Transform> ();
		lampPostsRight = new Queue<Transform> ();

		cityFarLeft = new Queue<Transform> ();
		cityFarRight = new Queue<Transform> ();
		// Far row at x -26. Range(1, 9) yields 1 to 8.
		for (int i = 0; i < citySegments; i += 18) {
			// Range(1, 9) gives 1 to 8, so 8 takes the else branch and cityTall4.
			randomPick = Random.Range (1, 9);

			GameObject city;
			if (randomPick == 1) {
				city = Instantiate (lampPost) as GameObject;
				city.transform.localScale = new Vector3(8f, 8f, 8f);
			} else if (randomPick == 2) {
				city = Instantiate (cityTaller) as GameObject;
				city.transform.localScale = new Vector3(8f, 8f, 8f);
			} else if (randomPick == 3) {
				city = Instantiate (cityTall2) as GameObject;
				city.transform.localScale = new Vector3(8f, 10f, 8f);
			} else if (randomPick == 4) {
				city = Instantiate (cityTall3) as GameObject;
				city.transform.localScale = new Vector3(8f, 8f, 8f);
			}else if (randomPick == 5) {
				city = Instantiate (blendTest1) as GameObject;
				city.transform.localScale = new Vector3(8f, 8f, 4f);
			}else if (randomPick == 6) {
				city = Instantiate (cityTall5) as GameObject;
				city.transform.localScale = new Vector3(8f, 8f, 5f);
			}else if (randomPick == 7) {
				city = Instantiate (cityTall6) as GameObject;
				city.transform.localScale = new Vector3(8f, 8f, 8f);
			} else {
				city = Instantiate (cityTall4) as GameObject;
				city.transform.localScale = new Vector3(8f, 8f, 8f);
			}
			city.transform.position = new Vector3 (-26, 3, i);
			cityFarLeft.Enqueue (city.transform);
		}

		for (int i = 0; i < citySegments; i += 18) {
			// Range(1, 7) yields 1 to 6, and each value matches one of the six explicit branches.
			randomPick = Random.Range (1, 7);

			// This local shadows the lampPost field, hence this.lampPost for the prefab.
			GameObject lampPost;
			if (randomPick == 1) {
				lampPost = Instantiate (this.lampPost) as GameObject;
				lampPost.transform.localScale = new Vector3(8f, 8f, 8f);
			} else if (randomPick == 2) {
				lampPost = Instantiate (cityTaller) as GameObject;
				lampPost.transform.localScale = new Vector3(8f, 8f, 8f);
			} else if (randomPick == 3) {
				lampPost = Instantiate (cityTall2) as GameObject;
				lampPost.transform.localScale = new Vector3(8f, 10f, 8f);
			} else if (randomPick == 4) {
				lampPost = Instantiate (cityTall3) as GameObject;
				lampPost.transform.localScale = new Vector3(8f, 8f, 8f);
			} else if (randomPick == 5) {
				lampPost = Instantiate (blendTest1) as GameObject;
				lampPost.transform.localScale = new Vector3(8f, 8f, 4f);
			}else if (randomPick == 6) {
				lampPost = Instantiate (cityTall5) as GameObject;
				lampPost.transform.localScale = new Vector3(8f, 8f, 5f);
			} else {
				lampPost = Instantiate (cityTall3) as GameObject;
				lampPost.transform.localScale = new Vector3(8f, 8f, 8f);
			}
			lampPost.transform.position = new Vector3 (-16, 3, i);
			lampPosts.Enqueue (lampPost.transform);
		}
	}

	// Update is called once per frame
	void Update ()
	{
		foreach (Transform city in cityFarLeft) {
			city.position -= Vector3.forward * moveSpeed * Time.deltaTime;
		}

		// Wraps at z -36. Example: the front object goes from -36 to 126, while the rear one,
		// spawned at 144, is then at 108, so the 18 gap holds. Only one object wraps per frame.
		if (cityFarLeft.Peek ().position.z <= -36) {
			Transform city = cityFarLeft.Dequeue ();
			city.position += Vector3.forward * 162;
			cityFarLeft.Enqueue (city);
		}

		foreach (Transform lampPost in lampPosts) {
			lampPost.position -= Vector3.forward * moveSpeed * Time.deltaTime;
		}

		// The inner row wraps at z 0, so its first object, spawned at 0, wraps on the first frame
		// to about 162, 18 past the one at 144.
		if (lampPosts.Peek ().position.z <= 0) {
			Transform lampPost = lampPosts.Dequeue ();
			lampPost.position += Vector3.forward * 162;
			lampPosts.Enqueue (lampPost);
		}
	}

	/// <summary>
	/// One speed drives both rows.
	/// </summary>
	public void setSpeed (float newSpeed)
	{
		moveSpeed = newSpeed;
	}
}
