using System;
using UnityEngine;

/// <summary>
/// The obstacles' prefabs, for levels 70 to 89: each with its real
/// script, the named children and colliders the script looks up, and the pool entries it spawns;
/// the ground shape they stand on (layer 13, where arrow tips stick); the bonus banner. The
/// obstacles are on the default layer, so an arrow's body hits them. Entries another part may
/// also register are added only when missing.
/// </summary>
public static partial class Scene
{
	static readonly bool obstaclesAdded = AddBuilder(BuildObstacles) && AddStateLine(ObstaclesState);

	// Where the props that may be made static are, whether they are (kinematic), a weight's clang; the arrows
	// stuck in wood sticks, and what the wood-break particle plays.
	static string ObstaclesState()
	{
		string props = "", sound = "";
		foreach (ObstaclesScriptForStaticDynamic p in UnityEngine.Object.FindObjectsOfType<ObstaclesScriptForStaticDynamic>())
			props += string.Format(System.Globalization.CultureInfo.InvariantCulture, " {0} at ({1:0.0},{2:0.0}) tilt {3:0}{4}", p.name, p.transform.position.x, p.transform.position.y,
				p.transform.eulerAngles.x, p.rigidbody != null && p.rigidbody.isKinematic ? " static" : "") + (p.GetComponent<PlayMetalSoundCollision>() != null && p.audio.isPlaying ? " clang" : "") + ";";
		int stuck = 0;
		foreach (WoodStickScript stick in UnityEngine.Object.FindObjectsOfType<WoodStickScript>())
			stuck += stick.transform.childCount;
		foreach (PlayWoodBreakSound wood in UnityEngine.Object.FindObjectsOfType<PlayWoodBreakSound>())
			sound += " " + (wood.audio.clip != null ? wood.audio.clip.name : "none") + (wood.audio.isPlaying ? " playing" : "");
		return "props:" + (props == "" ? " none" : props) + "\narrows stuck in wood sticks: " + stuck + "\nwood break sound:" + (sound == "" ? " none" : sound);
	}

	static void BuildObstacles()
	{
		BuildGround();
		BuildBlasts();
		BuildSwitches();
		BuildLaunchers();
		BuildProps();

		// ReadFullLevel.UpdateTargetText's banner when the last zombie falls with arrows left.
		Prefab("UIPrefabs/BonusAnimation", 10f, 0f, -6.1f).AddComponent<s_BonusAnimation>();
	}

	// "Shapes/Platform2": the ground (layer 13); its collider is a unit box scaled by the level.
	static void BuildGround()
	{
		GameObject ground = Prefab("Shapes/Platform2", 0, 0, 0);
		ground.layer = 13;
		ground.AddComponent<MeshCollider>();
		ground.AddComponent<Ferr2D_Path>();
		ground.AddComponent<Ferr2DT_PathTerrain>();
	}

	// The blast box with its fuse, the dynamite, the red bomb, and their explosions.
	static void BuildBlasts()
	{
		GameObject box = Prefab("Prefabs/BlastBox", 0, 0, 0);
		Sprite(box);
		Box(box, 1f, 1f);
		box.AddComponent<LineRenderer>().material = new Material(Shader.Find("Diffuse"));
		box.AddComponent<BlastBoxScript>();
		Sprite(Child(box, "BlastBoxSwitch", 0f, 0.6f));
		GameObject spark = Child(box, "Spark");
		Sprite(spark);
		Audio(spark);

		// The fuse's end, blown up by the blast box (found by name).
		Sprite(Prefab("Prefabs/BlastBoxDynamite", 0, 0, 0));

		GameObject dynamite = Prefab("Prefabs/Dynamite", 0, 0, 0);
		Sprite(dynamite);
		Box(dynamite, 0.4f, 1f);
		dynamite.AddComponent<DynamiteScript>();

		// Dynamic, so a zombie touching it or a hit sets it off; child 0 shows the countdown.
		GameObject bomb = Prefab("Prefabs/RedBomb", 0, 0, 0);
		Sprite(bomb);
		Text(Child(bomb, "txtTimer", 0f, 0f, -0.1f), "");
		Box(bomb, 0.8f, 0.8f);
		bomb.AddComponent<Rigidbody>();
		bomb.AddComponent<RedBombScript>();

		ObstacleBlast(Pool("BlastBoxExplosion"));
		ObstacleBlast(Pool("DynamiteExplosion"));
		// The red bomb does not set its blast's radius: the prefab's.
		ObstacleBlast(Pool("RedBombExplosion")).radius = 2f;
		if (!PoolPrefabs.ContainsKey("GlassBreak"))
			Audio(Pool("GlassBreak"));
	}

