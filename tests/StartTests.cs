using System;
using System.IO;
using UnityEngine;
using Xunit;

// From the start: the example's scene, the boost screen of a shipped level, the
// player's touches. After the intro the Main Camera is at (0,0) with size 8: 40 px a unit, the
// bow of levels 1 and 13 at (-8,-2) is at pixel (160,240).
public class StartTests : IDisposable
{
	static readonly Vector2 LetsRock = new Vector2(800, 64), Bow = new Vector2(160, 240);
	// Drag ends that fire at the first and the second zombie of level 13 (at x 2 and 8).
	static readonly Vector2 AimFirst = new Vector2(46, 203), AimSecond = new Vector2(61, 172), AimAway = new Vector2(260, 240);

	readonly string oldPrefs = Engine.PrefsPath;
	readonly string prefs = Path.Combine(Path.GetTempPath(), "starttests-" + Guid.NewGuid().ToString("N") + ".txt");

	public StartTests()
	{
		Engine.PrefsPath = prefs;
		PlayerPrefs.DeleteAll();
		Constants.energy = Constants.FULL_ENERGY;
		Constants.CurrentCharacter = "Granny";
		Constants.gold = Constants.note = 0;
	}

	public void Dispose()
	{
		Engine.PrefsPath = oldPrefs;
		File.Delete(prefs);
	}

	static void Open(string level)
	{
		Scene.Build();
		Scene.Start(level);
		Engine.Run(0.5f);
	}

	static void Play(string level)
	{
		Open(level);
		Scene.Tap(LetsRock);
		Engine.Run(2f);
	}

	static TextMesh Hud(string path)
	{
		return GameObject.Find("GamePlayRootObject").transform.FindChild("GamePlayHUD/" + path).GetComponent<TextMesh>();
	}

	[Fact]
	public void LetsRockChargesEnergyAndStartsTheLevel()
	{
		Open("13");
		Assert.Equal(Scene.BoostScreenName, Scene.TopScreen().name);

		Scene.Tap(LetsRock);
		Engine.Run(2f);

		Assert.Equal(Constants.FULL_ENERGY - 1, Constants.energy);
		Assert.NotNull(GameObject.Find("GamePlayRootObject"));
		Assert.False(Scene.BoostScreen.activeSelf);
		Assert.Equal(1, Constants.GameMode);
		Assert.Equal("Level - 13", Hud("txtLevel").text);
		Assert.Equal("2", Hud("ScoreBoard/ScoreBoard/txtTarget").text);
	}

	[Fact]
	public void NormalLevelIsLaidOutFromItsXml()
	{
		Play("1");

		Assert.Equal(new Vector3(-8, -2, -5), GameObject.Find("Bow").transform.position);
		Assert.Equal(2, UnityEngine.Object.FindObjectsOfType<ZombieScript>().Length);
		Assert.Equal(2, Constants.no_of_zombies);
		Assert.Equal(3, Constants.ArrowTags.Count);
		Assert.All(Constants.ArrowTags, t => Assert.Equal("NormalArrow", t.tag));
		Transform bag = GameObject.Find("ArrowContainer").transform;
		Assert.True(bag.FindChild("ArrowBag3/Arrow3").gameObject.activeSelf);
		Assert.False(bag.FindChild("ArrowBag4").gameObject.activeSelf);
		Assert.InRange(Camera.main.orthographicSize, 8f, 8.21f);	// the intro zoomed out, 0.2 a step
		Assert.NotNull(UnityEngine.Object.FindObjectOfType<HelpManager>());
		Assert.Equal("HelpDialog-1", Scene.TopScreen().name);	// the tutorial comes first
	}

