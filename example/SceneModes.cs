using System;
using UnityEngine;

/// <summary>
/// The prefabs of the four other modes, for levels 6 (balloon), 29
/// (angel), 35 (bottom-to-top) and 17 (ship): only what those levels and their mode scripts load.
/// </summary>
public static partial class Scene
{
	static readonly bool modesAdded = AddBuilder(BuildModes);

	static void BuildModes()
	{
		BuildBalloonMode();
		BuildAngelMode();
		BuildShipMode();
		BuildHelpDialogs();

		// Levels 6 and 29 unlock SlowDown and Shield with a bar (GamePlayHUD.CreateCoolDown);
		// made here only if no other part made it.
		GameObject bar = Resources.Load("UIPrefabs/CoolDownBar") as GameObject;
		if (bar == null || bar.GetComponent<s_CoolDownBar>() == null)
		{
			bar = Prefab("UIPrefabs/CoolDownBar", 0, 0, 0);
			bar.AddComponent<s_CoolDownBar>();
			bar.AddComponent<tk2dClippedSprite>();
		}
	}

	// ------------------------------------------------------------------ balloon mode (level 6)

	/// <summary>
	/// BalloonModeScript's flyers: "FlyingZombie" (a Balloon, its RopeParant and the
	/// HangingZombie under it; more than two children while it still carries the zombie),
	/// "FlyingZombie2" (a parachute, AirBalloonScript, with its ZombieWithoutRagdoll; more than
	/// three children while carrying), "FlyingBomb" (a Balloon holding a Dynamite by its rope);
	/// the falling "Zombie" that a freed passenger becomes (a ragdoll: RagdollScript counts the
	/// kill), and the layout's floating balloon "FlyBalloon".
	/// </summary>
	static void BuildBalloonMode()
	{
		GameObject flyer = Prefab("Prefabs/FlyingZombie", 0, 0, 0);
		flyer.tag = "FlyingZombie";
		Balloon(flyer, 0f, 1.6f).AddComponent<BalloonWithObstacle>();
		Rope(flyer, 0f, 0.6f);
		ZombieBody(flyer, "HangingZombie", 0f, -0.8f).AddComponent<tk2dSpriteAnimator>();

		GameObject parachute = Prefab("Prefabs/FlyingZombie2", 0, 0, 0);
		parachute.tag = "FlyingZombie";
		parachute.AddComponent<AirBalloonScript>();
		Sprite(parachute);
		Box(parachute, 2f, 1f, 1f, true).center = new Vector3(0f, 1.6f, 0f);
		parachute.AddComponent<Rigidbody>().isKinematic = true;
		Sprite(Child(parachute, "Parachute", 0f, 1.6f));
		Sprite(Child(parachute, "ParachuteRope-1", -0.5f, 0.8f));
		Sprite(Child(parachute, "ParachuteRope-2", 0.5f, 0.8f));
		ZombieBody(parachute, "ZombieWithoutRagdoll", 0f, -0.3f);

		GameObject bomb = Prefab("Prefabs/FlyingBomb", 0, 0, 0);
		bomb.tag = "FlyingZombie";
		Balloon(bomb, 0f, 1.6f).AddComponent<BalloonWithObstacle>();
		Rope(bomb, 0f, 0.6f);
		GameObject dynamite = Child(bomb, "Dynamite", 0f, -0.3f);
		Sprite(dynamite);
		Box(dynamite, 0.4f, 0.8f, 1f, true);
		dynamite.AddComponent<Rigidbody>().isKinematic = true;

		// A freed passenger: spawned from the pool (AirBalloonScript) or from Prefabs (RopeParentScript).
		if (!PoolPrefabs.ContainsKey("Zombie"))
		{
			GameObject zombie = Pool("Zombie");
			Engine.RegisterPrefab("Prefabs/Zombie", zombie);
			RagdollScript ragdoll = zombie.AddComponent<RagdollScript>();
			ragdoll.a_zombiekill1 = Clip("zombiekill-1");
			ragdoll.a_zombiekill2 = Clip("zombiekill-2");
			ragdoll.a_balloonModeSounds = new AudioClip[6];
			for (int i = 0; i < 6; i++)
				ragdoll.a_balloonModeSounds[i] = Clip("balloonzombie-" + (i + 1));
			Audio(zombie);
			zombie.AddComponent<Rigidbody>();
			Sprite(Child(zombie, "Body"));
		}

		if (!PoolPrefabs.ContainsKey("BalloonBlastParticle"))
		{
			GameObject blast = Pool("BalloonBlastParticle");
			Audio(blast);
			blast.AddComponent<ParticleSystem>();
			foreach (string part in new[] { "blood-1", "blood-2", "PumpkinPieces" })
				Child(blast, part).AddComponent<ParticleSystem>();
		}

		// A balloon bobbing in the sky (its euler y, 1, sets the bob); popping it scores.
		GameObject fly = Prefab("Prefabs/FlyBalloon", 0, 0, 0);
		GameObject flyBalloon = Balloon(fly, 0f, 0f);
		flyBalloon.transform.localEulerAngles = new Vector3(0f, 1f, 0f);
		flyBalloon.AddComponent<FlyBalloonWithObstacle>();
		Audio(flyBalloon);

		// The banner at the start of the waves: the hero slides in, the goal text shows.
		GameObject banner = Prefab("UIPrefabs/BalloonModeInstruction", 0, 2f, -6.5f);
		Sprite(Child(banner, "Character", -4f, 0f));
		GameObject instruction = Child(banner, "Instruction");
		GameObject text = Child(instruction, "txt-instruction");
		LocaleLabel(text);
		text.AddComponent<WrapTextMesh>();
		instruction.SetActive(false);
	}