	// An explosion: its trigger "Sphere" (SpearCollisionScript; the box and the dynamite set its
	// radius when they spawn it), kinematic so it meets static things too.
	static SphereCollider ObstacleBlast(GameObject root)
	{
		GameObject sphere = Child(root, "Sphere");
		SphereCollider collider = sphere.AddComponent<SphereCollider>();
		collider.isTrigger = true;
		sphere.AddComponent<Rigidbody>().isKinematic = true;
		BlastScript(sphere);
		return collider;
	}

	// The blast sphere's script with its sounds.
	static void BlastScript(GameObject sphere)
	{
		SpearCollisionScript spear = sphere.AddComponent<SpearCollisionScript>();
		spear.a_blast1 = Clip("blast-1");
		spear.a_blast2 = Clip("blast-2");
		spear.a_blast3 = Clip("blast-3");
		spear.a_glassbreak = Clip("glassbreak");
		spear.a_blastwithglassbreak = Clip("blastwithglassbreak");
		Audio(sphere);
	}

	// The eye switch and the doors it opens, and the glass pane.
	static void BuildSwitches()
	{
		GameObject eye = Prefab("Prefabs/EyeSwitch", 0, 0, 0);
		Sprite(eye);
		Audio(eye);
		Box(eye, 1f, 1f);
		eye.AddComponent<EyeScript>();
		Sprite(Child(eye, "SwitchEye", 0f, 0f, -0.05f)).gameObject.AddComponent<MeshRenderer>();

		// Two arms (shoulder, elbow and hand) that swing open; the door's collider blocks the way.
		GameObject door = Prefab("Prefabs/Door", 0, 0, 0);
		door.tag = "Door";
		door.AddComponent<DoorScript>();
		foreach (string shoulder in new[] { "DoorUpShoulder", "DoorDownShoulder" })
		{
			GameObject arm = Child(door, shoulder, 0f, shoulder == "DoorUpShoulder" ? 0.75f : -0.75f);
			Sprite(arm);
			Box(arm, 0.3f, 1.5f);
			Sprite(Child(arm, "DoorElbow", 0f, 0.5f));
			Sprite(Child(arm, "DoorHand", 0f, 0.7f));
		}

		// The pane is a trigger (arrows shatter it); its "BlankCollider" is what bodies hit. The
		// crack ("GlassBreak") shows on the first medium hit.
		GameObject glass = Prefab("Prefabs/Glass", 0, 0, 0);
		Sprite(glass);
		Box(glass, 0.3f, 2f, 0.5f, true);
		glass.AddComponent<Rigidbody>().isKinematic = true;
		GlassScript script = glass.AddComponent<GlassScript>();
		script.a_glassbreaksound1 = Clip("glassbreak-1");
		script.a_glassbreaksound2 = Clip("glassbreak-2");
		GameObject crack = Child(glass, "GlassBreak", 0f, 0f, -0.05f);
		crack.AddComponent<MeshRenderer>().enabled = false;
		Box(Child(glass, "BlankCollider"), 0.3f, 2f);
	}

	// What pushes bodies: fan, spring, trampoline, conveyor belt.
	static void BuildLaunchers()
	{
		// The fan's wind: a trigger above it, pushing along the fan's up.
		GameObject fan = Prefab("Prefabs/Fan", 0, 0, 0);
		Sprite(fan);
		Box(fan, 1.5f, 0.5f);
		GameObject wind = Child(fan, "Wind", 0f, 2.25f);
		Box(wind, 1.5f, 4f, 1f, true);
		wind.AddComponent<FanScript>();

		// The pad ("Spring-Top") launches what lands on it; its trigger above starts the squash.
		GameObject spring = Prefab("Prefabs/Spring", 0, 0, 0);
		Sprite(Child(spring, "Spring", 0f, -0.3f));
		Box(Child(spring, "SpringLeftCollider", -0.6f, -0.3f), 0.2f, 0.6f);
		Box(Child(spring, "SpringRightCollider", 0.6f, -0.3f), 0.2f, 0.6f);
		GameObject top = Child(spring, "Spring-Top");
		Sprite(top);
		Audio(top);
		Box(top, 1.2f, 0.2f);
		top.AddComponent<SpringScript>();
		Box(Child(top, "SpringTrigger", 0f, 0.3f), 1.2f, 0.4f, 1f, true).gameObject.AddComponent<SpringTriggerColliderScript>();

		// The cloth (a trigger that zombies enter) with its animated body and gas leaks beside it.
		GameObject trampoline = Prefab("Prefabs/Trampoline", 0, 0, 0);
		foreach (string part in new[] { "TrampolineBody", "TrampolineBack" })
		{
			Sprite(Child(trampoline, part));
			trampoline.transform.FindChild(part).gameObject.AddComponent<tk2dSpriteAnimator>();
		}
		Child(trampoline, "GasLeakLeft", -1f, 0f).AddComponent<ParticleSystem>().playOnAwake = false;
		Child(trampoline, "GasLeakRight", 1f, 0f).AddComponent<ParticleSystem>().playOnAwake = false;
		GameObject cloth = Child(trampoline, "Cloth", 0f, 0.2f);
		cloth.AddComponent<InteractiveCloth>();
		cloth.AddComponent<ClothRenderer>();
		Audio(cloth);
		Box(cloth, 2f, 0.4f, 1f, true);
		TrampolineScript tramp = cloth.AddComponent<TrampolineScript>();
		tramp.a_tramopline1 = Clip("trampoline-1");
		tramp.a_trampoline2 = Clip("trampoline-2");

		GameObject belt = Prefab("Prefabs/ConveyorBelt", 0, 0, 0);
		Sprite(belt);
		Box(belt, 4f, 0.4f);
		belt.AddComponent<ConveyorBeltScript>();
	}

