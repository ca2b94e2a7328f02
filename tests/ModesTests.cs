using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The four other modes, each played from the boost screen of its level.
/// </summary>
public class ModesTests
{
	// The level from the boost screen: Let's Rock, then the intro.
	static void Play(string level)
	{
		Engine.Reset();
		PlayerPrefs.DeleteAll();
		Scene.Build();
		Scene.Start(level);
		Engine.Run(0.5f);
		Scene.Rock();
	}

	// Draws the bow away from the target and lets go: the launch angle whose flight (a normal
	// arrow: 12 cos, 14 sin, gravity; up or down) passes nearest the target, led by the target's velocity.
	// On a moving bow (ship mode) the game aims from the arrow at release to the pointer's world
	// point at the last drag frame (BowScript.OnBowDrag/OnReleaseBow), one frame earlier, so the
	// pull is offset by that frame's move of the bow.
	static void ShootAt(Transform bow, Transform target, Vector3 targetVelocity, Vector3 bowVelocity = default(Vector3))
	{
		Vector3 from = bow.FindChild("Back").position + bowVelocity * (0.2f + 2f / 60f);
		float rad = Aim.Angle(from, target, targetVelocity, -89f) * Mathf.Deg2Rad;
		Vector3 pull = bow.position - new Vector3(Mathf.Cos(rad), Mathf.Sin(rad), 0f) * 2f + bowVelocity / 60f;
		Scene.Drag(Scene.LevelScreenPoint(bow.position), Scene.LevelScreenPoint(pull), 0.2f);
	}

	// The thread's culture, set until disposed.
	sealed class CultureScope : IDisposable
	{
		readonly CultureInfo old = CultureInfo.CurrentCulture;
		public CultureScope(string name) { CultureInfo.CurrentCulture = new CultureInfo(name); }
		public void Dispose() { CultureInfo.CurrentCulture = old; }
	}

	static GameObject Top()
	{
		return UIManager.UIinstance.FlowStack.Peek();
	}

	// Level 6 (BalloonModeLevel-Setup: 2 rising, 1 parachute, 1 bomb, kill 1): its two
	// help dialogs are closed as the player does (tap to continue, then the slow-down power it
	// points at); the flyers come in from the setup's types; one is shot, then the flying bomb's
	// balloon, whose pop is tinted its colour; the level ends when killed plus escaped reaches the
	// total, completed since the one kill asked for was made.
	[Fact]
	public void BalloonWavesEndWhenKilledPlusEscapedReachTheTotal()
	{
		Play("6");
		Assert.Equal(5, Constants.GameMode);
		Assert.Equal(3, Constants.LevelTotalZombies);
		Assert.Equal(8, Constants.total_no_of_arrows);
		GameObject help = Top();
		Assert.Equal("HelpInstruction", help.name);
		Scene.Tap(Scene.LevelScreenPoint(help.transform.FindChild("btn-taptocontinue").position));
		Engine.Run(9f);
		Assert.Equal("HelpPowerInstruction", Top().name);
		Assert.Equal(0f, Time.timeScale);
		Scene.Tap(Scene.UIScreenPoint(GameObject.Find("GamePlayHUD").transform.FindChild("PowerContainer/InGamePowerArrows/SlowDown/Power-Bg-Box").position));
		Engine.Step();
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Constants.isSlowDownBalloonPowerActive);

		Transform bow = GameObject.Find("Bow").transform;
		int kills = 0;
		for (int tries = 0; tries < 40 && kills == 0; tries++)
		{
			Transform chest = Aim.FlyerChest();
			if (chest == null) { Engine.Run(0.5f); continue; }
			Vector3 before = chest.position;
			Engine.Step();
			ShootAt(bow, chest, (chest.position - before) * 60f);
			Engine.Run(2f);
			kills = ReadFullLevel.totalKilledZombie;
		}
		Assert.Equal(1, kills);
		Assert.Equal(0, Constants.no_of_zombies);

		// The flying bomb's balloon, shot as it rises: its pop's particles take the balloon's purple.
		ParticleSystem blast = null;
		for (int tries = 0; tries < 40 && blast == null; tries++)
		{
			GameObject bomb = GameObject.Find("FlyingBomb");
			Transform balloon = bomb == null ? null : bomb.transform.FindChild("Balloon");
			if (balloon == null || balloon.position.y < -5f || balloon.position.y > 2f) { Engine.Run(0.5f); continue; }
			Vector3 before = balloon.position;
			Engine.Step();
			ShootAt(bow, balloon, (balloon.position - before) * 60f);
			Engine.Run(1f);
			blast = GameObject.FindObjectsOfType(typeof(ParticleSystem)).Cast<ParticleSystem>().FirstOrDefault(p => p.name.StartsWith("BalloonBlastParticle") && Mathf.Abs(p.transform.position.x - before.x) < 1f);
		}
		Assert.NotNull(blast);
		Assert.Equal(new Color(0.8f, 0.38f, 0.93f), blast.startColor);

