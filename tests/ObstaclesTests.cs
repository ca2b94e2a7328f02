using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The obstacles, the score popup and the bonus banner, played from the start on the
/// obstacle levels 70 to 74 (src/Resources/XML/NormalMode).
/// </summary>
public class ObstaclesTests
{
	// The boost screen's buttons, in screen pixels: the wooden wheel's spin, and Let's Rock.
	static readonly Vector2 spinButton = new Vector2(384, 339), letsRock = new Vector2(800, 64);

	// From level 14 a free spin must be used before Let's Rock; a "Free..." segment asks for one
	// more (the wheel's order is shuffled unseeded, SpinManager.ShuffleGenericList), so spin again
	// until the level starts. Then the intro (the camera zooms out to size 8.2 at (0,0)).
	static void StartLevel(string level, float intro = 5f)
	{
		Engine.Reset();
		PlayerPrefs.DeleteAll();
		Scene.Build();
		Scene.Start(level);
		Engine.Run(0.5f);
		for (int i = 0; i < 6 && Scene.BoostScreen.activeSelf; i++)
		{
			Scene.Tap(spinButton);
			Engine.Run(6f);
			Scene.Tap(letsRock);
			Engine.Run(1f);
		}
		Assert.True(Constants.isPlayingGame);
		Engine.Run(intro);
	}

	// Steps until the condition holds (at most the seconds given); false if it never did.
	static bool RunUntil(System.Func<bool> done, float seconds = 5f)
	{
		for (int i = 0; i < seconds * 60f; i++)
		{
			if (done())
				return true;
			Engine.Step();
		}
		return done();
	}

	// Draws the bow back to the left of it and lets go: a flat shot to the right at 12 units/s.
	static void ShootFlat()
	{
		Vector3 bow = GameObject.Find("Bow").transform.position;
		Scene.Drag(Scene.LevelScreenPoint(bow), Scene.LevelScreenPoint(bow + new Vector3(-2.5f, 0f, 0f)));
	}

	// Draws the bow back against the angle (degrees from the right) and lets go: a normal arrow
	// flies at 12 cos, 14 sin.
	static void Shoot(float angle)
	{
		Vector3 bow = GameObject.Find("Bow").transform.position;
		float r = angle * Mathf.Deg2Rad;
		Scene.Drag(Scene.LevelScreenPoint(bow), Scene.LevelScreenPoint(bow - new Vector3(Mathf.Cos(r), Mathf.Sin(r), 0f) * 2.5f));
	}

	// Shoots at a moving target: the angle whose flight passes nearest it, led by its velocity.
	static void ShootAt(Transform bow, Transform target, Vector3 velocity)
	{
		float rad = Aim.Angle(bow.FindChild("Back").position, target, velocity, 1f) * Mathf.Deg2Rad;
		Scene.Drag(Scene.LevelScreenPoint(bow.position), Scene.LevelScreenPoint(bow.position - new Vector3(Mathf.Cos(rad), Mathf.Sin(rad), 0f) * 2f), 0.2f);
	}

	static GameObject[] Zombies()
	{
		return Object.FindObjectsOfType<ZombieScript>().Select(z => z.gameObject).ToArray();
	}

	// From the start (level 70): an arrow hits the blast box (777); the spark burns along
	// the fuse's Bezier path to the dynamite at its end; that blast (radius 3) kills the zombie
	// beside it but not the one 5 units off, and sets off the Dynamite 2.5 units away, whose blast
	// kills the far one 0.2 s later; the level is won.
	[Fact]
	public void BlastBoxBurnsItsFuseThenBlastsAndSetsOffTheDynamite()
	{
		StartLevel("70");
		Transform box = GameObject.Find("BlastBox").transform;
		// The fuse's texture is tiled at half its vertex count.
		Material fuse = box.GetComponent<LineRenderer>().material;
		float fuseTiles = fuse.mainTextureScale.x;
		Assert.True(fuseTiles > 5f);
		GameObject[] zombies = Zombies().OrderBy(z => z.transform.position.x).ToArray();
		GameObject near = zombies[0], far = zombies[1];

		ShootFlat();
		Assert.True(RunUntil(() => Constants.LevelScore > 0, 1f));
		Assert.Equal(777, Constants.LevelScore);
		Transform spark = box.FindChild("Spark");
		Assert.True(spark.gameObject.activeSelf);

		// The spark follows the fuse from the box towards the dynamite and the line shrinks behind it.
		Engine.Run(0.3f);
		Assert.True(spark.position.x > box.position.x + 1f);
		Assert.True(fuse.mainTextureScale.x < fuseTiles);

		Vector3 dynamiteEnd = GameObject.Find("BlastBoxDynamite").transform.position;
		Assert.True(RunUntil(() => GameObject.Find("BlastBoxExplosion(Clone)") != null));
		Assert.Equal(dynamiteEnd, GameObject.Find("BlastBoxExplosion(Clone)").transform.position);
		Engine.Step();
		Assert.True(GameObject.Find("BlastBoxDynamite") == null);
		Assert.True(spark == null);
		Assert.True(near == null);
		Assert.False(far == null);

		Assert.True(RunUntil(() => GameObject.Find("DynamiteExplosion(Clone)") != null, 1f));
		Assert.True(GameObject.Find("Dynamite") == null);
		Engine.Step();
		Assert.True(far == null);
		Engine.Run(4f);
		Assert.True(Constants.isLevelCompleted);
	}

