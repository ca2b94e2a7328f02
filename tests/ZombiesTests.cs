using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// From the start: a shipped level (50 to 69) opened from its boost screen (one
// wooden spin, then Let's Rock), the player's drag on the bow. After the intro the Main Camera
// is at (0,0) with size 8.2; the bow of these levels is at (-5,-2). A shot at 12.5 degrees
// lands about x 1.5 to 2 at the bow's height.
public class ZombiesTests : IDisposable
{
	readonly string oldPrefs = Engine.PrefsPath;
	readonly int oldWidth = Screen.width;
	readonly string prefs = Path.Combine(Path.GetTempPath(), "zombiestests-" + Guid.NewGuid().ToString("N") + ".txt");

	public ZombiesTests()
	{
		Engine.PrefsPath = prefs;
		PlayerPrefs.DeleteAll();
		Constants.energy = Constants.FULL_ENERGY;
		Constants.CurrentCharacter = "Granny";
		Constants.gold = Constants.note = 0;
		DailyChallanges_Manager.mlist_Daily_Challange = null;
	}

	public void Dispose()
	{
		DailyChallanges_Manager.mlist_Daily_Challange = null;
		Engine.PrefsPath = oldPrefs;
		Screen.width = oldWidth;
		File.Delete(prefs);
	}

	// Level 54's zombies idle, tease and patrol. X tilt 3 walks 3 units right and back
	// (the walking clip), 357 walks 3 left; the plain one breathes then dances; Tarzan jumps and
	// shakes the camera and the bow; the ancient king raises his shield.
	[Fact]
	public void ZombiesPatrolTeaseAndShake()
	{
		Play("54");
		ZombieScript right = Zombies().Find(z => z.transform.position.y < 0f && z.transform.position.x < 3f);
		ZombieScript left = Zombies().Find(z => z.transform.position.y < 0f && z.transform.position.x >= 3f);
		ZombieScript idle = Zombies().Find(z => z.name == "ZombieWithoutRagdoll" && z.transform.position.y > 0f);
		ZombieScript king = Zombie("AncientKingZombieWithoutRagdoll");
		float maxX = right.transform.position.x, minX = left.transform.position.x;
		bool shook = false, shield = false;
		HashSet<string> idleClips = new HashSet<string>();
		for (int frame = 0; frame < 12 * 60; frame++)
		{
			Engine.Step();
			maxX = Mathf.Max(maxX, right.transform.position.x);
			minX = Mathf.Min(minX, left.transform.position.x);
			shook |= GamePlayCameraScript.isShakeCameraPosition;
			shield |= king.transform.FindChild("AncientKingShieldEffect(Clone)") != null;
			tk2dSpriteAnimationClip clip = idle.transform.FindChild("ZombieAnimations").GetComponent<tk2dSpriteAnimator>().CurrentClip;
			if (clip != null)
				idleClips.Add(clip.name);
		}

		Assert.Equal("ZombieWalking", right.transform.FindChild("ZombieAnimations").GetComponent<tk2dSpriteAnimator>().CurrentClip.name);
		Assert.InRange(maxX, 2.8f, 3.01f);
		Assert.True(right.transform.position.x < maxX);
		Assert.InRange(minX, 2.99f, 3.2f);
		Assert.Contains("ZombieBreathing", idleClips);
		Assert.Contains("ZombieDancing", idleClips);
		Assert.True(shook);
		Assert.True(shield);
	}

