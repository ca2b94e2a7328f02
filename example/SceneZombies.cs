using System;
using UnityEngine;

/// <summary>
/// The zombies' and creatures' prefabs, for levels 50 to 69: the named
/// zombie types, the explosion and poison spheres that kill them, their effects in the pool.
/// Entries another part may also register (the arrows' blasts) are added only when missing.
/// </summary>
public static partial class Scene
{
	static readonly bool zombiesAdded = AddBuilder(BuildZombies);

	static void BuildZombies()
	{
		// Blast and poison: a trigger sphere named "Sphere" with SpearCollisionScript under a parent
		// whose name tells the source, and the poison cloud's trigger "PoisonSphere". Another part
		// may have registered the entry already: its template gains what is missing.
		Explosion(PoolPrefabs.ContainsKey("ArrowDetonator") ? PoolPrefabs["ArrowDetonator"].gameObject : Pool("ArrowDetonator"), 2.5f);
		GameObject cloud = PoolPrefabs.ContainsKey("PoisonSmoke") ? PoolPrefabs["PoisonSmoke"].gameObject : Pool("PoisonSmoke");
		if (cloud.GetComponent<AudioSource>() == null)
			Audio(cloud);
		if (cloud.transform.FindChild("PoisonSphere") == null)
		{
			SphereCollider poison = Child(cloud, "PoisonSphere").AddComponent<SphereCollider>();
			poison.radius = 1.5f;
			poison.isTrigger = true;
		}
		foreach (string effect in new[] { "ZombieFireParticle", "RagdollPoison", "PrisonZombieExplosion", "ShieldCollision", "ExtraZombieKillParticle" })
			if (!PoolPrefabs.ContainsKey(effect))
				Pool(effect);

		// The named types (the score table in ZombieScript.CalculateScore), each with the sound
		// source on its animated sprite; the king's shield is his body collider, wider than his
		// Head and Chest, so an arrow meets it first.
		foreach (string type in new[] { "PrisonerZombieWithoutRagdoll", "TarzanZombieWithoutRagdoll", "ChefZombieWithoutRagdoll", "AncientKingZombieWithoutRagdoll" })
			Audio(BuildZombie(type).transform.FindChild("ZombieAnimations").gameObject);
		GameObject king = Resources.Load("Prefabs/AncientKingZombieWithoutRagdoll") as GameObject;
		king.GetComponent<BoxCollider>().size = new Vector3(1.6f, 2.4f, 1f);
		GameObject shield = Pool("AncientKingShieldEffect");
		Sprite(shield);
		Audio(shield);
		Child(shield, "ShieldGlow");

		// Tarzan's jump: the landing smoke and the jump on his root.
		GameObject tarzan = Resources.Load("Prefabs/TarzanZombieWithoutRagdoll") as GameObject;
		tarzan.AddComponent<Animation>();
		GameObject smoke = Child(tarzan, "SmokeAnimation", 0f, -0.9f);
		Sprite(smoke);
		smoke.AddComponent<tk2dSpriteAnimator>();
		smoke.AddComponent<MeshRenderer>();

		BuildBat();
		BuildHangingZombie();
		BuildCreatures();
	}