	// ------------------------------------------------------------------ angel mode (level 29)

	/// <summary>
	/// AngelModeScript's level: the "InnocentBoy" (InnocentBoyScript: a falling body that stops on
	/// the "Floor", its Face and BoyAnimation clips, the HelpMe bubble), the "Floor" itself, the
	/// zombie that beats the boy ("WalkingZombieAnimation" in the pool, its Head and Chest under
	/// child 0 so it can still be shot), the beating effect, the boy's death particle, the shield
	/// power and the fail screen. Walkers are Prefabs/ZombieWithoutRagdoll, parachutes
	/// Prefabs/FlyingZombie2 (balloon mode's).
	/// </summary>
	static void BuildAngelMode()
	{
		GameObject boy = Prefab("Prefabs/InnocentBoy", 0, 0, 0);
		InnocentBoyScript script = boy.AddComponent<InnocentBoyScript>();
		script.a_boyhelpme = Clip("boyhelpme");
		script.a_zombieattack = Clip("zombieattack");
		script.a_boyvoice = Clip("boyvoice");
		script.a_boydead = Clip("boydead");
		Audio(boy);
		boy.AddComponent<Rigidbody>();
		Box(boy, 1f, 2f, 1f);
		GameObject face = Child(boy, "Face", 0f, 0.6f);
		Sprite(face);
		face.AddComponent<tk2dSpriteAnimator>();
		GameObject body = Child(boy, "BoyAnimation");
		Sprite(body);
		body.AddComponent<tk2dSpriteAnimator>();
		GameObject helpMe = Child(boy, "HelpMe", -1.3f, 1.2f);
		Text(helpMe, "Help me!");
		helpMe.AddComponent<WrapTextMesh>();
		Sprite(Child(helpMe, "Bubble"));
		Sprite(Child(boy, "Bag", 0.3f, -0.3f));

		GameObject floor = Prefab("Prefabs/Floor", 0, 0, 0);
		Box(floor, 40f, 1f, 2f);

		GameObject walker = Pool("WalkingZombieAnimation");
		walker.AddComponent<ZombieScript>().zombieRagdoll = PoolPrefabs["ZombieRagdoll"];
		walker.AddComponent<Rigidbody>().isKinematic = true;
		Audio(walker);
		GameObject beating = Child(walker, "ZombieBeating");
		Sprite(beating).gameObject.AddComponent<tk2dSpriteAnimator>();
		Box(Child(beating, "Head", 0f, 0.8f), 0.8f, 0.7f, 2f, true).gameObject.AddComponent<ZombieTriggerScript>();
		Box(Child(beating, "Chest", 0f, -0.35f), 1f, 1.6f, 2f, true).gameObject.AddComponent<ZombieTriggerScript>();

		Audio(Prefab("Prefabs/ZombieBeatingEffect", 0, 0, 0));
		if (!PoolPrefabs.ContainsKey("InnocentBoyDieParticle"))
			Pool("InnocentBoyDieParticle");
		if (!PoolPrefabs.ContainsKey("ShieldPower"))
		{
			GameObject shield = Pool("ShieldPower");
			shield.AddComponent<InnocentBoyShieldAnimation>();
			Audio(shield);
			Sprite(Child(shield, "Cloud-1"));
			Sprite(Child(shield, "Cloud-2"));
			GameObject cloud3 = Child(shield, "Cloud-3");
			Sprite(cloud3);
			Sprite(Child(cloud3, "Eyes"));
			Child(shield, "ThunderParticle").AddComponent<ParticleSystem>();
			SphereCollider cloud = shield.AddComponent<SphereCollider>();
			cloud.radius = 1.6f;
			cloud.isTrigger = true;
		}
		Prefab("UIPrefabs/LevelFailInnocentBoy", 0, 0, 0);
	}

