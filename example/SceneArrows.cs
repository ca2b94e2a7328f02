using System;
using UnityEngine;

/// <summary>
/// What levels 40 to 49 add (arrow types, HUD powers, homing missile, camera): the blasts and
/// smoke the arrows spawn from the pool, the shape and wooden box they hit, the magnet, the homing
/// missile, and the screens the HUD opens (cooldown bar, pause, in-game shop, hero popups).
/// Each is registered only if no other part of the scene has registered it already.
/// </summary>
public static partial class Scene
{
	static readonly bool arrowsHudAdded = AddBuilder(BuildArrowsHud);
	static readonly bool arrowsStateAdded = AddStateLine(ArrowsState);
	// What the arrows left in the level: the arrows still in it (tag, position, velocity) and
	// how many of each effect object (and wooden box, score popup, bonus banner) are there now.
	static string ArrowsState()
	{
		string arrows = "";
		foreach (ArrowScript found in UnityEngine.Object.FindObjectsOfType(typeof(ArrowScript)))
		{
			Transform t = found.transform;
			Vector3 v = t.rigidbody != null ? t.rigidbody.velocity : Vector3.zero;
			arrows += string.Format(System.Globalization.CultureInfo.InvariantCulture, " {0} at ({1:0.0},{2:0.0}) v ({3:0.0},{4:0.0});", t.name, t.position.x, t.position.y, v.x, v.y);
		}
		string effects = "";
		foreach (string name in new[] { "WoodenBox", "WoodBlastParticle", "PoisonSmoke", "TrippleArrows", "ArrowLineRenderer", "ArrowDetonator", "ScoreAnimation", "BonusAnimation" })
		{
			int n = 0;
			foreach (Transform found in UnityEngine.Object.FindObjectsOfType(typeof(Transform)))
				if (found.name == name || found.name == name + "(Clone)")
					n++;
			effects += " " + name + " " + n;
		}
		return "arrows:" + (arrows == "" ? " none" : arrows) + "\nlevel effects:" + effects + "\ncurrent arrow: " + ReadFullLevel.CurrentArrow;
	}

	static void BuildArrowsHud()
	{
		// The bomb's and shape cutter's blast: the "Sphere" trigger kills what it overlaps
		// (ZombieScript.OnTriggerEnter), named after its parent.
		Blast("ArrowDetonator", 2.5f);
		Blast("HomingMissileExplosion", 3.3f);
		if (!PoolPrefabs.ContainsKey("PoisonSmoke"))
			Audio(Pool("PoisonSmoke"));
		foreach (string particle in new[] { "WoodBlastParticle", "ArrowCollisionParticle" })
			if (!PoolPrefabs.ContainsKey(particle))
				Pool(particle);

		// A terrain shape (layer 13, where arrows stick and the shape cutter draws its line);
		// the level's Scale gives its size.
		if (!Has<Ferr2DT_PathTerrain>("Shapes/p_Shape1"))
		{
			GameObject shape = Prefab("Shapes/p_Shape1", 0, 0, 0);
			shape.layer = 13;
			shape.AddComponent<Ferr2D_Path>();
			shape.AddComponent<Ferr2DT_PathTerrain>();
			shape.AddComponent<MeshCollider>();
		}

		// What an angel unicorn leaves when shot (UnicornScript plays its sound).
		GameObject unicornPuff = PoolPrefabs.ContainsKey("AngelUnicornDestroy") ? PoolPrefabs["AngelUnicornDestroy"].gameObject : Pool("AngelUnicornDestroy");
		if (unicornPuff.GetComponent<AudioSource>() == null)
			Audio(unicornPuff);

		BuildMagnet();
		BuildHomingMissile();

		// The HUD's screens.
		if (!Has<s_CoolDownBar>("UIPrefabs/CoolDownBar"))
			Prefab("UIPrefabs/CoolDownBar", 0, 0, 0).AddComponent<s_CoolDownBar>().gameObject.AddComponent<tk2dClippedSprite>();
		if (!Has<Transform>("UIPrefabs/PauseScreen/btn-resume"))
			Box(Child(Backdrop(Prefab("UIPrefabs/PauseScreen", 0, 0, -9.5f)), "btn-resume", 0f, 0f), 2f, 1f);
		if (!Has<InGameShop>("UIPrefabs/InGameShop-Screen/InGameShop-Screen"))
			Backdrop(Prefab("UIPrefabs/InGameShop-Screen/InGameShop-Screen", 0, 0, -9.5f)).AddComponent<InGameShop>();
		foreach (string popup in new[] { "BombArrowPopup", "ShapeCutterArrowPopup" })
			if (!Has<CommonPopup>("UIPrefabs/" + popup))
			{
				GameObject go = Backdrop(Prefab("UIPrefabs/" + popup, 0, 0, -9.5f));
				go.AddComponent<CommonPopup>();
				Text(Child(go, "txt-heroname"), "");
			}
	}

	// Whether a part of the scene has registered the prefab with that component (the stand-in's
	// Resources.Load hands out an empty object for a path nobody registered). "a/b/child" looks
	// under the prefab "a/b".
	static bool Has<T>(string path) where T : Component
	{
		GameObject go = Resources.Load(path) as GameObject;
		if (go != null && go.GetComponent<T>() != null)
			return true;
		int cut = path.LastIndexOf('/');
		go = Resources.Load(path.Substring(0, cut)) as GameObject;
		return typeof(T) == typeof(Transform) && go != null && go.transform.FindChild(path.Substring(cut + 1)) != null;
	}