		for (int i = 0; i < 120 && !Constants.isLevelCompleted && !Constants.isLevelFailed; i++)
			Engine.Run(0.5f);
		Assert.Equal(ReadFullLevel.LevelTotalZombies, ReadFullLevel.totalKilledZombie + ReadFullLevel.screenOutZombie);
		Assert.True(Constants.isLevelCompleted);
	}

	// Level 29 (AngelModeLevel-Setup: 1 walker, 2 parachutes, one on screen at a time,
	// path from x 18 to the boy at x -5): the start reads the data and the layout; zombies come in
	// one by one (in the game's shuffled order), a parachute lands at y -2 and walks on to the boy;
	// when the first zombie starts its last leg the help points at the shield, and tapping it
	// shields the boy, whose cloud kills that zombie; the next one arrives after the 10 s shield,
	// beats the boy, and the level fails with zombies left.
	[Fact]
	public void AngelZombiesWalkToTheBoyParachuteLandsShieldKillsBoyBeatenFails()
	{
		using CultureScope german = new CultureScope("de-DE"); // a device whose locale writes decimals with a comma
		Play("29");
		Assert.Equal(4, Constants.GameMode);
		Assert.Equal(8, Constants.total_no_of_arrows);
		Assert.Equal(3, Constants.no_of_zombies);
		Transform boy = GameObject.Find("InnocentBoy").transform;

		// A parachute seen, then its zombie walking on from where it landed (x 3).
		bool parachute = false, landed = false, beaten = false;
		Action watch = () =>
		{
			GameObject[] flying = GameObject.FindGameObjectsWithTag("FlyingZombie");
			parachute |= flying.Length > 0;
			GameObject z = GameObject.Find("ZombieWithoutRagdoll");
			landed |= parachute && flying.Length == 0 && z != null && z.transform.position.x < 2.5f && z.transform.position.y < -3f;
			beaten |= InnocentBoyScript.isZombieBeating;
		};
		Engine.Run(1f);
		Assert.Equal(3, ReadFullLevel.LevelTotalZombies);
		for (int i = 0; i < 120 && Time.timeScale > 0f; i++)
		{
			Engine.Run(0.25f);
			watch();
		}
		Assert.True(GameObject.Find("ZombieWithoutRagdoll").transform.position.x < 0.5f);
		Assert.Equal("HelpPowerInstruction", Top().name);
		Transform sb = GameObject.Find("GamePlayHUD").transform.FindChild("PowerContainer/InGamePowerArrows/Shield/Power-Bg-Box");
		Scene.Tap(Scene.UIScreenPoint(sb.position));
		Engine.Step();
		Assert.Equal(1f, Time.timeScale);
		Assert.Contains(boy.Cast<Transform>(), t => t.GetComponent<InnocentBoyShieldAnimation>() != null);
		Engine.Run(5f);
		Assert.Equal(2, Constants.no_of_zombies);
		Assert.False(beaten);

		for (int i = 0; i < 160 && !Constants.isLevelFailed; i++)
		{
			Engine.Run(0.25f);
			watch();
		}
		Assert.True(landed);
		Assert.True(beaten);
		Assert.True(Constants.isLevelFailed);
		Assert.Equal(2, Constants.no_of_zombies);
	}

	// Level 35 (BottomToTopModeLevel-Setup: 6 normal arrows, kill 2; two screens): its
	// help is closed as the player does; the bow rides the camera up 16 units, then rises off the
	// screen on its own; with zombies left the level fails.
	[Fact]
	public void BottomToTopBowRidesTheCameraThenFailsOffScreen()
	{
		Play("35");
		Assert.Equal(3, Constants.GameMode);
		Assert.Equal(2, Constants.no_of_zombies);
		GameObject help = Top();
		Assert.Equal("HelpInstruction", help.name);
		Scene.Tap(Scene.LevelScreenPoint(help.transform.FindChild("btn-taptocontinue").position));
		Engine.Run(5f);
		Transform bow = GameObject.Find("Bow").transform;
		Assert.Equal("Main Camera", bow.parent.name);
		Assert.True(Camera.main.transform.position.y > 4f);
		Engine.Run(12f);
		Assert.Equal(16f, Camera.main.transform.position.y, 1);
		Assert.Equal("GamePlayRootObject", bow.parent.name);
		for (int i = 0; i < 100 && !Constants.isLevelFailed; i++)
			Engine.Run(0.5f);
		Assert.True(Constants.isLevelFailed);
		Assert.Equal(2, Constants.no_of_zombies);
	}

	// Level 17 (ShipModeLevel-Setup: 6 normal arrows, speed 4, kill 2): its dialog's OK
	// (shown after 3 s) closes it and sets the ship off; the ship's anchor takes the bow, the
	// camera follows the ship along its path; a zombie shot from the moving bow is counted; at the
	// path's end, with a zombie left, the level fails.
	[Fact]
	public void ShipSailsItsPathKillsCountedFailsAtTheEnd()
	{
		using CultureScope german = new CultureScope("de-DE"); // a device whose locale writes decimals with a comma
		Play("17");
		Assert.Equal(2, Constants.GameMode);
		Assert.Equal("HelpDialog-8", Top().name);
		Engine.Run(3f);
		Scene.Tap(Scene.UIScreenPoint(Top().transform.FindChild("btn-helpok").position));
		Engine.Run(0.5f);
		Transform ship = GameObject.Find("ZombieShip").transform;
		Transform bow = GameObject.Find("Bow").transform;
		Assert.True(ReadFullLevel.isBowAttached);
		Assert.Equal("Anchor", bow.parent.name);

		Transform target = GameObject.FindObjectsOfType(typeof(ZombieScript)).Cast<ZombieScript>().Select(z => z.transform).OrderBy(z => z.position.x).First();
		for (int i = 0; i < 40 && target.position.x - bow.position.x > 7f; i++)
			Engine.Run(0.25f);
		Vector3 before = bow.position;
		Engine.Step();
		ShootAt(bow, target.FindChild("Chest"), Vector3.zero, (bow.position - before) * 60f);
		Engine.Run(1.5f);
		Assert.Equal(1, ReadFullLevel.totalKilledZombie);
		Assert.Equal(1, Constants.no_of_zombies);
		Assert.True(ship.position.x > -16f);

		for (int i = 0; i < 120 && !Constants.isLevelFailed; i++)
			Engine.Run(0.5f);
		Assert.True(Constants.isLevelFailed);
		Assert.True(ship.position.x > 36f);
	}
}
