// Stand-in for Path-o-logical's SpawnPool: hands out live copies of the prefabs the host registered by name.
using System.Collections.Generic;
using UnityEngine;

public class SpawnPool : MonoBehaviour
{
	public string poolName = string.Empty;

	// Host: the pool's prefabs by name (prefabs["Arrow"] = someTemplate.transform).
	public Dictionary<string, Transform> prefabs = new Dictionary<string, Transform>();

	public Transform group
	{
		get { return transform; }
	}

	// A pool inside an instantiated prefab registers itself under its name, as in PoolManager.
	void Awake()
	{
		if (poolName != string.Empty)
			PoolManager.Pools.Add(this);
	}

	void OnDestroy()
	{
		PoolManager.Pools.Remove(this);
	}

	// A live copy named "<prefab>(Clone)", active, under the pool's group.
	public Transform Spawn(Transform prefab)
	{
		Transform instance = (Transform)Object.Instantiate(prefab);
		instance.parent = group;
		instance.gameObject.SetActive(true);
		return instance;
	}
}
