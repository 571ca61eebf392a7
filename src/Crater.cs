using UnityEngine;

/// <summary>
/// Slides along local -Y each frame.
/// </summary>
public class Crater : MonoBehaviour
{
	private int speed = 65;	
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		transform.Translate (new Vector3(0,-1,0) * speed * Time.deltaTime);
	}
	/// <summary>
	/// Takes an int, so fractional speeds are not possible.
	/// </summary>
	public void setSpeed(int newSpeed){
		speed = newSpeed;
	}
}
