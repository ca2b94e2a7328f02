/*
 * Spawns objects from the pool named Objects. The static method looks up prefabs by name in the
 * pool cached at Start, so Start must have run before it is called.
 */
using UnityEngine;

public class InstantiatePoolObject : MonoBehaviour {
	
	public static SpawnPool PoolObject;
	
	void Start ()
	{
		PoolObject =  PoolManager.Pools["Objects"];
	}
	
	public Transform SpawnObjectFromPool(Transform prefab)
	{
		Transform PooledObject = PoolManager.Pools["Objects"].Spawn(prefab);
		PooledObject.name = PooledObject.name.Replace("(Clone)", string.Empty);
		PooledObject.transform.parent = transform;
		return PooledObject;
	}
	
	public static Transform SpawnPoolObject(string ObjectName)
	{
		return PoolObject.Spawn(PoolObject.prefabs[ObjectName]); 
	}
}
