using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The engine's part that no file holds: the scene and the prefabs, built in code. Only what the
/// game's code looks up by name or component is made (named children, the components it reads,
/// colliders where taps and hits land), with the game's own scripts attached and no art.
///
/// Layout (world units; screen 960 x 640, every camera orthographic at z -15):
/// - the UI camera stays at (0,0) with size 5, so the UI (screens, HUD) lives in x -7.5..7.5,
///   y -5..5, at z -10 to -8, in front of the level;
/// - the level is played at z -5 (arrows fly there), seen by the Main Camera, which the level
///   intro zooms out to size 8.
///
/// Further files may add prefabs: declare `static readonly bool x = AddBuilder(MyBuild);` in
/// another part of this partial class; Build() runs every added builder after its own. Lines for
/// the end state are added the same way with AddStateLine.
/// </summary>
public static partial class Scene
{
	public const string BoostScreenName = "BoostScreen";

	public static GameObject MainCamera, BackgroundCamera, LayOutCamera, UICamera, UIRoot;
	public static GameObject PoolTemplate;
	public static GameObject BoostScreen;

	// Pool "Objects" entries by name, and the arrows in ReadFullLevel.arrowTransforms' order.
	public static readonly Dictionary<string, Transform> PoolPrefabs = new Dictionary<string, Transform>();
	public static readonly string[] ArrowOrder = { "BombArrow", "BounceArrow", "DrillArrow", "NormalArrow", "TapArrow", "TrippleShotArrow", "LaserArrow", "PoisonArrow", "ShapeCutterArrow" };
	public static readonly string[] Heroes = { "Granny", "Rugby", "DJ", "Pot" };
	// The layer of every arrow part (its body, tail, tip and the bounce arrow's extra collider).
	const int ArrowLayer = 8;

	// Made on first use: the other parts' initializers may run before this part's.
	static List<Action> builders;

	public static bool AddBuilder(Action build)
	{
		if (builders == null)
			builders = new List<Action>();
		builders.Add(build);
		return true;
	}

	/// <summary>
	/// Resets the engine, then builds the scene (cameras, UI root) and registers the prefabs.
	/// </summary>
	public static void Build()
	{
		Engine.Reset();
		PoolPrefabs.Clear();

		BuildCameras();
		BuildUIRoot();

		BuildArrows();
		BuildPoolEntries();
		BuildBoostScreen();
		BuildGamePlayRoot();
		BuildLevelPrefabs();
		BuildResultScreens();

		if (builders != null)
			foreach (Action build in builders)
				build();
	}

	/// <summary>
	/// What the level-select screen does before the boost screen: it sets the level (the boost
	/// screen reads Constants.CURRENT_LEVEL, the gameplay reads LevelEditor.EditLevel_ID), then
	/// opens the boost screen (SpinManager) through the UI manager.
	/// </summary>
	public static GameObject Start(string level)
	{
		LevelEditor.EditLevel_ID = level;
		Constants.CURRENT_LEVEL = int.Parse(level);
		BoostScreen = UIManager.UIinstance.SpawnObjectFromResource("UIPrefabs", BoostScreenName);
		BoostScreen.name = BoostScreenName;
		UIManager.UIinstance.Push(BoostScreen);
		return BoostScreen;
	}

	// ------------------------------------------------------------------ scene

	static void BuildCameras()
	{
		MainCamera = Live("Main Camera", 0, 0, -15);
		MainCamera.tag = "MainCamera";
		MainCamera.AddComponent<Camera>().orthographicSize = 5f;
		Audio(MainCamera);

		// Child 0 holds the episode background (ReadFullLevel parents "Backgrounds/BG-<n>" there).
		BackgroundCamera = Live("BackgroundCamera", 0, 0, -15);
		BackgroundCamera.AddComponent<Camera>().orthographicSize = 5f;
		Audio(BackgroundCamera);
		Child(BackgroundCamera, "Backgrounds", 0, 0, 25);

		// CameraZoomInOut turns drag points into world points with it.
		LayOutCamera = Live("LayOutCamera", 0, 0, -15);
		LayOutCamera.AddComponent<Camera>().orthographicSize = 5f;

		UICamera = Live("UICamera", 0, 0, -15);
		UICamera.AddComponent<Camera>().orthographicSize = 5f;
		Audio(UICamera);
	}