	static void Blast(string name, float radius)
	{
		GameObject blast = PoolPrefabs.ContainsKey(name) ? PoolPrefabs[name].gameObject : Pool(name);
		if (blast.GetComponent<AudioSource>() == null)
			Audio(blast);
		if (blast.transform.FindChild("Sphere") != null)
			return;
		SphereCollider sphere = Child(blast, "Sphere").AddComponent<SphereCollider>();
		sphere.radius = radius;
		sphere.isTrigger = true;
	}

	/// <summary>
	/// "Prefabs/Magnet": its own trigger scores an arrow passing (MagnetScript), and the two side
	/// triggers turn the arrow back (MagnetColliderScript, against the magnet's z angle).
	/// </summary>
	static void BuildMagnet()
	{
		if (Has<MagnetScript>("Prefabs/Magnet"))
			return;
		GameObject magnet = Prefab("Prefabs/Magnet", 0, 0, 0);
		magnet.AddComponent<MagnetScript>();
		Sprite(magnet);
		magnet.AddComponent<tk2dSpriteAnimator>();
		Box(magnet, 1f, 1f, 2f, true);
		Audio(Child(magnet, "MagnetRings"));
		Box(Child(magnet, "LeftCollider", -1f, 0f), 1f, 2f, 2f, true).gameObject.AddComponent<MagnetColliderScript>();
		Box(Child(magnet, "RightCollider", 1f, 0f), 1f, 2f, 2f, true).gameObject.AddComponent<MagnetColliderScript>();
	}

	/// <summary>
	/// "Prefabs/HomingMissile": flies along its up axis; child 0 (the flame) shows once fired,
	/// child 1 (at rest) hides; a trigger where it hits and a renderer for leaving the view.
	/// </summary>
	static void BuildHomingMissile()
	{
		if (Has<HomingMissileScript>("Prefabs/HomingMissile"))
			return;
		GameObject missile = Prefab("Prefabs/HomingMissile", 0, 0, 0);
		missile.AddComponent<HomingMissileScript>();
		Audio(missile);
		Sprite(missile);
		missile.AddComponent<MeshRenderer>();
		missile.AddComponent<Rigidbody>().isKinematic = true;
		Box(missile, 0.3f, 0.8f, 2f, true);
		Sprite(Child(missile, "Flame", 0f, -0.5f)).gameObject.SetActive(false);
		Sprite(Child(missile, "Rest"));

		// Level 27's glove hint while the first missile flies: the script drops its child 0 and plays
		// its animation.
		GameObject glove = Prefab("UIPrefabs/Glov", 0, 0, 0);
		glove.AddComponent<Animation>();
		Child(glove, "Hint");
	}

	// ------------------------------------------------------------------ player helpers

	/// <summary>
	/// From the boost screen to the level, as a player does from level 14 on: spin the wheel
	/// shown until Let's Rock lights up (a free spin keeps it off), then tap Let's Rock.
	/// </summary>
	public static void Rock(int spins = 6)
	{
		Transform screen = BoostScreen.transform;
		Collider letsRock = screen.FindChild("ExtraScreens/btn-letsrock").collider;
		for (int i = 0; i < spins && !letsRock.enabled; i++)
		{
			foreach (Transform tier in screen.FindChild("SpinObject"))
			{
				if (tier.gameObject.activeSelf && tier.FindChild("spin-top-part/btn-spin") != null)
				{
					Tap(UIScreenPoint(tier.FindChild("spin-top-part/btn-spin").position));
					break;
				}
			}
			Engine.Run(3.5f);
		}
		Tap(UIScreenPoint(letsRock.transform.position));
		Engine.Run(4f);
	}

	/// <summary>
	/// Two fingers down at a and b, moved apart (spread &gt; 0) or together (spread &lt; 0) by
	/// spread pixels each, evenly over the seconds, then lifted.
	/// </summary>
	public static void Pinch(Vector2 a, Vector2 b, float spread, float seconds = 0.5f)
	{
		Vector2 away = (b - a).normalized * spread;
		Input.SetTouches(a, b);
		Engine.Step();
		int frames = Math.Max(1, (int)Math.Round(seconds * 60f));
		for (int i = 1; i <= frames; i++)
		{
			float t = (float)i / frames;
			Input.SetTouches(a - away * t, b + away * t);
			Engine.Step();
		}
		Input.SetTouches();
		Engine.Step();
	}

	// Where a UI object (seen by the UI camera) is on the screen.
	public static Vector2 UIScreenPoint(Vector3 world)
	{
		Vector3 p = UIManager.UIinstance.UICamera.WorldToScreenPoint(world);
		return new Vector2(p.x, p.y);
	}

	// Where a level object (seen by the Main Camera) is on the screen.
	public static Vector2 LevelScreenPoint(Vector3 world)
	{
		Vector3 p = Camera.main.WorldToScreenPoint(world);
		return new Vector2(p.x, p.y);
	}
}
