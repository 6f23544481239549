/*
 * Reuses game objects. Allocate takes a random freed object and reactivates it, or instantiates a
 * random prefab when none are free.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameObjectPool
{
	private List<GameObject> freeGameObjects = new List<GameObject>();

	public GameObject Allocate(GameObject[] prefabs)
	{
		if (freeGameObjects.Count > 0)
		{
			int rnd = Random.Range(0, freeGameObjects.Count);
			GameObject go = freeGameObjects[rnd];
			freeGameObjects.RemoveAt(rnd);
			go.SetActive(true);
			return go;
		}
		return Object.Instantiate(BellaRen.SelectRandom(prefabs));
	}

	/// <summary>
	/// Free leaves the object's active state unchanged; Allocate sets it active again on reuse.
	/// </summary>
	public void Free(GameObject go) { freeGameObjects.Add(go); }
}