	static void BuildUIRoot()
	{
		UIRoot = Live("UIRoot", 0, 0, -9);
		UIManager ui = UIRoot.AddComponent<UIManager>();
		ui.UICamera = UICamera.GetComponent<Camera>();
		ui.a_GamePlayBg = Clip("GamePlayBg");
		ui.a_MainBg1 = Clip("MainBg1");
		ui.a_MainBg2 = Clip("MainBg2");
		ui.a_MainBg3 = Clip("MainBg3");
		ui.a_BtnClick = Clip("BtnClick");
		ui.additiveVertexColor = new Shader();
		ui.txtGold = Text(Child(UIRoot, "txt-gold", 4f, 4.6f), Constants.gold.ToString());
		ui.txtNote = Text(Child(UIRoot, "txt-note", 6f, 4.6f), Constants.note.ToString());

		// s_Energy's label: its parent is the energy button (collider turned off when full) with
		// the timer text beside it.
		GameObject energyButton = Child(UIRoot, "btn-energy", -7f, -4.7f);
		Box(energyButton, 0.8f, 0.5f);
		Text(Child(energyButton, "txt-EnergyTimer", 0f, -0.3f), "");
		s_Energy energy = UIRoot.AddComponent<s_Energy>();
		energy.txtEnergyButton = Text(Child(energyButton, "txt-Energy"), Constants.energy.ToString());
	}

	// ------------------------------------------------------------------ boost screen

	// SpinManager's wheels: each tier's segments in the order of its ExpectedOutPutPowers, and the
	// amounts written on the Bucks/Gold segments (read back with int.Parse as the reward).
	static readonly string[][] wheels =
	{
		new[] { "WoodenSpin", "TapArrow", "Nothing1", "NormalArrow", "Nothing2", "TrippleShotArrow", "BounceArrow", "FreeSpin", "Nothing3" },
		new[] { "SilverSpin", "PoisonArrow", "Trajectory", "Nothing", "Bucks", "FreeSilverSpin", "FreeGoldenSpin" },
		new[] { "GoldenSpin", "HomingMissile", "FreeDiamondSpin", "Bucks1", "Trajectory", "Gold", "LaserArrow", "PoisonArrow", "Bucks2" },
		new[] { "DiamondSpin", "PoisonArrow", "HomingMissile", "Trajectory", "Bundle1", "Bucks1", "Gold1", "LaserArrow", "Gold2", "Bucks2", "Bundle2" },
	};
	static readonly Dictionary<string, string> segmentAmounts = new Dictionary<string, string>
	{
		{ "SilverSpin/Bucks", "50" }, { "GoldenSpin/Bucks1", "100" }, { "GoldenSpin/Gold", "5" }, { "GoldenSpin/Bucks2", "150" },
		{ "DiamondSpin/Bucks1", "200" }, { "DiamondSpin/Gold1", "10" }, { "DiamondSpin/Gold2", "20" }, { "DiamondSpin/Bucks2", "300" },
	};