	// As the start prints them ("level effects:"), on the balloon level 6 (modes that count
	// "left/total"; 8 arrows, kill 1): its help closed as a player does, a flyer shot. The kill pops
	// up its score and, the last zombie down with arrows left, the bonus banner (once, though the
	// target text is updated again); seconds later both are gone.
	[Fact]
	public void ScorePopupAndBonusBannerShownThenRemoved()
	{
		Engine.Reset();
		PlayerPrefs.DeleteAll();
		Scene.Build();
		Scene.Start("6");
		Engine.Run(0.5f);
		Scene.Tap(Scene.UIScreenPoint(Scene.BoostScreen.transform.FindChild("ExtraScreens/btn-letsrock").position));
		Engine.Run(4f);
		Scene.Tap(Scene.LevelScreenPoint(UIManager.UIinstance.FlowStack.Peek().transform.FindChild("btn-taptocontinue").position));
		Engine.Run(9f);
		Scene.Tap(Scene.UIScreenPoint(GameObject.Find("GamePlayHUD").transform.FindChild("PowerContainer/InGamePowerArrows/SlowDown/Power-Bg-Box").position));
		Engine.Step();

		Transform bow = GameObject.Find("Bow").transform;
		for (int tries = 0; tries < 40 && !Effects().Contains("BonusAnimation 1"); tries++)
		{
			Transform chest = Aim.FlyerChest();
			if (chest == null) { Engine.Run(0.5f); continue; }
			Vector3 before = chest.position;
			Engine.Step();
			ShootAt(bow, chest, (chest.position - before) * 60f);
			RunUntil(() => Effects().Contains("BonusAnimation 1"), 2f);
		}
		ReadFullLevel.UpdateTargetText();
		Assert.Contains("ScoreAnimation 1 BonusAnimation 1", Effects());
		Engine.Run(1.1f);
		Assert.Contains("ScoreAnimation 0 BonusAnimation 1", Effects());
		Engine.Run(3.5f);
		Assert.Contains("ScoreAnimation 0 BonusAnimation 0", Effects());
	}

	// The state's "level effects:" line.
	static string Effects()
	{
		return Scene.State().Split('\n').Single(line => line.StartsWith("level effects:"));
	}

	// The red bomb: touching a zombie it blows up at once (545) and kills it; hit by an arrow
	// (555) it counts 3, 2, 1 in its label, then blows up, killing the zombie behind the wall.
	[Fact]
	public void RedBombBlowsAtOnceOnAZombieElseAfterItsCountdown()
	{
		StartLevel("71");
		Assert.Single(Zombies());
		Assert.Single(Object.FindObjectsOfType<RedBombScript>());
		GameObject zombie = Zombies()[0];
		RedBombScript bomb = Object.FindObjectOfType<RedBombScript>();
		TextMesh timer = bomb.transform.GetChild(0).GetComponent<TextMesh>();
		int score = Constants.LevelScore;

		ShootFlat();
		Assert.True(RunUntil(() => timer.text == "3", 1f));
		Assert.True(Constants.LevelScore - score == 555);
		Engine.Run(1.05f);
		Assert.Equal("2", timer.text);
		Engine.Run(1f);
		Assert.Equal("1", timer.text);
		Assert.False(zombie == null);
		Assert.True(RunUntil(() => GameObject.Find("RedBombExplosion(Clone)") != null, 1.1f));
		Engine.Step();
		Assert.True(bomb == null);
		Assert.True(zombie == null);
	}

