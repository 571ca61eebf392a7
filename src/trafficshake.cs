/*
 * While the shakeCar coroutine runs, moves the object 0.25 units along local z and back, switching
 * every 0.05 seconds.
 */
using UnityEngine;
using System.Collections;

public class trafficshake : MonoBehaviour {
	
	void OnEnable () 
	{

	}

	public IEnumerator shakeCar()
	{
			
			while (true)
			{
				
				transform.Translate(0,0, 0.25f);
				
				yield return new WaitForSeconds(0.05f);
				transform.Translate(0,0, -0.25f);
				yield return new WaitForSeconds(0.05f);
				
			}
		
	}



}