	/// <summary>
	/// "UIPrefabs/BoostScreen": the screen root holds txtLevelNo, btn-boostback, ExtraScreens
	/// (btn-letsrock, the Slot buttons) and the SpinManager object with the four wheels, the tier
	/// buttons (SpinButtonRoot) and the video-power preview (PowerContainer). SpinManager reads its
	/// parent's and its root's ExtraScreens, so the screen is spawned as a root.
	/// </summary>
	static void BuildBoostScreen()
	{
		GameObject screen = Backdrop(Prefab("UIPrefabs/" + BoostScreenName, 0, 0, -10));
		LocaleLabel(Child(screen, "txtLevelNo", 0f, 4.4f));
		Box(Child(screen, "btn-boostback", -6.8f, 4.4f), 1f, 0.8f);

		GameObject extra = Child(screen, "ExtraScreens");
		GameObject letsRock = Child(extra, "btn-letsrock", 5f, -4f);
		Box(letsRock, 3f, 1.2f);
		Sprite(Child(letsRock, "btn-leftpart", -0.5f, 0f));
		Text(Child(letsRock, "txt-letsrock", 0.3f, 0f), "Let's Rock");
		GameObject slot = Child(extra, "Slot", 6f, 1.5f);
		slot.AddComponent<s_slotSelection>();
		for (int i = 0; i < wheels.Length; i++)
		{
			GameObject button = Child(slot, "btn-slot" + wheels[i][0], 0f, 1.5f - i);
			Box(button, 1.5f, 0.8f);
			Child(button, "selected").SetActive(false);
			Child(button, "count-bg").SetActive(false);
		}

		GameObject spin = Child(screen, "SpinObject", -1.5f, 0f);
		SpinManager spinManager = spin.AddComponent<SpinManager>();
		Audio(spin);
		spinManager.a_spinbg = Clip("spinbg");
		spinManager.a_reward = Clip("reward");
		spinManager.a_rewardmiss = Clip("rewardmiss");
		spinManager.a_spinwheel = Clip("spinwheel");
		spinManager.a_mainbg = Clip("mainbg");

		foreach (string[] wheel in wheels)
		{
			GameObject tier = Child(spin, wheel[0], 0f, 0.3f);
			tier.SetActive(false);
			GameObject spinWheel = Child(tier, "SpinWheel");
			for (int k = 1; k < wheel.Length; k++)
			{
				GameObject segment = Child(spinWheel, wheel[k]);
				Sprite(segment);
				Child(segment, "selected").SetActive(false);
				Child(segment, "icon-lock").SetActive(false);
				string amount;
				Text(Child(segment, "txtcount"), segmentAmounts.TryGetValue(wheel[0] + "/" + wheel[k], out amount) ? amount : "1");
			}
			GameObject btnSpin = Path(tier, "spin-top-part/btn-spin");
			Box(btnSpin, 1.5f, 1.5f);
			Sprite(btnSpin);
			GameObject glow = Child(btnSpin, "btn-glow");
			Sprite(glow);
			glow.AddComponent<MeshRenderer>();
			Text(Child(btnSpin, "txt_AvailableSpin"), "0");
			Text(Child(btnSpin, "txt_Price"), "");
		}

		GameObject tierButtons = Child(spin, "SpinButtonRoot", 0f, -4f);
		spinManager.SpinButtonRoot = tierButtons.transform;
		for (int i = 0; i < wheels.Length; i++)
		{
			GameObject button = Child(tierButtons, "btn-" + wheels[i][0], -3f + 2f * i, 0f);
			Box(button, 1.8f, 1f);
			Sprite(button);
			Child(button, "count-bg").SetActive(false);
		}

		GameObject preview = Child(spin, "PowerContainer", -4.5f, 2.5f);
		spinManager.PowerContainer = preview.transform;
		foreach (string power in new[] { "PoisonArrow", "HomingMissile", "Trajectory", "TapArrow", "TrippleShotArrow", "LaserArrow", "BounceArrow", "NormalArrow" })
			Child(preview, power).SetActive(false);

		// Covers the wheel while the wooden tier is locked (two halves that slide apart).
		GameObject curtains = Prefab("UIPrefabs/CurtainsRoot", 0, 0, -10.5f);
		curtains.AddComponent<s_Curtain>();
		Sprite(Child(curtains, "Curtain-Left", -2f, 0f));
		Sprite(Child(curtains, "Curtain-Right", 2f, 0f));

		// Level 15's help over the slot after the first spin (SpinManager parents it there): in front
		// of the boost screen, behind the silver slot button, whose collider SpinManager brings forward.
		Backdrop(Prefab("UIPrefabs/ExtraSpinHelpPopup", 0, 0, -10.5f));
	}

	// ------------------------------------------------------------------ gameplay root

	/// <summary>
	/// "Prefabs/GamePlayRootObject" (spawned at Let's Rock): ReadFullLevel, GamePlayCameraScript and
	/// InstantiatePoolObject, the pool "Objects" on the child "0_PoolManager_0" (kept when a level
	/// ends), and the HUD.
	/// </summary>
	static void BuildGamePlayRoot()
	{
		GameObject root = Prefab("Prefabs/GamePlayRootObject", 0, 0, 0);
		Audio(root);
		ReadFullLevel level = root.AddComponent<ReadFullLevel>();
		foreach (string arrow in ArrowOrder)
			level.arrowTransforms.Add(PoolPrefabs[arrow]);
		for (int i = 0; i < level.shapeMaterials.Length; i++)
			level.shapeMaterials[i] = new Ferr2DT_TerrainMaterial();
		GamePlayCameraScript result = root.AddComponent<GamePlayCameraScript>();
		result.a_zombiescoreboard = new[] { Clip("zombiescoreboard-1"), Clip("zombiescoreboard-2"), Clip("zombiescoreboard-3"), Clip("zombiescoreboard-4") };
		root.AddComponent<InstantiatePoolObject>();

		PoolTemplate = Child(root, "0_PoolManager_0");
		SpawnPool pool = PoolTemplate.AddComponent<SpawnPool>();
		pool.poolName = "Objects";
		// Shared, so entries registered later (the result screens, further builders) are in it.
		pool.prefabs = PoolPrefabs;

		BuildHUD(root);
	}

