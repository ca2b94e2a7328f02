using System;
using UnityEngine;

/// <summary>
/// The zombies' and creatures' prefabs (issue 9: jobs 15 to 18), for levels 50 to 69: the named
/// zombie types, the explosion and poison spheres that kill them, their effects in the pool.
/// Entries another part may also register (the arrows' blasts) are added only when missing.
/// </summary>
public static partial class Scene
{
	static readonly bool zombiesAdded = AddBuilder(BuildZombies);

	static void BuildZombies()
	{
		// Blast and poison: a trigger sphere named "Sphere" (SpearCollisionScript) under a parent
		// whose name tells the source, and the poison cloud's "PoisonSphere".
		if (!PoolPrefabs.ContainsKey("ArrowDetonator"))
			Blast(Pool("ArrowDetonator"), 1.5f);
		if (!PoolPrefabs.ContainsKey("PoisonSmoke"))
		{
			GameObject smoke = Pool("PoisonSmoke");
			Audio(smoke);
			SphereCollider poison = Child(smoke, "PoisonSphere").AddComponent<SphereCollider>();
			poison.radius = 1.5f;
			poison.isTrigger = true;
		}
		foreach (string effect in new[] { "ZombieFireParticle", "RagdollPoison", "PrisonZombieExplosion", "ShieldCollision", "ExtraZombieKillParticle" })
			if (!PoolPrefabs.ContainsKey(effect))
				Pool(effect);

		// The named types (the score table in ZombieScript.CalculateScore); the king's shield is
		// his body collider, wider than his Head and Chest, so an arrow meets it first.
		foreach (string type in new[] { "PrisonerZombieWithoutRagdoll", "TarzanZombieWithoutRagdoll", "ChefZombieWithoutRagdoll" })
			BuildZombie(type);
		GameObject king = BuildZombie("AncientKingZombieWithoutRagdoll");
		king.GetComponent<BoxCollider>().size = new Vector3(1.6f, 2.4f, 1f);
	}

	// An explosion: the root (named by the pool) with its trigger "Sphere".
	static GameObject Blast(GameObject root, float radius)
	{
		GameObject sphere = Child(root, "Sphere");
		SphereCollider collider = sphere.AddComponent<SphereCollider>();
		collider.radius = radius;
		collider.isTrigger = true;
		SpearCollisionScript spear = sphere.AddComponent<SpearCollisionScript>();
		spear.a_blast1 = Clip("blast-1");
		spear.a_blast2 = Clip("blast-2");
		spear.a_blast3 = Clip("blast-3");
		spear.a_glassbreak = Clip("glassbreak");
		spear.a_blastwithglassbreak = Clip("blastwithglassbreak");
		Audio(sphere);
		return root;
	}
}