	// Bats: the tilted bat patrols 3 units right; an arrow into the other one scores 1250
	// plus the arrow's bonus, leaves its puff and counts it off.
	[Fact]
	public void BatPatrolsAndDiesToAnArrow()
	{
		Play("56");
		BatScript flying = Array.Find(UnityEngine.Object.FindObjectsOfType<BatScript>(), b => b.transform.position.y > 0f);
		float minX = float.MaxValue, maxX = float.MinValue;
		for (int frame = 0; frame < 8 * 60; frame++)
		{
			Engine.Step();
			minX = Mathf.Min(minX, flying.transform.parent.position.x);
			maxX = Mathf.Max(maxX, flying.transform.parent.position.x);
		}
		Assert.InRange(minX, 0.99f, 1.2f);
		Assert.InRange(maxX, 3.8f, 4.01f);

		Shoot(12.5f);
		Engine.Run(1f);

		Assert.Single(UnityEngine.Object.FindObjectsOfType<BatScript>());
		Assert.Equal(1, Constants.no_of_zombies);
		Assert.Equal(1750, Constants.LevelScore);
		Assert.NotNull(GameObject.Find("BatParticle"));
	}

	// At load the rope's bottom link hinges the hanging zombie (a falling body), and the
	// rope holds it in place; an arrow through the rope cuts it (44 points): the zombie is let go
	// and swapped for a standing one at its place, still to be killed, and the rope goes.
	[Fact]
	public void RopeHoldsAndACutDropsTheHangingZombie()
	{
		Play("57");
		GameObject hanging = GameObject.Find("HangingZombie");
		Vector3 start = hanging.transform.position;
		Engine.Run(1f);
		Assert.False(hanging.rigidbody.isKinematic);
		Assert.Equal("Rope4", hanging.GetComponent<HingeJoint>().connectedBody.name);
		Assert.InRange(Vector3.Distance(start, hanging.transform.position), 0f, 0.05f);

		Shoot(12.5f);
		Engine.Run(1f);

		Assert.Equal(44, Constants.LevelScore);
		Assert.Null(GameObject.Find("HangingZombie"));
		Assert.Null(GameObject.Find("RopeParant"));
		ZombieScript dropped = Zombie("ZombieWithoutRagdoll");
		Assert.Equal(start.x, dropped.transform.position.x, 1);
		Assert.Equal(1, Constants.no_of_zombies);
	}