	static void BuildHUD(GameObject root)
	{
		GameObject hud = Child(root, "GamePlayHUD", 0, 0, -8);
		GamePlayHUD gamePlayHUD = hud.AddComponent<GamePlayHUD>();
		hud.AddComponent<ArrowTap>();
		foreach (string arrow in ArrowOrder)
			typeof(GamePlayHUD).GetField(arrow).SetValue(gamePlayHUD, PoolPrefabs[arrow]);

		// The arrow bag, top left: ArrowBag1..5 (tap colliders), each with its icon as child 0,
		// then EndPart and SelectedArrow.
		GameObject bag = Child(hud, "ArrowContainer", -6.5f, 4.4f);
		for (int i = 1; i <= 5; i++)
		{
			GameObject slot = Child(bag, "ArrowBag" + i, 0.625f * (i - 1), 0f);
			Box(slot, 0.6f, 0.8f);
			Sprite(Child(slot, "Arrow" + i));
			Text(Child(slot, "Count", 0.2f, -0.3f), "");
			Child(slot, "SpecialArrow").SetActive(false);
		}
		Sprite(Child(bag, "EndPart", 3.125f, -0.075f));
		GameObject selected = Child(bag, "SelectedArrow");
		Sprite(Child(selected, "Glow"));

		GameObject board = Path(hud, "ScoreBoard/ScoreBoard");
		board.transform.parent.localPosition = new Vector3(0f, 4.4f, 0f);
		board.AddComponent<Animation>();
		Audio(board);
		Text(Child(board, "txtScore", 1f, 0f), "0");
		Text(Child(board, "txtTarget", -1f, 0f), "0");
		Sprite(Child(board, "icon-zombie", -1.6f, 0f));

		Text(Child(hud, "txtLevel", 0f, 3.8f), "");
		Box(Child(hud, "btn-pause", 7f, 4.4f), 0.8f, 0.8f);

		GameObject freeSlot = Child(hud, "FreeSlot", -7f, 2.5f);
		Box(freeSlot, 0.8f, 0.8f);
		Sprite(Child(freeSlot, "Arrow1"));
		Audio(Child(freeSlot, "onfire 2"));
		freeSlot.SetActive(false);

		// The power buttons along the bottom; the price label holds the cost read by the HUD.
		GameObject powers = Path(hud, "PowerContainer/InGamePowerArrows");
		powers.transform.parent.localPosition = new Vector3(0f, -4.4f, 0f);
		string[][] prices =
		{
			new[] { "Trajectory", "50" }, new[] { "HomingMissile", "15" }, new[] { "LaserArrow", "10" }, new[] { "PoisonArrow", "100" },
			new[] { "DrillArrow", "100" }, new[] { "BombArrow", "10" }, new[] { "ShapeCutterArrow", "100" }, new[] { "SlowDown", "75" }, new[] { "Shield", "75" },
		};
		for (int i = 0; i < prices.Length; i++)
		{
			// SlowDown and Shield share the last place; the mode that uses one shows it.
			GameObject power = Child(powers, prices[i][0], -4.2f + 1.05f * Math.Min(i, 7), 0f);
			Sprite(power);
			GameObject box = Child(power, "Power-Bg-Box");
			Box(box, 1f, 0.8f);
			Text(Path(box, "value-bg/txt-value"), prices[i][1]);
			Child(box, "img-locked").SetActive(false);
			GameObject count = Child(box, "ArrowCount");
			Text(Child(count, "txt-value"), "0");
			count.SetActive(false);
			if (prices[i][0] == "SlowDown" || prices[i][0] == "Shield")
				power.SetActive(false);
		}
	}

	// ------------------------------------------------------------------ arrows and pool entries

	/// <summary>
	/// The arrows (pool entries named after their tags): a body collider, "BlankCollider" (the tail),
	/// "ArrowTip" (the trigger that sticks it and hits zombies, shown when fired), the bounce
	/// arrow's "ArrowExtraCollider" and the particles the types switch on. The sprite points up.
	/// </summary>
	static void BuildArrows()
	{
		// As the game's layer collision settings have it, arrows do not meet one another: the arrow
		// waiting in the bow leaves the one just shot alone.
		Physics.IgnoreLayerCollision(ArrowLayer, ArrowLayer);
		foreach (string arrow in ArrowOrder)
			PoolPrefabs[arrow] = Arrow(arrow, arrow).transform;
		// The triple shot's three split arrows.
		PoolPrefabs["TrippleArrows"] = Arrow("TrippleArrows", "TrippleShotArrow").transform;
	}