	// ------------------------------------------------------------------ ship mode (level 17)

	/// <summary>
	/// ShipModeScript's level: "ZombieShipPoints" (seven waypoint children, the level's points),
	/// the "ZombieShip" (ZombieShipScript; its DynamicRope holds a rope link, CreateRopeScript, and
	/// the Anchor, ShipAnchorScript, that takes the bow by its "BowAnchor"; ShipZombie; Glass), its
	/// explosion, the fail screen, and level 17's dialog "Help/HelpDialog-8" (s_HelpLevel_8, its
	/// demo bow, ship and zombies, and "btn-helpok", shown after 3 s, that closes it and sets the
	/// ship off).
	/// </summary>
	static void BuildShipMode()
	{
		GameObject points = Prefab("Prefabs/ZombieShipPoints", 0, 0, 0);
		for (int i = 0; i < 7; i++)
			Child(points, "Point" + i);

		GameObject ship = Prefab("Prefabs/ZombieShip", 0, 0, 0);
		ZombieShipScript script = ship.AddComponent<ZombieShipScript>();
		script.a_leveltimeout = Clip("leveltimeout");
		script.a_shipblast1 = Clip("shipblast-1");
		script.a_shipblast2 = Clip("shipblast-2");
		Audio(ship);
		Sprite(ship);
		ship.AddComponent<MeshRenderer>();
		ship.AddComponent<Rigidbody>().isKinematic = true;
		Box(ship, 5f, 2f, 1f, true);
		GameObject rope = Child(ship, "DynamicRope", 0f, -1.5f);
		GameObject link = Child(Child(rope, "RopeParant"), "Rope1", 0f, -0.5f);
		link.AddComponent<CreateRopeScript>();
		link.AddComponent<HingeJoint>();
		link.AddComponent<Rigidbody>().isKinematic = true;
		Box(link, 0.1f, 1f, 0.5f, true);
		Sprite(link);
		GameObject anchor = Child(rope, "Anchor", 0f, -3f);
		anchor.AddComponent<ShipAnchorScript>();
		anchor.AddComponent<Rigidbody>().isKinematic = true;
		Box(anchor, 0.8f, 0.8f, 2f, true);
		Sprite(anchor);
		Sprite(Child(ship, "ShipZombie", 0f, 1f, -0.1f));
		Child(ship, "Glass", 1f, 0.5f).AddComponent<MeshRenderer>();
		Audio(Prefab("Prefabs/ZombieShipExplosion", 0, 0, 0));
		Prefab("UIPrefabs/LevelFailShipAnimation", 0, 0, 0);

		// The bow's hook for the ship's anchor, under the bow, clear of its tap collider.
		GameObject bow = Resources.Load("Prefabs/Bow") as GameObject;
		if (bow.transform.FindChild("BowAnchor") == null)
			Box(Child(bow, "BowAnchor", 0f, -1.4f), 0.3f, 0.3f, 2f, true);

		GameObject help = Backdrop(Prefab("Help/HelpDialog-8", 0, 0, -12f));
		s_HelpLevel_8 helpScript = help.AddComponent<s_HelpLevel_8>();
		Audio(help);
		GameObject demoBow = Child(help, "Bow", -3.75f, -0.3f);
		GameObject demoArrow = Child(Child(demoBow, "Back"), "Arrow", 0f, 1f);
		Sprite(demoArrow);
		demoArrow.AddComponent<Rigidbody>().isKinematic = true;
		GameObject text = Child(Child(help, "Text", 0f, 3f), "txt-help");
		LocaleLabel(text);
		text.AddComponent<WrapTextMesh>();
		Sprite(Child(help, "ZombieShip", -8.5f, 1.7f));
		helpScript.Zombie1 = Child(help, "Zombie1", 2f, -1f).transform;
		helpScript.Zombie2 = Child(help, "Zombie2", 3f, -1f).transform;
		helpScript.Zombie3 = Child(help, "Zombie3", 4f, -1f).transform;
		GameObject ok = Child(help, "btn-helpok", 0f, -3f);
		Box(ok, 2f, 0.8f, 1f);
		ok.SetActive(false);
		if (!PoolPrefabs.ContainsKey("HelpScreenZombie"))
			Pool("HelpScreenZombie");
	}