	// Level 58's other creatures, each its own movement and kill: the zombie unicorn flies
	// right at its tilt's speed (2 units/s; an arrow kills it, 2000); the zeppelin crosses from
	// x 20 leftwards (a normal arrow sets it on fire, 750, and it sinks); the lion breathes fire
	// every 3 s (an arrow through the flame scores 63 and is burnt); the ghost blinks between its
	// five points (an arrow tip kills it, 1000 + the normal arrow's 500). Both zombies dead: level won.
	[Fact]
	public void UnicornLionZeppelinAndGhostMoveAndDie()
	{
		Play("58");
		Transform unicorn = UnityEngine.Object.FindObjectOfType<UnicornScript>().transform;
		Transform zeppelin = UnityEngine.Object.FindObjectOfType<ZeppelineBalloonScript>().transform;
		GhostZombieScript ghost = UnityEngine.Object.FindObjectOfType<GhostZombieScript>();
		Collider flame = GameObject.Find("BlankCollider").collider;
		List<Vector3> points = new List<Vector3> { new Vector3(0f, 0.5f), new Vector3(1f, 0.6f), new Vector3(2f, 0.7f), new Vector3(3f, 0.7f), new Vector3(1.5f, 0.6f) };
		float zeppelinX = zeppelin.position.x;
		int flameChanges = 0, ghostShows = 0;
		bool flameOn = flame.enabled, ghostShown = ghost.renderer.enabled;
		Action step = () =>
		{
			Engine.Step();
			if (flame.enabled != flameOn) { flameChanges++; flameOn = flame.enabled; }
			if (ghost && ghost.renderer.enabled != ghostShown) { ghostShows += ghostShown ? 0 : 1; ghostShown = ghost.renderer.enabled; }
			if (ghost && ghostShown)
				Assert.True(points.Exists(p => Mathf.Abs(p.x - ghost.transform.position.x) < 0.01f && Mathf.Abs(ghost.transform.position.y - p.y + 0.15f) < 0.16f));
		};

		float unicornX = unicorn.position.x;
		for (int frame = 0; frame < 60; frame++)
			step();
		Assert.InRange(unicorn.position.x - unicornX, 1.9f, 2.1f);
		while (unicorn.position.x < -3.1f)
			step();
		int score = Constants.LevelScore;
		Shoot(60f);
		for (int frame = 0; frame < 90; frame++)
			step();
		Assert.Equal(2000, Constants.LevelScore - score);
		Assert.Equal(1, Constants.no_of_zombies);
		Assert.NotNull(GameObject.Find("ZombieUnicornDestroy(Clone)"));

		while (zeppelin.position.x > 4.5f)
			step();
		Assert.True(zeppelinX > 4.5f);
		score = Constants.LevelScore;
		float zeppelinY = zeppelin.position.y;
		Shoot(60f);
		for (int frame = 0; frame < 120; frame++)
			step();
		Assert.Equal(750, Constants.LevelScore - score);
		tk2dSprite body = zeppelin.GetComponent<tk2dSprite>();
		Assert.Equal(body.GetSpriteIdByName("fired-zeppelin"), body.spriteId);
		Assert.True(zeppelin.position.y < zeppelinY);

		while (!flame.enabled || flameChanges < 3)
			step();
		score = Constants.LevelScore;
		Shoot(12.5f);
		for (int frame = 0; frame < 60; frame++)
			step();
		Assert.Equal(63, Constants.LevelScore - score);

		int shows = ghostShows;
		while (ghostShows == shows)
			step();
		Assert.True(ghostShows >= 2);
		score = Constants.LevelScore;
		Shoot(30f);
		for (int frame = 0; frame < 120; frame++)
			step();
		Assert.Equal(1000 + 500, Constants.LevelScore - score);
		Assert.Null(GameObject.Find("GhostZombie"));
		Assert.Equal(0, Constants.no_of_zombies);
		Engine.Run(3f);
		Assert.Equal("completed", Scene.Result());

		// On a wider screen (1136 x 640, aspect 1.18 times the design's) the unicorn flies from
		// -20 x 1.18 to 20 x 1.18 in the same 20 s: 2 x 1.18 units/s.
		Screen.width = 1136;
		Play("58");
		unicorn = UnityEngine.Object.FindObjectOfType<UnicornScript>().transform;
		unicornX = unicorn.position.x;
		Engine.Run(1f);
		Assert.InRange(unicorn.position.x - unicornX, 2f * AspectGetter.CurrentAspectRatio - 0.1f, 2f * AspectGetter.CurrentAspectRatio + 0.1f);
	}

	// From the level's boost screen: a spin of the wooden wheel (from level 14 Let's Rock waits
	// for the spins; a free spin won asks for another), then Let's Rock and the intro.
	static void Play(string level)
	{
		Scene.Build();
		GameObject boost = Scene.Start(level);
		Engine.Run(0.5f);
		Vector2 spin = Scene.UIScreenPoint(boost.transform.FindChild("SpinObject/WoodenSpin/spin-top-part/btn-spin").position);
		Vector2 letsRock = Scene.UIScreenPoint(boost.transform.FindChild("ExtraScreens/btn-letsrock").position);
		for (int i = 0; i < 4 && GameObject.Find("GamePlayRootObject") == null; i++)
		{
			if (!boost.transform.FindChild("ExtraScreens/btn-letsrock").collider.enabled)
			{
				Scene.Tap(spin);
				Engine.Run(12f);
			}
			Scene.Tap(letsRock);
			Engine.Run(4f);
		}
		Assert.NotNull(GameObject.Find("GamePlayRootObject"));
		Engine.Run(2f);
		// The intro's camera move must be over before a drag is aimed from screen points.
		for (int still = 0, frame = 0; still < 30 && frame < 600; frame++)
		{
			Vector3 at = Camera.main.transform.position;
			float size = Camera.main.orthographicSize;
			Engine.Step();
			still = at == Camera.main.transform.position && size == Camera.main.orthographicSize ? still + 1 : 0;
		}
	}