	static GameObject Arrow(string name, string tag)
	{
		GameObject arrow = Template(name);
		arrow.tag = tag;
		ArrowScript script = arrow.AddComponent<ArrowScript>();
		script.a_zombiemiss1 = Clip("zombiemiss-1");
		script.a_zombiemiss2 = Clip("zombiemiss-2");
		script.a_arrowstuck = Clip("arrowstuck");
		script.shapeMaterial = new Material(Shader.Find("Diffuse"));
		Sprite(arrow);
		arrow.AddComponent<tk2dSpriteAnimator>();
		arrow.AddComponent<MeshRenderer>();
		Audio(arrow);
		Rigidbody body = arrow.AddComponent<Rigidbody>();
		body.isKinematic = true;
		BoxCollider shaft = Box(arrow, 0.15f, 0.8f, 0.5f);
		shaft.material = new PhysicMaterial();
		// Off while the arrow waits in the bow: the Fire methods turn it on.
		shaft.enabled = false;

		Box(Child(arrow, "BlankCollider", 0f, -0.3f), 0.15f, 0.2f, 0.5f);
		GameObject tip = Child(arrow, "ArrowTip", 0f, 0.5f);
		Box(tip, 0.2f, 0.3f, 1f, true);
		tip.AddComponent<ArrowColliderScript>().a_arrowstuck = Clip("arrowstuck");
		tip.SetActive(false);
		if (tag == "BounceArrow")
		{
			SphereCollider extra = Child(arrow, "ArrowExtraCollider", 0f, 0.5f).AddComponent<SphereCollider>();
			extra.radius = 0.2f;
			extra.material = new PhysicMaterial();
		}
		string particle = tag == "PoisonArrow" ? "PoisonArrowParticle" : tag == "TapArrow" ? "TapArrowParticle" : tag == "BombArrow" ? "BombArrowParticle" : null;
		if (particle != null)
			Child(arrow, particle).SetActive(false);
		arrow.layer = ArrowLayer;
		foreach (Transform part in arrow.transform)
			part.gameObject.layer = ArrowLayer;
		return arrow;
	}

	static void BuildPoolEntries()
	{
		Pool("ArrowChangeParticle");
		Audio(Pool("LastArrowParticle"));
		Pool("ZombieDieParticle");
		Pool("ZombiePuff");

		// UpdateScore's popup: child 0 carries the tk2d text.
		GameObject score = Pool("ScoreAnimation");
		Child(score, "Score").AddComponent<tk2dTextMesh>();

		// The zombie's ragdoll (ZombieScript.zombieRagdoll): RagdollScript, a falling body and six
		// jointed parts (ReleaseAllJoints poisons childCount-1 of them, at most five).
		GameObject ragdoll = Pool("ZombieRagdoll");
		RagdollScript ragdollScript = ragdoll.AddComponent<RagdollScript>();
		ragdollScript.a_zombiekill1 = Clip("zombiekill-1");
		ragdollScript.a_zombiekill2 = Clip("zombiekill-2");
		ragdollScript.a_balloonModeSounds = new AudioClip[6];
		for (int i = 0; i < 6; i++)
			ragdollScript.a_balloonModeSounds[i] = Clip("balloonzombie-" + (i + 1));
		Audio(ragdoll);
		ragdoll.AddComponent<Rigidbody>();
		string[][] parts = { new[] { "Head", "0", "0.9" }, new[] { "Chest", "0", "0" }, new[] { "L_Hand", "-0.4", "0" }, new[] { "R_Hand", "0.4", "0" }, new[] { "L_Leg", "-0.2", "-0.9" }, new[] { "R_Leg", "0.2", "-0.9" } };
		foreach (string[] part in parts)
		{
			GameObject p = Child(ragdoll, part[0], float.Parse(part[1]), float.Parse(part[2]));
			Sprite(p);
			p.AddComponent<MeshRenderer>();
			p.AddComponent<Rigidbody>().isKinematic = true;
			p.AddComponent<CharacterJoint>().connectedBody = ragdoll.GetComponent<Rigidbody>();
		}
	}

	// ------------------------------------------------------------------ level objects

	static void BuildLevelPrefabs()
	{
		BuildBow();

		// The hero standing at the bow (BowScript moves its FrontHand when drawing).
		foreach (string hero in Heroes)
		{
			GameObject character = Prefab("Prefabs/Character-" + hero, 0, 0, 0);
			Sprite(Child(character, "Body", 0f, 0f, 0.01f));
			Sprite(Child(character, "FrontHand", 0.3f, 0f, -0.01f));
		}

		BuildZombie("ZombieWithoutRagdoll");

		// The episode backgrounds, parented under BackgroundCamera/Backgrounds by ReadFullLevel.
		for (int episode = 1; episode <= 5; episode++)
		{
			GameObject bg = Prefab("Backgrounds/BG-" + episode, 0, 0, 0);
			Sprite(Child(bg, "bg-1"));
			Sprite(Child(bg, "bg-2"));
			Sprite(Path(bg, "Floor/bg-Bottom"));
		}
	}