	[Fact]
	public void DraggingTheBowAimsAndReleasingFires()
	{
		Play("13");
		BowScript bow = UnityEngine.Object.FindObjectOfType<BowScript>();
		Transform firstDot = bow.transform.FindChild("TrajectoryLine").GetChild(0);

		Input.SetTouches(Bow);
		Engine.Step();
		Input.SetTouches(AimFirst);
		Engine.Run(0.2f);
		Vector3 dotAimedRight = firstDot.position;
		Input.SetTouches(AimAway);
		Engine.Run(0.2f);
		Assert.True(dotAimedRight.x > bow.transform.position.x && firstDot.position.x < bow.transform.position.x);

		Input.SetTouches(AimFirst);
		Engine.Step();
		Vector3 from = bow.Arrow.transform.position;
		Input.SetTouches();
		Engine.Step();

		// Away from the finger: 30 and 35 times cos and sin, times 0.4 (one frame of gravity since).
		Vector3 pointer = Camera.main.ScreenToWorldPoint(new Vector3(AimFirst.x, AimFirst.y, 0));
		float angle = Mathf.Atan2(from.y - pointer.y, from.x - pointer.x);
		Vector3 velocity = bow.Arrow.rigidbody.velocity;
		Assert.InRange(velocity.x, 12 * Mathf.Cos(angle) - 0.3f, 12 * Mathf.Cos(angle) + 0.3f);
		Assert.InRange(velocity.y, 14 * Mathf.Sin(angle) - 0.5f, 14 * Mathf.Sin(angle) + 0.3f);
		Assert.Equal(2, Constants.total_no_of_arrows);
		Assert.False(GameObject.Find("ArrowContainer").transform.FindChild("ArrowBag1/Arrow1").gameObject.activeSelf);

		// Drawn again and held for a minute: after the 1 s stretch sound the two thriller clips
		// take turns every 4.5 s, and the last seconds of the hold cost the game no more work
		// (memory it allocates) than the first ones.
		Engine.Run(2f);
		Input.SetTouches(Bow);
		Engine.Step();
		Input.SetTouches(AimAway);
		Engine.Run(3.25f);
		Assert.Same(bow.a_bowthriller1, bow.audio.clip);
		Engine.Run(4.5f);
		Assert.Same(bow.a_bowthriller2, bow.audio.clip);
		long before = GC.GetAllocatedBytesForCurrentThread();
		Engine.Run(9f);
		long first = GC.GetAllocatedBytesForCurrentThread() - before;
		Engine.Run(36f);
		before = GC.GetAllocatedBytesForCurrentThread();
		Engine.Run(9f);
		long last = GC.GetAllocatedBytesForCurrentThread() - before;
		Assert.True(last < 2 * first, first + " bytes, then " + last);
		Input.SetTouches();
		Engine.Step();
		Assert.Equal(1, Constants.total_no_of_arrows);
	}

	[Fact]
	public void AnArrowKillsAZombieAndScores()
	{
		Play("13");

		Scene.Drag(Bow, AimFirst);
		Engine.Run(1.5f);

		Assert.Equal(1, Constants.no_of_zombies);
		Assert.Single(UnityEngine.Object.FindObjectsOfType<ZombieScript>());
		Assert.Single(UnityEngine.Object.FindObjectsOfType<RagdollScript>());
		Assert.True(Constants.LevelScore > 0);
		Assert.Equal(Constants.LevelScore.ToString(), Hud("ScoreBoard/ScoreBoard/txtScore").text);
		Assert.Equal("1", Hud("ScoreBoard/ScoreBoard/txtTarget").text);
	}

	[Fact]
	public void AllKilledWinsOutOfArrowsFails()
	{
		Play("13");
		Scene.Drag(Bow, AimFirst);
		Engine.Run(2f);
		Scene.Drag(Bow, AimSecond);
		Engine.Run(1.5f);
		int kills = Constants.LevelScore;
		Engine.Run(3f);

		Assert.Equal("completed", Scene.Result());
		Assert.Equal("LevelComplete", Scene.TopScreen().name);
		Assert.Equal(kills + 750 + 2500, Constants.LevelScore);	// Granny's bonus, one arrow left

		Play("13");
		for (int i = 0; i < 3; i++)
		{
			Scene.Drag(Bow, AimAway);
			Engine.Run(1f);
		}
		Engine.Run(9f);
		Assert.Equal("RescueScreen-Arrow", Scene.TopScreen().name);

		Scene.Tap(new Vector2(736, 512));		// its btn-close: no rescue
		Engine.Run(1f);
		Assert.Equal("failed", Scene.Result());
		Assert.Equal("LevelFail", Scene.TopScreen().name);
	}
}