	// Draws the bow away from where the arrow should go and lets go: a normal arrow leaves at
	// (12 cos, 14 sin) of the launch angle (degrees above the +x axis).
	static void Shoot(float degrees, float seconds = 0.5f)
	{
		Transform bow = GameObject.Find("Bow").transform;
		float rad = degrees * Mathf.Deg2Rad;
		Vector3 pull = bow.position - new Vector3(Mathf.Cos(rad), Mathf.Sin(rad), 0f) * 1.2f;
		Scene.Drag(Scene.LevelScreenPoint(bow.position), Scene.LevelScreenPoint(pull), seconds);
	}

	static List<ZombieScript> Zombies()
	{
		return new List<ZombieScript>(UnityEngine.Object.FindObjectsOfType<ZombieScript>());
	}

	static ZombieScript Zombie(string name)
	{
		return Zombies().Find(z => z.name == name);
	}

	// The score popups shown now (ReadFullLevel.UpdateScore's).
	static List<string> ScorePopups()
	{
		List<string> texts = new List<string>();
		foreach (tk2dTextMesh text in UnityEngine.Object.FindObjectsOfType<tk2dTextMesh>())
			if (text.transform.parent != null && text.transform.parent.name.StartsWith("ScoreAnimation"))
				texts.Add(text.text);
		return texts;
	}

	// A daily challenge running on the given goal (slot 0 is the one the game counts).
	static DailyChallange Challenge(int goal)
	{
		DailyChallange challenge = new DailyChallange(goal, 1, 0, 10, 1, "test", 1, 5);
		DailyChallanges_Manager.mlist_Daily_Challange = new List<DailyChallange> { challenge };
		return challenge;
	}

	// A bomb arrow into the nearer zombie; its blast sphere (SpearCollisionScript's
	// "Sphere") kills the one beside it: a burnt ragdoll, the blast score (600), counters,
	// the any-kill achievement and the blast daily challenge; the level is won.
	[Fact]
	public void BlastSphereKillsTheZombieBesideTheHitOne()
	{
		Play("50");
		DailyChallange blasts = Challenge((int)DailyChallengeModeType.ChallengeType_ZombieBlast);
		Shoot(12.5f);
		Engine.Run(1f);

		Assert.Empty(Zombies());
		Assert.Equal(0, Constants.no_of_zombies);
		RagdollScript[] ragdolls = UnityEngine.Object.FindObjectsOfType<RagdollScript>();
		Assert.Equal(2, ragdolls.Length);
		RagdollScript burnt = Array.Find(ragdolls, r => r.transform.FindChild("ZombieFireParticle") != null);
		Assert.True(burnt.transform.position.x > 3.2f && burnt.rigidbody.velocity.x > 0f);
		Assert.Equal(1, blasts.totalCount);
		Assert.Equal(2, PlayerPrefs.GetInt("ach_15"));
		Engine.Run(3f);
		Assert.Equal("completed", Scene.Result());
	}

	// The named types: an arrow sets off the dynamite; the prisoner caught in its blast
	// has no ragdoll but explodes, is counted (the prisoner challenge) and scores 1750; the
	// ancient king beside him scores 2100; the level is won.
	[Fact]
	public void PrisonerExplodesAndTheKingDiesInTheBlast()
	{
		Play("53");
		DailyChallange prisoners = Challenge((int)DailyChallengeModeType.ChallengeType_Prisoner);
		Shoot(12.5f);
		Engine.Run(0.5f);

		Assert.Empty(Zombies());
		Assert.Equal(0, Constants.no_of_zombies);
		Assert.Single(UnityEngine.Object.FindObjectsOfType<RagdollScript>());
		Assert.NotNull(GameObject.Find("PrisonZombieExplosion(Clone)"));
		Assert.Equal(1, prisoners.totalCount);
		List<string> popups = ScorePopups();
		Assert.Contains("1750", popups);
		Assert.Contains("2100", popups);
		Engine.Run(3f);
		Assert.Equal("completed", Scene.Result());
	}