	/// <summary>
	/// "Prefabs/Bow" (tag Bow): a tap on its trigger draws it. The hands, the Back holding the
	/// arrow (with its two "Side" pieces), the ropes and the aim dots (TrajectoryLine, which aims
	/// from the Back through itself, so along the bow's up axis like the arrow).
	/// </summary>
	static void BuildBow()
	{
		GameObject bow = Prefab("Prefabs/Bow", 0, 0, 0);
		bow.tag = "Bow";
		BowScript script = bow.AddComponent<BowScript>();
		script.a_bowstretch = Clip("bowstretch");
		script.a_bowthriller1 = Clip("bowthriller-1");
		script.a_bowthriller2 = Clip("bowthriller-2");
		script.a_arrowrelease1 = Clip("arrowrelease-1");
		script.a_arrowrelease2 = Clip("arrowrelease-2");
		script.a_bowfalldown = Clip("bowfalldown");
		Audio(bow);
		// A trigger: taps land on it, other bows' arrow tips enter it, the arrow leaves through it.
		Box(bow, 1.6f, 2.2f, 2f, true);

		Sprite(Child(bow, "RightHand", 0.3f, 0f));
		Sprite(Child(bow, "LeftHand", -0.3f, 0f));
		GameObject back = Child(bow, "Back", 0f, -0.25f);
		Sprite(Child(back, "Side-1", -0.1f, 0f));
		Sprite(Child(back, "Side-2", 0.1f, 0f));
		Sprite(Child(bow, "Rope-1", -0.45f, 0.05f, -0.02f));
		Sprite(Child(bow, "Rope-2", 0.45f, 0.05f, -0.02f));

		GameObject line = Child(bow, "TrajectoryLine", 0f, 0.15f);
		TrajectorySimulation trajectory = line.AddComponent<TrajectorySimulation>();
		trajectory.point = back.transform;
		for (int i = 1; i <= 16; i++)
		{
			GameObject dot = Child(line, "Dot" + i);
			Sprite(dot);
			dot.AddComponent<tk2dSpriteAnimator>();
		}
	}

	/// <summary>
	/// A zombie standing (kinematic): its body collider, the Head and Chest triggers an arrow tip
	/// kills through (ZombieTriggerScript), the animated sprite "ZombieAnimations", and its ragdoll.
	/// </summary>
	static GameObject BuildZombie(string name)
	{
		GameObject zombie = ZombieParts(Prefab("Prefabs/" + name, 0, 0, 0));
		zombie.AddComponent<ZombieAnimationScript>();
		return zombie;
	}

	// A zombie's parts: ZombieScript with its ragdoll, the kinematic body, the sprite, Head and Chest.
	static GameObject ZombieParts(GameObject zombie)
	{
		zombie.AddComponent<ZombieScript>().zombieRagdoll = PoolPrefabs["ZombieRagdoll"];
		zombie.AddComponent<Rigidbody>().isKinematic = true;
		Audio(zombie);
		Box(zombie, 0.5f, 1.4f, 1f).center = new Vector3(0f, -0.3f, 0f);

		GameObject sprite = Child(zombie, "ZombieAnimations");
		Sprite(sprite);
		sprite.AddComponent<tk2dSpriteAnimator>();
		sprite.AddComponent<MeshRenderer>();
		GameObject head = Child(zombie, "Head", 0f, 0.8f);
		Box(head, 0.8f, 0.7f, 2f, true);
		head.AddComponent<ZombieTriggerScript>();
		head.AddComponent<MeshRenderer>();
		head.AddComponent<Animation>();
		GameObject chest = Child(zombie, "Chest", 0f, -0.35f);
		Box(chest, 1f, 1.6f, 2f, true);
		chest.AddComponent<ZombieTriggerScript>();
		chest.AddComponent<MeshRenderer>();
		return zombie;
	}

	// ------------------------------------------------------------------ results

	static void BuildResultScreens()
	{
		GameObject complete = Backdrop(Pool("LevelComplete"));
		complete.transform.position = new Vector3(0f, 0f, -9.5f);
		Audio(complete);
		Child(complete, "ZombieAnimation", 0f, 1f);
		LocaleLabel(Child(complete, "txt-completemsg", 0f, 3f));
		foreach (string hero in Heroes)
			Prefab("UIPrefabs/LevelCompleteCharacters/" + hero + "Animation", 0, 0, 0);
		Prefab("UIPrefabs/LevelCompleteCharacters/InnocentBoyAnimation", 0, 0, 0);

		GameObject fail = Backdrop(Pool("LevelFail"));
		fail.transform.position = new Vector3(0f, 0f, -9.5f);
		Audio(fail);
		LocaleLabel(Child(fail, "txt-failmsg", 0f, 3f));
		Prefab("UIPrefabs/LevelFailZombieAnimation", 0, 0, 0);

		// Offered when the arrows run out: declining ("btn-close") fails the level.
		GameObject rescue = Backdrop(Prefab("UIPrefabs/RescueScreen-Arrow", 0, 0, -9.5f));
		rescue.AddComponent<s_ArrowRescueScreen>();
		Box(Child(rescue, "btn-close", 4f, 3f), 1f, 1f);
	}