	// The eye switch: an arrow leaving it opens every door (its arms swing 135 degrees over 2 s,
	// 333 points); the next one closes them. A glass pane shatters when an arrow goes into it.
	[Fact]
	public void EyeSwitchTogglesTheDoorsAndAnArrowShattersGlass()
	{
		StartLevel("72");
		Transform arm = GameObject.FindGameObjectsWithTag("Door")[0].transform.FindChild("DoorUpShoulder");

		ShootFlat();
		Assert.True(RunUntil(() => Constants.LevelScore > 0, 1f));
		Assert.Equal(333, Constants.LevelScore);
		Assert.True(EyeScript.isDoorOpen);
		Engine.Run(2.5f);
		Assert.Equal(135f, arm.localEulerAngles.z, 1);

		ShootFlat();
		Assert.True(RunUntil(() => !EyeScript.isDoorOpen, 1f));
		Engine.Run(2.5f);
		Assert.True(Mathf.DeltaAngle(0f, arm.localEulerAngles.z) < 1f);

		GameObject glass = GameObject.Find("Glass");
		int score = Constants.LevelScore;
		Vector3 bow = GameObject.Find("Bow").transform.position;
		Scene.Drag(Scene.LevelScreenPoint(bow), Scene.LevelScreenPoint(bow + new Vector3(-2.5f, -2.5f, 0f)));
		Assert.True(RunUntil(() => glass == null, 1f));
		Assert.InRange(Constants.LevelScore - score, 50, 74);
		Assert.NotNull(GameObject.Find("GlassBreak(Clone)"));
	}

	// What moves bodies, each by its own rule, on bodies falling at the level's start: the
	// spring pad throws a box back up (5 units/s, 97 points) and squashes; the fan's wind holds a
	// box up; the conveyor belt carries a ball at 1 unit/s; the trampoline throws a zombie up at
	// twice its strength (4, its y rotation, which is then cleared). They start moving 0.3 s after
	// Let's Rock, within StartLevel's last second.
	[Fact]
	public void SpringFanConveyorAndTrampolineMoveBodies()
	{
		StartLevel("73", 0f);
		Assert.True(RunUntil(() => GameObject.Find("Trampoline") != null, 1f));
		Rigidbody box = GameObject.Find("WoodenBox").rigidbody;
		Transform metal = GameObject.Find("MetalBox").transform, ball = GameObject.Find("RollingBall").transform;
		Transform trampoline = GameObject.Find("Trampoline").transform;
		GameObject zombie = Zombies().OrderBy(z => Mathf.Abs(z.transform.position.x - trampoline.position.x)).First();
		Transform springTop = GameObject.Find("Spring-Top").transform;

		float zombieStart = -1.45f, zombieTop = zombieStart, boxUp = 0f, metalLowest = 10f, springLowest = 0f;
		float ballStart = ball.position.x;
		for (int i = 0; i < 90; i++)
		{
			Engine.Step();
			if (zombie != null)
				zombieTop = Mathf.Max(zombieTop, zombie.transform.position.y);
			boxUp = Mathf.Max(boxUp, box.velocity.y);
			metalLowest = Mathf.Min(metalLowest, metal.position.y);
			springLowest = Mathf.Min(springLowest, springTop.localPosition.y);
		}
		// Thrown at 8 units/s from where the level puts it (y -1.45), it rises 8 * 8 / (2 * 9.81) = 3.26.
		Assert.InRange(zombieTop - zombieStart, 3.1f, 3.4f);
		Assert.Equal(0f, trampoline.eulerAngles.y);
		Assert.True(boxUp > 4f && boxUp <= 5f);
		Assert.True(Constants.LevelScore >= 97);
		Assert.True(springLowest < -0.3f);
		Assert.True(metalLowest > 0f);
		Assert.Equal(1.5f, ball.position.x - ballStart, 1);
	}

	// An arrow hit on a prop scores the prop's points once: on the StoneCircle 83 (one popup),
	// with the arrow's own 177 for hitting stone. The arrow goes on into the Moai, which opens its
	// mouth and spits acid for 2 s (251).
	[Fact]
	public void ArrowHitOnAStoneScoresOnceThenTheMoaiSpitsAcid()
	{
		StartLevel("74");
		MoaiScript moai = Object.FindObjectOfType<MoaiScript>();
		ParticleSystem acid = moai.transform.FindChild("MoaiAcid").GetComponent<ParticleSystem>();
		tk2dSpriteAnimator mouth = moai.GetComponent<tk2dSpriteAnimator>();

		ShootFlat();
		Assert.True(RunUntil(() => Constants.LevelScore > 0, 1f));
		Assert.Equal(177 + 83, Constants.LevelScore);
		GameObject[] popups = Object.FindObjectsOfType<tk2dTextMesh>().Where(t => t.transform.parent.name == "ScoreAnimation(Clone)").Select(t => t.gameObject).ToArray();
		Assert.Single(popups);
		Assert.Equal("83", popups[0].GetComponent<tk2dTextMesh>().text);

		Assert.True(RunUntil(() => Constants.LevelScore > 260, 0.5f));
		Assert.Equal(260 + 251, Constants.LevelScore);
		Assert.True(acid.isPlaying);
		Assert.True(mouth.IsPlaying("MoaiAnimation1"));
		Engine.Run(2.05f);
		Assert.False(acid.isPlaying);
		Assert.True(mouth.IsPlaying("MoaiAnimation2"));
	}