	/// <summary>
	/// The other creatures. "Prefabs/GhostZombiePoints" (five points the level moves) and
	/// "Prefabs/GhostZombie" (GhostZombieScript, and ZombieScript for blasts; its animator and
	/// trigger on the root, "Chest"). "Prefabs/ZombieUnicorn": the level's holder, the flying holder
	/// and the unicorn in it (UnicornScript, a trigger, "UnicornParticle"). "Prefabs/Lion"
	/// (LionScript; "LionStand", "LionHair", "LionFlame", the flame's trigger "BlankCollider").
	/// "Prefabs/Zeppelin" (ZeppelineBalloonScript; its trigger, "Zeppelin-Basket-front", "BackFan",
	/// "FrontCollider", "BackCollider"). Their puffs and fires are pool entries.
	/// </summary>
	static void BuildCreatures()
	{
		GameObject points = Prefab("Prefabs/GhostZombiePoints", 0, 0, 0);
		for (int i = 1; i <= 5; i++)
			Child(points, "Cube" + i);
		GameObject ghost = Prefab("Prefabs/GhostZombie", 0, 0, 0);
		ghost.AddComponent<GhostZombieScript>().a_ghost = new[] { Clip("ghostdie-1"), Clip("ghostdie-2"), Clip("ghostappear") };
		ghost.AddComponent<ZombieScript>().zombieRagdoll = PoolPrefabs["ZombieRagdoll"];
		Sprite(ghost);
		ghost.AddComponent<tk2dSpriteAnimator>();
		ghost.AddComponent<MeshRenderer>();
		ghost.AddComponent<Rigidbody>().isKinematic = true;
		Audio(ghost);
		Box(ghost, 1.2f, 2f, 2f, true);
		Box(Child(ghost, "Chest", 0f, -0.2f), 1f, 1.2f, 2f, true);
		Audio(Pool("GhostDieParticle"));

		foreach (string kind in new[] { "ZombieUnicorn", "AngelUnicorn" })
		{
			GameObject holder = Child(Prefab("Prefabs/" + kind, 0, 0, 0), kind);
			GameObject unicorn = Child(holder, kind);
			UnicornScript script = unicorn.AddComponent<UnicornScript>();
			script.a_zombieunicorn = Clip("zombieunicorn");
			script.a_angelunicorn = Clip("angelunicorn");
			Sprite(unicorn);
			Audio(unicorn);
			unicorn.AddComponent<Rigidbody>().isKinematic = true;
			Box(unicorn, 2.5f, 1.5f, 2f, true);
			Child(unicorn, "UnicornParticle", -0.75f, -1f, -0.5f);
			Audio(Pool(kind + "Destroy"));
		}

		GameObject lion = Prefab("Prefabs/Lion", 0, 0, 0);
		lion.AddComponent<LionScript>().a_arrowfire = Clip("arrowfire");
		Sprite(lion);
		lion.AddComponent<tk2dSpriteAnimator>();
		lion.AddComponent<Rigidbody>().isKinematic = true;
		Box(lion, 1.5f, 1.5f, 2f, true);
		Sprite(Child(lion, "LionStand", 0f, -1f));
		Sprite(Child(lion, "LionHair", 0f, 0.2f));
		GameObject flame = Child(lion, "LionFlame", -2f, 0.2f);
		flame.AddComponent<ParticleSystem>();
		Audio(flame);
		CapsuleCollider fire = Child(lion, "BlankCollider", -2f, 0.2f).AddComponent<CapsuleCollider>();
		fire.radius = 0.6f;
		fire.height = 2.5f;
		fire.isTrigger = true;

		GameObject zeppelin = Prefab("Prefabs/Zeppelin", 0, 0, 0);
		ZeppelineBalloonScript airship = zeppelin.AddComponent<ZeppelineBalloonScript>();
		airship.a_zeppelinMoving = Clip("zeppelinmoving");
		airship.a_zeppelinBurning = Clip("zeppelinburning");
		airship.a_zeppelinFalling = Clip("zeppelinfalling");
		airship.a_zeppelinColliding = Clip("zeppelincolliding");
		Sprite(zeppelin);
		Audio(zeppelin);
		zeppelin.AddComponent<Rigidbody>().isKinematic = true;
		zeppelin.rigidbody.useGravity = false;
		Box(zeppelin, 5f, 2f, 2f, true);
		GameObject basket = Child(zeppelin, "Zeppelin-Basket-front", 0f, -1.6f);
		basket.AddComponent<ZeppelinBasketScript>();
		Sprite(basket);
		Sprite(Child(zeppelin, "BackFan", 2.6f, 0f));
		Child(zeppelin, "FrontCollider", -1f, -1.4f);
		Child(zeppelin, "BackCollider", 1f, -1.4f);
		foreach (string effect in new[] { "ZeppelinFireParticle", "ZeppelinSmokeParticle" })
			if (!PoolPrefabs.ContainsKey(effect))
				Pool(effect);
	}