	// A "Balloon": sprite and clips, a kinematic body and the trigger an arrow pops.
	static GameObject Balloon(GameObject parent, float x, float y)
	{
		GameObject balloon = Child(parent, "Balloon", x, y);
		Sprite(balloon);
		balloon.AddComponent<tk2dSpriteAnimator>();
		Box(balloon, 1f, 1.2f, 1f, true);
		balloon.AddComponent<Rigidbody>().isKinematic = true;
		return balloon;
	}

	// A "RopeParant" (RopeParentScript) with one link: collider, body, sprite.
	static GameObject Rope(GameObject parent, float x, float y)
	{
		GameObject rope = Child(parent, "RopeParant", x, y);
		rope.AddComponent<RopeParentScript>();
		GameObject link = Child(rope, "Rope-1");
		link.tag = "Rope";
		Sprite(link);
		Box(link, 0.1f, 0.6f, 0.5f, true);
		link.AddComponent<Rigidbody>().isKinematic = true;
		return rope;
	}

	// A zombie made as a child, with BuildZombie's parts.
	static GameObject ZombieBody(GameObject parent, string name, float x, float y)
	{
		return ZombieParts(Child(parent, name, x, y));
	}

	// ------------------------------------------------------------------ help dialogs

	/// <summary>
	/// The instruction dialogs the help levels of these modes push (HelpManager.ShowHelpLevel6,
	/// 35): DialogueManager with its two patterns, the pointing Hand, the message and the
	/// "btn-taptocontinue" that closes it (a tap through the Main Camera). Only made when no
	/// other part registered them.
	/// </summary>
	static void BuildHelpDialogs()
	{
		foreach (string name in new[] { "HelpInstruction", "HelpPowerInstruction" })
		{
			GameObject registered = Resources.Load("UIPrefabs/" + name) as GameObject;
			if (registered != null && registered.GetComponent<DialogueManager>() != null)
				continue;
			GameObject dialog = Prefab("UIPrefabs/" + name, 0, 0, -6.5f);
			DialogueManager dialogue = dialog.AddComponent<DialogueManager>();
			GameObject main = Child(dialog, "MainPattern");
			main.AddComponent<tk2dTiledSprite>();
			dialogue.mainPattern = main.transform;
			GameObject border = Child(dialog, "BorderPattern");
			border.AddComponent<tk2dSlicedSprite>();
			dialogue.borderPattern = border.transform;
			// The hand's looping clip (levels 1 and 3); HelpInstruction's own collider (level 1 turns it
			// off, a tap on it goes on on level 3) and level 1's guide line "HelpLine".
			GameObject hand = Child(dialog, "Hand");
			Sprite(hand);
			hand.AddComponent<tk2dSpriteAnimator>();
			hand.SetActive(false);
			if (name == "HelpInstruction")
			{
				Box(dialog, 8f, 1.5f);
				Sprite(Child(dialog, "HelpLine")).gameObject.SetActive(false);
			}
			GameObject message = Child(dialog, "txt-message");
			LocaleLabel(message);
			message.AddComponent<WrapTextMesh>();
			Box(Child(dialog, "btn-taptocontinue", 0f, -1f), 2f, 0.8f, 1f);
			GameObject power = Child(dialog, "Power", -2f, 0f);
			Sprite(power);
			LocaleLabel(Child(power, "txt-name"));
		}
	}
}