	// The fixed scoring props (level 75), each hit by a normal arrow from the start: the wood
	// stick holds the arrow (73; the arrow becomes its child, its script and body gone); the
	// spinning eye scores 47 and the arrow falls off; the skull scores 71. A skull flagged by a y
	// rotation bobs 0.9 up from where it stood, its rotation cleared.
	[Fact]
	public void WoodStickHoldsTheArrowAndTheEyeAndSkullScoreArrowHits()
	{
		StartLevel("75");
		WoodStickScript stick = Object.FindObjectOfType<WoodStickScript>();
		Transform bobbing = Object.FindObjectsOfType<SkullWithHandScript>().Select(k => k.transform).First(k => k.position.x > 5f);
		Assert.Equal(0f, bobbing.eulerAngles.y);
		int score = Constants.LevelScore;

		ShootFlat();
		Assert.True(RunUntil(() => Constants.LevelScore > score, 1f));
		Assert.Equal(73, Constants.LevelScore - score);
		Assert.Equal(1, stick.transform.childCount);
		Transform arrow = stick.transform.GetChild(0);
		Assert.Null(arrow.GetComponent<ArrowScript>());
		Assert.Null(arrow.rigidbody);
		Engine.Run(1f);

		score = Constants.LevelScore;
		Shoot(45f);
		Assert.True(RunUntil(() => Constants.LevelScore > score, 1.5f));
		Assert.Equal(47, Constants.LevelScore - score);
		Engine.Run(1.5f);

		score = Constants.LevelScore;
		Shoot(30f);
		Assert.True(RunUntil(() => Constants.LevelScore > score, 1.5f));
		Assert.Equal(71, Constants.LevelScore - score);

		// Up over 1 s and down over 1 s, each leg after the 2 s delay.
		float top = bobbing.position.y;
		for (int i = 0; i < 360; i++)
		{
			Engine.Step();
			top = Mathf.Max(top, bobbing.position.y);
		}
		Assert.Equal(4.9f, top, 1);
	}

	// The static/dynamic switch and the weights (level 76): a Ton10 tilted 10 degrees on x is made
	// static (kinematic, tilt cleared) and stays in the air; the untilted box above it falls onto
	// it and the weight scores 33; an arrow hitting the weight only clangs. After the last arrow
	// the box at rest counts as stopped: the rescue offer comes within seconds, not at the 10 s
	// fallback.
	[Fact]
	public void TiltedWeightStaysStaticScoresWhatLandsOnItAndClangsForArrows()
	{
		StartLevel("76");
		Transform weight = Object.FindObjectOfType<PlayMetalSoundCollision>().transform;
		Transform box = GameObject.Find("WoodenBox").transform;
		Assert.True(weight.rigidbody.isKinematic);
		Assert.Equal(0f, weight.eulerAngles.x);
		Assert.Equal(-1f, weight.position.y, 2);
		Assert.False(box.rigidbody.isKinematic);
		Assert.Equal(0f, box.position.y, 1);
		Assert.Equal(33, Constants.LevelScore);

		Assert.False(weight.audio.isPlaying);
		Shoot(10f);
		Assert.True(RunUntil(() => weight.audio.isPlaying, 1.5f));
		Engine.Step();
		Assert.Equal(33, Constants.LevelScore);

		// No free arrow from the wheel's draw: the next shot is the last.
		PlayerPrefs.DeleteKey("FreeArrow");
		Engine.Run(3f);
		Shoot(10f);
		Assert.True(RunUntil(() => Scene.TopScreen() != null && Scene.TopScreen().name == "RescueScreen-Arrow", 7f));
	}

	// A drill arrow (level 77) goes through the wood stick: the stick is gone, the arrow flies on,
	// and the wood-break particle left there plays its first or second clip, then the third.
	[Fact]
	public void DrillArrowGoesThroughWoodAndTheBreakSoundsPlay()
	{
		StartLevel("77");
		GameObject stick = Object.FindObjectOfType<WoodStickScript>().gameObject;
		ShootFlat();
		Assert.True(RunUntil(() => stick == null, 1f));
		ArrowScript arrow = Object.FindObjectOfType<ArrowScript>();
		Assert.Equal("DrillArrow", arrow.tag);
		Assert.Equal(12f, arrow.rigidbody.velocity.x, 1);
		Assert.Equal(0, Constants.LevelScore);

		PlayWoodBreakSound wood = Object.FindObjectOfType<PlayWoodBreakSound>();
		Engine.Step();
		Assert.True(wood.audio.isPlaying);
		Assert.Contains(wood.audio.clip.name, new[] { "woodbreak-1", "woodbreak-2" });
		Engine.Run(1.05f);
		Assert.True(wood.audio.isPlaying);
		Assert.Equal("woodbreak-3", wood.audio.clip.name);
	}
}
