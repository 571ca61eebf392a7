using UnityEngine;


/// <summary>
/// Has no behaviour yet; the empty Start does nothing.
/// </summary>
public class Floor : MonoBehaviour {

	
	// Use this for initialization
	void Start () {
	
	}
	

}