	/// <summary>
	/// "Prefabs/HangingZombieRope": a rope ("RopeParant", RopeParentScript) of four falling links
	/// tagged "Rope" (an arrow cuts them), each hinged to the one above, the top one to its place;
	/// the bottom link (solid, CreateRopeScript) hinges the "HangingZombie" under it (ZombieScript,
	/// a falling body, its hanging clip on the root's animator) when they touch at load.
	/// </summary>
	static void BuildHangingZombie()
	{
		GameObject holder = Prefab("Prefabs/HangingZombieRope", 0, 0, 0);
		GameObject rope = Child(holder, "RopeParant");
		rope.AddComponent<RopeParentScript>();
		Audio(rope);
		Rigidbody above = null;
		for (int i = 1; i <= 4; i++)
		{
			GameObject link = Child(rope, "Rope" + i, 0f, 2.4f - 0.4f * i);
			link.tag = "Rope";
			Sprite(link);
			Rigidbody body = link.AddComponent<Rigidbody>();
			link.AddComponent<HingeJoint>().connectedBody = above;
			above = body;
			Box(link, 0.2f, 0.4f, 1f, i < 4);
			if (i == 4)
				link.AddComponent<CreateRopeScript>();
		}
		GameObject zombie = Child(holder, "HangingZombie", 0f, 0f);
		zombie.AddComponent<ZombieScript>().zombieRagdoll = PoolPrefabs["ZombieRagdoll"];
		zombie.AddComponent<tk2dSpriteAnimator>();
		zombie.AddComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
		Audio(zombie);
		Box(zombie, 0.5f, 1.4f, 1f);
		Sprite(Child(zombie, "ZombieAnimations"));
	}

	/// <summary>
	/// "Prefabs/Bat": the holder the level places (its X or Y tilt is the patrol) and the bat in it
	/// (BatScript; a trigger an arrow tip enters, the body sprite, "Eye", "FrontWing", "BackWing"),
	/// and "Prefabs/BatParticle", the puff left where it dies.
	/// </summary>
	static void BuildBat()
	{
		GameObject holder = Prefab("Prefabs/Bat", 0, 0, 0);
		GameObject bat = Child(holder, "BatBody");
		bat.AddComponent<BatScript>();
		Sprite(bat);
		bat.AddComponent<tk2dSpriteAnimator>();
		bat.AddComponent<MeshRenderer>();
		bat.AddComponent<Rigidbody>().isKinematic = true;
		Box(bat, 1f, 0.6f, 2f, true);
		GameObject eye = Child(bat, "Eye", 0.15f, 0.05f, -0.01f);
		Sprite(eye);
		eye.AddComponent<tk2dSpriteAnimator>();
		Sprite(Child(bat, "FrontWing", 0f, 0.1f, -0.01f));
		Sprite(Child(bat, "BackWing", 0f, 0.1f, 0.01f));
		Audio(Prefab("Prefabs/BatParticle", 0, 0, 0));
	}

	// An explosion: the root (named by the pool) with its trigger "Sphere" and the sphere's script.
	static GameObject Explosion(GameObject root, float radius)
	{
		Transform found = root.transform.FindChild("Sphere");
		GameObject sphere = found != null ? found.gameObject : Child(root, "Sphere");
		if (sphere.GetComponent<SphereCollider>() == null)
		{
			SphereCollider collider = sphere.AddComponent<SphereCollider>();
			collider.radius = radius;
			collider.isTrigger = true;
		}
		if (sphere.GetComponent<SpearCollisionScript>() == null)
			BlastScript(sphere);
		return root;
	}
}
