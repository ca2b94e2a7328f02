// Stand-in for Path-o-logical's PoolManager: the named spawn pools (PoolManager.Pools["Objects"]).
using System.Collections.Generic;
using UnityEngine;

public static class PoolManager
{
	public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
}

public class SpawnPoolsDict
{
	readonly Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();

	public SpawnPoolsDict()
	{
		Engine.Resetting += pools.Clear;
	}

	public SpawnPool this[string poolName]
	{
		get { return pools[poolName]; }
	}

	// Host: a pool on a new scene object named poolName + "Pool".
	public SpawnPool Create(string poolName)
	{
		return Create(poolName, new GameObject(poolName + "Pool"));
	}

	// Host: a pool on the given object, whose transform is the pool's group (spawned objects are parented to it).
	public SpawnPool Create(string poolName, GameObject owner)
	{
		SpawnPool pool = owner.AddComponent<SpawnPool>();
		pool.poolName = poolName;
		Add(pool);
		return pool;
	}

	internal void Add(SpawnPool pool)
	{
		pools[pool.poolName] = pool;
	}

	internal void Remove(SpawnPool pool)
	{
		SpawnPool current;
		if (pools.TryGetValue(pool.poolName, out current) && current == pool)
			pools.Remove(pool.poolName);
	}
}
