// Replacement for the third-party TinyPool class, compiled with the game's scripts:
// src/PoolableObject.cs is its other half. Pools of copies made with Instantiate; Spawn takes a
// free copy and makes another up to the pool's maximum; Destroy gives an object back.
using System.Collections.Generic;
using UnityEngine;

public static class TinyPool
{
	class Pool
	{
		public GameObject prefab;
		public GameObject parent;
		public int maxCount;
		public List<PoolableObject> objects = new List<PoolableObject> ();
	}

	static Dictionary<string, Pool> pools = new Dictionary<string, Pool> ();

	/// <summary>Starts with no pools, so a new run makes them afresh.</summary>
	public static void Initialize ()
	{
		pools = new Dictionary<string, Pool> ();
	}

	/// <summary>Makes initialCount copies of the prefab, each a child of parent, inactive.</summary>
	public static void CreatePool (GameObject prefab, string poolName, int initialCount, int maxCount, GameObject parent)
	{
		Pool pool = new Pool { prefab = prefab, parent = parent, maxCount = maxCount };
		pools [poolName] = pool;
		for (int i = 0; i < initialCount; i++) {
			Add (pool);
		}
	}

	static PoolableObject Add (Pool pool)
	{
		GameObject copy = (GameObject)Object.Instantiate (pool.prefab);
		copy.transform.SetParent (pool.parent.transform);
		PoolableObject poolable = copy.GetComponent<PoolableObject> ();
		if (poolable == null) {
			poolable = copy.AddComponent<PoolableObject> ();
		}
		poolable.Init ();
		pool.objects.Add (poolable);
		return poolable;
	}

	/// <summary>An inactive copy placed and activated; null when the pool is full or unknown.</summary>
	public static GameObject Spawn (string poolName, Vector3 position, Quaternion rotation, Vector3 scale)
	{
		Pool pool;
		if (!pools.TryGetValue (poolName, out pool)) {
			return null;
		}
		PoolableObject free = pool.objects.Find (p => !p.gameObject.activeSelf);
		if (free == null && pool.objects.Count < pool.maxCount) {
			free = Add (pool);
		}
		return free == null ? null : free.Spawn (position, rotation, scale);
	}

	/// <summary>Gives the object back through its PoolableObject, whichever pool is named.</summary>
	public static void Destroy (string poolName, GameObject gameObject)
	{
		PoolableObject poolable = gameObject.GetComponent<PoolableObject> ();
		if (poolable != null) {
			poolable.Destroy ();
		}
	}
}