	// Poison: level 59's poison arrow sticks in the wall before the zombie and leaves its
	// cloud; the cloud's "PoisonSphere" reaches the zombie behind (not hit by the arrow), which dies
	// a second later: a poisoned ragdoll, 347 points, no zombies left; the level is won.
	[Fact]
	public void PoisonCloudKillsTheZombieBehindTheWall()
	{
		Play("59");
		ZombieScript zombie = Zombie("ZombieWithoutRagdoll");
		Shoot(12.5f);
		Engine.Run(0.6f);

		Assert.NotNull(GameObject.Find("PoisonSmoke(Clone)") ?? GameObject.Find("PoisonSmoke"));
		Assert.True(zombie.isDiedWithPoison);
		Assert.Equal(1, Constants.no_of_zombies);
		Engine.Run(1.2f);

		Assert.Empty(Zombies());
		Assert.Equal(0, Constants.no_of_zombies);
		RagdollScript ragdoll = Assert.Single(UnityEngine.Object.FindObjectsOfType<RagdollScript>());
		int poisoned = 0;
		foreach (Transform limb in ragdoll.transform)
			foreach (Transform effect in limb)
				poisoned += effect.name.StartsWith("RagdollPoison") ? 1 : 0;
		Assert.True(poisoned > 0);
		Assert.Contains("347", ScorePopups());
		Engine.Run(3f);
		Assert.Equal("completed", Scene.Result());
	}

	// Level 37's jet platform (X tilt 4: 4 units right in 4 s and back, a second's rest
	// at each end): the zombie placed just above it lands on it and rides it there and back, the
	// jet SideJetFire2 firing on the way out and SideJetFire1 on the way back; an arrow kills the
	// rider, and a flat one into the platform's side scores 138.
	[Fact]
	public void ZombieRidesTheJetPlatformAndArrowsHitBoth()
	{
		Play("37");
		Scene.Play("tap:480,312");	// the level's help
		Transform platform = GameObject.Find("MovingJet").transform;
		ParticleSystem right = platform.FindChild("SideJetFire2").GetComponent<ParticleSystem>();
		ParticleSystem left = platform.FindChild("SideJetFire1").GetComponent<ParticleSystem>();
		ZombieScript rider = Zombie("FallingZombieWithoutRagdoll");
		float minX = platform.position.x, maxX = minX;
		bool outFiring = false, backFiring = false;
		for (int frame = 0; frame < 11 * 60; frame++)
		{
			float x = platform.position.x;
			Engine.Step();
			outFiring |= right.isPlaying && !left.isPlaying && platform.position.x > x;
			backFiring |= left.isPlaying && !right.isPlaying && platform.position.x < x;
			minX = Mathf.Min(minX, platform.position.x);
			maxX = Mathf.Max(maxX, platform.position.x);
		}
		Assert.InRange(minX, -3.01f, -2.99f);
		Assert.InRange(maxX, 0.99f, 1.01f);
		Assert.True(outFiring && backFiring);
		Assert.Equal(platform, rider.transform.parent);
		Assert.InRange(rider.transform.position.x - platform.position.x, -0.01f, 0.01f);
		Assert.InRange(rider.transform.position.y - platform.position.y, 1.19f, 1.21f);

		while (!right.isPlaying)
			Engine.Step();
		Shoot(Aim.Angle(GameObject.Find("Bow").transform.FindChild("Back").position, rider.transform, Vector3.right, 1f), 0.2f);
		Engine.Run(2f);
		Assert.Null(GameObject.Find("FallingZombieWithoutRagdoll"));
		Assert.Equal(2, Constants.no_of_zombies);

		while (!left.isPlaying)
			Engine.Step();
		while (left.isPlaying)
			Engine.Step();
		int score = Constants.LevelScore;
		Shoot(1f, 0.2f);
		Engine.Run(1f);
		Assert.Equal(138, Constants.LevelScore - score);
	}
}
