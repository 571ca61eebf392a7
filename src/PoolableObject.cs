/*
 * Reuses one game object by switching it on and off instead of creating it again: Init and Destroy
 * hide it, and Spawn places, turns, scales, shows and returns it.
 */
using UnityEngine;

public class PoolableObject : MonoBehaviour 
{	
 public void Init()
    {
        this.gameObject.SetActive(false);
    }
		
    public GameObject Spawn(Vector3 position, Quaternion rotation, Vector3 scale)
    {
        this.gameObject.transform.position = position;
        this.gameObject.transform.rotation = rotation;
		this.gameObject.transform.localScale = scale;
        this.gameObject.SetActive(true);
		return gameObject;
    }
	
	public void Destroy()
	{
		this.gameObject.SetActive(false);
	}
}
