using UnityEngine;

/// <summary>
/// Holds no state or behavior; it only tags the object it sits on.
/// </summary>
public class City : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
}