	// ------------------------------------------------------------------ the player's input

	/// <summary>
	/// One input as the command line gives it (screen pixels, origin bottom-left):
	/// "tap:x,y", "drag:x1,y1:x2,y2[:seconds]" (held, moved evenly, lifted; 0.5 s by default),
	/// "pinch:x1,y1:x2,y2:d[:seconds]" (two fingers moved apart by d pixels each, together if d &lt; 0),
	/// "wait:seconds", "pause" / "resume" (the app sent to the background and back).
	/// </summary>
	public static void Play(string input)
	{
		string[] parts = input.Split(':');
		switch (parts[0])
		{
		case "tap":
			Tap(Point(parts[1]));
			break;
		case "drag":
			Drag(Point(parts[1]), Point(parts[2]), parts.Length > 3 ? Number(parts[3]) : 0.5f);
			break;
		case "pinch":
			Pinch(Point(parts[1]), Point(parts[2]), Number(parts[3]), parts.Length > 4 ? Number(parts[4]) : 0.5f);
			break;
		case "wait":
			Engine.Run(Number(parts[1]));
			break;
		case "pause":
			ApplicationPause(true);
			break;
		case "resume":
			ApplicationPause(false);
			break;
		default:
			throw new ArgumentException("unknown input " + input + " (tap:x,y  drag:x1,y1:x2,y2[:seconds]  pinch:x1,y1:x2,y2:d[:seconds]  wait:seconds  pause  resume)");
		}
	}

	/// <summary>
	/// The saved game before the level is opened: "fresh" wipes it, "save:field=value" writes one
	/// value of the progress a player earns by playing, through GameDataManager as the game does:
	/// highestunlocklevel, Energy (up to full), gold and note (daily challenge rewards),
	/// arrow_&lt;name&gt;_status (unlocked at levels), level_* (ratings, retries), dc_* (daily
	/// challenges; these two are plain ints in GameDataManager's keys). What the game sells
	/// (heroes, paid spins, power counts) is refused. Then the inventory is read back into
	/// Constants. Returns false for any other input.
	/// </summary>
	public static bool Save(string input)
	{
		if (input == "fresh")
		{
			PlayerPrefs.DeleteAll();
		}
		else if (input.StartsWith("save:"))
		{
			string[] pair = input.Substring(5).Split(new[] { '=' }, 2);
			if (pair[0].StartsWith("arrow_") && pair[0].EndsWith("_status"))
				GameDataManager.SetArrowStatus(pair[0].Substring(6, pair[0].Length - 13), int.Parse(pair[1]));
			else if (pair[0].StartsWith("level_") || pair[0].StartsWith("dc_"))
				PlayerPrefs.SetInt("gd_" + pair[0], int.Parse(pair[1]));
			else if (pair[0] == "highestunlocklevel" || pair[0] == "gold" || pair[0] == "note" || (pair[0] == "Energy" && int.Parse(pair[1]) <= Constants.FULL_ENERGY))
				GameDataManager.SetGameDataField(pair[0], int.Parse(pair[1]).ToString());
			else
				throw new ArgumentException("not progress earned by playing: " + input);
		}
		else
		{
			return false;
		}
		Constants.LoadFromGameData();
		return true;
	}

	/// <summary>
	/// The player quits: OnApplicationQuit to every script, as the engine does (s_Energy saves).
	/// </summary>
	public static void ApplicationQuit()
	{
		HashSet<GameObject> sent = new HashSet<GameObject>();
		foreach (MonoBehaviour found in UnityEngine.Object.FindObjectsOfType(typeof(MonoBehaviour)))
		{
			GameObject go = found.gameObject;
			if (sent.Add(go))
				go.SendMessage("OnApplicationQuit", SendMessageOptions.DontRequireReceiver);
		}
	}

	// A finger down for one frame, then lifted.
	public static void Tap(Vector2 at)
	{
		Input.SetTouches(at);
		Engine.Step();
		Input.SetTouches();
		Engine.Step();
	}

	// A finger down at from, moved evenly to to over the seconds, then lifted.
	public static void Drag(Vector2 from, Vector2 to, float seconds = 0.5f)
	{
		Input.SetTouches(from);
		Engine.Step();
		int frames = Math.Max(1, (int)Math.Round(seconds * 60f));
		for (int i = 1; i <= frames; i++)
		{
			Input.SetTouches(Vector2.Lerp(from, to, (float)i / frames));
			Engine.Step();
		}
		Input.SetTouches();
		Engine.Step();
	}

	static Vector2 Point(string text)
	{
		string[] xy = text.Split(',');
		return new Vector2(Number(xy[0]), Number(xy[1]));
	}