	// Props that fall and roll, and the fixed scoring obstacles.
	static void BuildProps()
	{
		foreach (string name in new[] { "StoneCircle", "RollingBall", "WoodenBox", "WoodMetalBox", "MetalBox" })
		{
			GameObject prop = Prefab("Prefabs/" + name, 0, 0, 0);
			Sprite(prop);
			prop.AddComponent<MeshRenderer>();
			Audio(prop);
			Box(prop, 1f, 1f);
			prop.AddComponent<Rigidbody>();
			prop.AddComponent<MovableObjects>();
			prop.AddComponent<ObstaclesScriptForStaticDynamic>();
		}
		foreach (string name in new[] { "Ton10", "Ton20" })
		{
			GameObject weight = Prefab("Prefabs/" + name, 0, 0, 0);
			Sprite(weight);
			// The clang is the source's own clip.
			Audio(weight).clip = Clip("metal-clang");
			Box(weight, 1f, 1f);
			weight.AddComponent<Rigidbody>();
			weight.AddComponent<PlayMetalSoundCollision>();
			weight.AddComponent<ObstaclesScriptForStaticDynamic>();
		}
		if (!PoolPrefabs.ContainsKey("StoneGroundCollision"))
			Pool("StoneGroundCollision");

		GameObject moai = Prefab("Prefabs/Moai", 0, 0, 0);
		Sprite(moai);
		moai.AddComponent<tk2dSpriteAnimator>();
		Audio(moai);
		Box(moai, 1.2f, 2f);
		moai.AddComponent<MoaiScript>();
		Child(moai, "MoaiAcid", 0.5f, 0f).AddComponent<ParticleSystem>().playOnAwake = false;

		// Arrows stick in it (its own script); a poison arrow also leaves smoke.
		GameObject stick = Prefab("Prefabs/WoodStick", 0, 0, 0);
		Sprite(stick);
		Box(stick, 0.4f, 2f);
		stick.AddComponent<WoodStickScript>();
		if (!PoolPrefabs.ContainsKey("PoisonSmoke"))
			Audio(Pool("PoisonSmoke"));

		GameObject skull = Prefab("Prefabs/SkullWithHand", 0, 0, 0);
		Sprite(skull);
		Box(skull, 1f, 1f);
		skull.AddComponent<SkullWithHandScript>();

		GameObject rotatedEye = Prefab("Prefabs/RotatedEye", 0, 0, 0);
		Sprite(rotatedEye);
		Box(rotatedEye, 1f, 1f);
		rotatedEye.AddComponent<RotatedEyeScript>();

		// A drill arrow through wood leaves this, which plays the break sounds (added to the entry
		// when another part registered it first without them).
		GameObject wood = PoolPrefabs.ContainsKey("WoodBlastParticle") ? PoolPrefabs["WoodBlastParticle"].gameObject : Pool("WoodBlastParticle");
		if (wood.GetComponent<PlayWoodBreakSound>() == null)
		{
			if (wood.GetComponent<AudioSource>() == null)
				Audio(wood);
			PlayWoodBreakSound sound = wood.AddComponent<PlayWoodBreakSound>();
			sound.a_sound1 = Clip("woodbreak-1");
			sound.a_sound2 = Clip("woodbreak-2");
			sound.a_sound3 = Clip("woodbreak-3");
		}
	}
}
