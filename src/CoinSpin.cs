using UnityEngine;

public class CoinSpin : MonoBehaviour {

   
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // Fixed 30 degrees per frame, not scaled by Time.deltaTime, so spin speed follows frame
        // rate.
        transform.Rotate(0.0F, 30.0F, 0.0F);
	}
}