	static float Number(string text)
	{
		return float.Parse(text, System.Globalization.CultureInfo.InvariantCulture);
	}

	// ------------------------------------------------------------------ the state

	static readonly string[] modeNames = { "none", "normal", "ship", "bottom-to-top", "angel", "balloon" };
	static List<Func<string>> stateLines;

	// A further line for State() (like AddBuilder, from another part of this class).
	public static bool AddStateLine(Func<string> line)
	{
		if (stateLines == null)
			stateLines = new List<Func<string>>();
		stateLines.Add(line);
		return true;
	}

	// The screen on top of the UI manager's stack (screens destroyed with their level are skipped).
	public static GameObject TopScreen()
	{
		foreach (GameObject screen in UIManager.UIinstance.FlowStack)
			if (screen != null)
				return screen;
		return null;
	}

	public static string Result()
	{
		return Constants.isLevelCompleted ? "completed" : Constants.isLevelFailed ? "failed" : "playing";
	}

	/// <summary>
	/// Level, mode, score, zombies left, arrows left, result, screen on top, energy, gold, notes.
	/// </summary>
	public static string State()
	{
		int mode = Constants.GameMode;
		GameObject top = TopScreen();
		return "level: " + Constants.CURRENT_LEVEL + "\n"
			+ "mode: " + mode + " (" + (mode >= 0 && mode < modeNames.Length ? modeNames[mode] : "other") + ")\n"
			+ "score: " + Constants.LevelScore + "\n"
			+ "zombies left: " + Constants.no_of_zombies + "\n"
			+ "arrows left: " + Constants.total_no_of_arrows + "\n"
			+ "result: " + Result() + "\n"
			+ "screen on top: " + (top != null ? top.name : "none") + "\n"
			+ "energy: " + Constants.energy + "\n"
			+ "gold: " + Constants.gold + "\n"
			+ "notes: " + Constants.note
			+ (stateLines == null ? "" : string.Concat(stateLines.ConvertAll(line => "\n" + line())));
	}

	// ------------------------------------------------------------------ helpers

	// A live scene object at a world position.
	static GameObject Live(string name, float x, float y, float z)
	{
		GameObject go = new GameObject(name);
		go.transform.position = new Vector3(x, y, z);
		return go;
	}

	// A prefab template registered for Resources.Load(path).
	static GameObject Prefab(string path, float x, float y, float z)
	{
		GameObject go = Template(path.Substring(path.LastIndexOf('/') + 1));
		go.transform.position = new Vector3(x, y, z);
		Engine.RegisterPrefab(path, go);
		return go;
	}

	// A prefab template that only the pool hands out.
	static GameObject Pool(string name)
	{
		GameObject go = Template(name);
		PoolPrefabs[name] = go.transform;
		return go;
	}

	static GameObject Template(string name)
	{
		return Engine.CreatePrefab(name);
	}

	// A child at a local position; parented before any component is added.
	static GameObject Child(GameObject parent, string name, float x = 0f, float y = 0f, float z = 0f)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		go.transform.localRotation = Quaternion.identity;
		go.transform.localScale = Vector3.one;
		return go;
	}

	// "a/b/c" under root, made where missing; the last one is returned.
	static GameObject Path(GameObject root, string path)
	{
		GameObject at = root;
		foreach (string part in path.Split('/'))
		{
			Transform next = at.transform.FindChild(part);
			at = next != null ? next.gameObject : Child(at, part);
		}
		return at;
	}

	// A screen's or popup's backdrop, as the game's screens have: a box over the whole view (the level
	// camera's widest, size 8.2), just behind the screen's own buttons, so a tap on the screen hits
	// it before anything behind the screen.
	static GameObject Backdrop(GameObject screen)
	{
		Box(Child(screen, "bg", 0f, 0f, 0.2f), 26f, 17f, 0.1f);
		return screen;
	}

	static BoxCollider Box(GameObject go, float width, float height, float depth = 0.5f, bool trigger = false)
	{
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = new Vector3(width, height, depth);
		box.isTrigger = trigger;
		return box;
	}

	static TextMesh Text(GameObject go, string text)
	{
		TextMesh mesh = go.AddComponent<TextMesh>();
		mesh.text = text;
		return mesh;
	}

	static void LocaleLabel(GameObject go)
	{
		Text(go, "");
		go.AddComponent<LocaleText>();
	}

	static tk2dSprite Sprite(GameObject go)
	{
		return go.AddComponent<tk2dSprite>();
	}

	static AudioSource Audio(GameObject go)
	{
		AudioSource source = go.AddComponent<AudioSource>();
		source.playOnAwake = false;
		return source;
	}

	static AudioClip Clip(string name)
	{
		AudioClip clip = new AudioClip();
		clip.name = name;
		return clip;
	}
}
