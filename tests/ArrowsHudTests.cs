using System.Linq;
using UnityEngine;
using Xunit;

// The arrows and the HUD through the start: levels 41 to 49, played from the boost screen.
public class ArrowsHudTests
{
	// A fresh save with the given fields ("gd_" keys as GameDataManager keeps them), the scene
	// built, the level's boost screen spun and Let's Rock tapped.
	static GameObject Play(string level, params (string key, int value)[] save)
	{
		Engine.Reset();
		PlayerPrefs.DeleteAll();
		foreach (var s in save)
		{
			if (s.key == "gold" || s.key == "note")
				GameDataManager.SetGameDataField(s.key, s.value.ToString());
			else
				PlayerPrefs.SetInt("gd_" + s.key, s.value);
		}
		Scene.Build();
		Scene.Start(level);
		Engine.Run(0.5f);
		Scene.Rock();
		return GameObject.Find("GamePlayRootObject");
	}

	static Transform Hud(string path)
	{
		return GameObject.Find("GamePlayHUD").transform.FindChild(path);
	}

	static void TapHud(string path)
	{
		Scene.Tap(Scene.UIScreenPoint(Hud(path).position));
	}

	// Trajectory paid from its count (48 dots, a cooldown bar), the laser arrow from gold
	// (put on the bow), the missile with neither (the shop opens on it), then, the shop closed, the
	// pause screen.
	[Fact]
	public void PowersPaidFromCountThenGoldElseShop_PauseOpens()
	{
		Play("41", ("arrow_Trajectory_status", 1), ("arrow_Trajectory_count", 1), ("arrow_LaserArrow_status", 1), ("arrow_HomingMissile_status", 1), ("gold", 10));

		TapHud("PowerContainer/InGamePowerArrows/Trajectory/Power-Bg-Box");
		Assert.True(Constants.isTrajectoryPowerActive);
		Assert.Equal(0, Constants.trajectoryCnt);
		Assert.NotNull(Hud("PowerContainer/InGamePowerArrows/Trajectory/CoolDownBar(Clone)") ?? Hud("PowerContainer/InGamePowerArrows/Trajectory/CoolDownBar"));
		Assert.Equal(48, GameObject.Find("Bow").transform.FindChild("TrajectoryLine").GetComponent<TrajectorySimulation>().segmentCount);
		Engine.Run(0.3f);

		TapHud("PowerContainer/InGamePowerArrows/LaserArrow/Power-Bg-Box");
		Assert.Equal(0, Constants.gold);
		Assert.Equal("0", GameDataManager.GetGameDataField("gold"));
		Assert.Contains(GameObject.Find("Bow").transform.FindChild("Back").Cast<Transform>(), t => t.tag == "LaserArrow");
		Engine.Run(0.3f);

		string opened = MenusTests.Logged(() => TapHud("PowerContainer/InGamePowerArrows/HomingMissile/Power-Bg-Box"));
		Assert.Contains("InGameShop: open on HomingMissile (sku 7)", opened);
		GameObject shop = Scene.TopScreen();
		Assert.NotNull(shop.GetComponent<InGameShop>());
		Assert.True(GameObject.Find("Bow").activeSelf);
		Engine.Run(0.3f);
		// The shop takes the taps on the HUD behind it until it is closed.
		TapHud("btn-pause");
		Assert.Same(shop, Scene.TopScreen());
		UIManager.UIinstance.OnCloseButtonPressed();
		Engine.Run(0.3f);

		TapHud("btn-pause");
		Engine.Run(0.5f);
		Assert.Equal("Pause-Screen-RState", Scene.TopScreen().name);
		Assert.Equal(850 + 750, Constants.LevelScore);
	}

	// The missile takes the bow's place, turns toward the finger, flies into the first
	// zombie and blows it up (+1000 for the power, +750 for the blast), and the bow comes back.
	[Fact]
	public void HomingMissileFollowsTheDragExplodesScoresBowBack()
	{
		Play("41", ("arrow_HomingMissile_status", 1), ("arrow_HomingMissile_count", 1));
		GameObject bow = GameObject.Find("Bow");
		TapHud("PowerContainer/InGamePowerArrows/HomingMissile/Power-Bg-Box");
		HomingMissileScript missile = Object.FindObjectOfType(typeof(HomingMissileScript)) as HomingMissileScript;
		Assert.NotNull(missile);
		Assert.False(bow.activeSelf);
		Assert.Equal(0, Constants.homingMissileCnt);

		Vector2 zombie = Scene.LevelScreenPoint(new Vector3(3f, -2f, -5f));
		Scene.Drag(zombie + new Vector2(0f, 40f), zombie, 0.5f);
		Engine.Run(2f);
		Assert.True(missile == null);
		Assert.Equal(1, Constants.no_of_zombies);
		Assert.True(bow.activeSelf);
		Assert.True(Constants.LevelScore >= 1750);
	}

	// Pinching in from the intro's full zoom steps down to the minimum and no further;
	// a drag then pans the camera (and the background) but not past the drag limit; pinching out
	// goes back to the maximum. The intro's 0.2 steps end a float hair under 8 + 0.2 (8.2), so
	// each end is reached within one 0.25 pinch step.
	[Fact]
	public void PinchZoomsWithinMinMaxAndDragPansWithinLimits()
	{
		Play("41");
		Camera main = Camera.main;
		Assert.InRange(main.orthographicSize, Constants.CameraMaxZoom, Constants.CameraMaxZoom + 0.25f);
		// One pinch step in leaves the view a hair short of full zoom, so a drag pans it no more
		// than that hair.
		Scene.Pinch(new Vector2(380f, 320f), new Vector2(580f, 320f), -10f, 1f / 60f);
		Scene.Drag(new Vector2(900f, 320f), new Vector2(60f, 320f), 1f);
		Assert.InRange(main.transform.position.x, -0.2f, 0.2f);
		Scene.Pinch(new Vector2(380f, 320f), new Vector2(580f, 320f), -90f, 1f);
		float min = main.orthographicSize;
		Assert.InRange(min, Constants.CameraMinZoom - 0.25f, Constants.CameraMinZoom);
		Scene.Pinch(new Vector2(280f, 320f), new Vector2(680f, 320f), -150f, 0.5f);
		Assert.Equal(min, main.orthographicSize);

		Transform bg = GameObject.Find("BackgroundCamera").transform.FindChild("Backgrounds").GetChild(0).FindChild("bg-1");
		float bgX = bg.position.x;
		Scene.Drag(new Vector2(900f, 320f), new Vector2(60f, 320f), 1f);
		Assert.True(main.transform.position.x > 0.5f);
		Assert.True(main.transform.position.x < Constants.xDragLimit);
		Assert.NotEqual(bgX, bg.position.x);
		Scene.Drag(new Vector2(900f, 320f), new Vector2(60f, 320f), 1f);
		Scene.Drag(new Vector2(900f, 320f), new Vector2(60f, 320f), 1f);
		Assert.True(main.transform.position.x < Constants.xDragLimit);

		Assert.True(main.transform.position.x > 4f);

		Scene.Pinch(new Vector2(430f, 320f), new Vector2(530f, 320f), 300f, 2f);
		Assert.InRange(main.orthographicSize, Constants.CameraMaxZoom, Constants.CameraMaxZoom + 0.25f);
	}

	// Drags from the bow (-8,-2) as the player aims: the same flat shot every level 44-48 is laid out for.
	static void Shoot()
	{
		Vector2 bow = Scene.LevelScreenPoint(new Vector3(-8f, -2f, -5f));
		Scene.Drag(bow, bow + new Vector2(-100f, -36f), 0.5f);
	}

	static int Count(string name)
	{
		return Object.FindObjectsOfType(typeof(Transform)).Count(t => t.name == name || t.name == name + "(Clone)");
	}

	// Where a type's rule differs: the drill bores through the wooden box into the zombie
	// behind it (level 44); the triple shot's second press splits it into three arrows 2.5 apart
	// in vertical speed, fanned at zombies at three heights (46); the magnet turns a normal arrow back before the zombies
	// behind it (48).
	[Fact]
	public void DrillBoresWood_TripleShotSplitsInThree_MagnetTurnsArrowBack()
	{
		Play("44");
		Shoot();
		Engine.Run(1.5f);
		Assert.Equal(0, Count("WoodenBox"));
		Assert.Equal(1, Count("WoodBlastParticle"));
		Assert.Equal(0, Constants.no_of_zombies);

		Play("46");
		Shoot();
		Engine.Run(0.15f);
		Scene.Tap(new Vector2(480f, 500f));
		float[] vy = Object.FindObjectsOfType<ArrowScript>().Where(a => a.name == "TrippleArrows(Clone)")
			.Select(a => a.rigidbody.velocity.y).OrderBy(v => v).ToArray();
		Assert.Equal(3, vy.Length);
		Assert.InRange(vy[1] - vy[0], 2.4f, 2.6f);
		Assert.InRange(vy[2] - vy[1], 2.4f, 2.6f);
		Engine.Run(1.5f);
		Assert.True(Constants.no_of_zombies < 3);

		Play("48");
		Shoot();
		Engine.Run(0.6f);
		ArrowScript normal = Object.FindObjectsOfType<ArrowScript>().First(a => a.tag == "NormalArrow" && a.rigidbody.velocity != Vector3.zero);
		Engine.Run(0.6f);
		Assert.True(normal.rigidbody.velocity.x < 0f, "vx " + normal.rigidbody.velocity.x);
		Assert.Equal(2, Constants.no_of_zombies);
	}

	// Bounce: on level 47 the bounce arrow, shot flat at the wall (p_Shape1, layer 13),
	// turns back off it instead of sticking in it.
	[Fact]
	public void BounceArrowTurnsBackOffTheWall()
	{
		Play("47");
		ArrowScript bounce = null;
		for (int i = 0; i < 4 && bounce == null; i++)
		{
			Scene.Play("drag:160,240:60,204");
			bounce = Object.FindObjectsOfType<ArrowScript>().FirstOrDefault(a => a.tag == "BounceArrow" && a.transform.parent.name == "GamePlayRootObject");
			if (bounce == null)
				Engine.Run(0.6f);
		}
		Engine.Run(1f);
		Assert.True(bounce.isArrowBounce);
		Assert.NotNull(bounce.rigidbody);
		Assert.True(bounce.rigidbody.velocity.x < 0f && bounce.transform.position.x < -1f, "at " + bounce.transform.position);
	}

	// On balloon level 6 (normal and triple-shot arrows in the bag), tapping the second
	// bag slot makes the triple shot the current arrow.
	[Fact]
	public void TappingABagSlotMakesItsTypeCurrent()
	{
		Play("6");
		Assert.Equal("NormalArrow", ReadFullLevel.CurrentArrow);
		TapHud("ArrowContainer/ArrowBag2");
		Assert.Equal("TrippleShotArrow", ReadFullLevel.CurrentArrow);
		Assert.Equal(1, ReadFullLevel.selectedArrowIndex);
	}

	// Free slot: a free arrow a spin of the wheel left pending fills the free slot; tapping it puts that arrow on the bow and clears the pending reward.
	[Fact]
	public void FreeSlotLoadsThePendingFreeArrow()
	{
		// The wooden wheel's draw is random (four of its nine segments are arrows): play the level
		// again until a spin leaves one.
		PlayerPrefs.DeleteAll();
		for (int i = 0; i < 15 && !PlayerPrefs.GetString("FreeArrow").Contains("Arrow"); i++)
			Play("41", ("arrow_TrippleShotArrow_status", 1), ("arrow_BounceArrow_status", 1), ("arrow_TapArrow_status", 1), ("arrow_NormalArrow_status", 1));
		string pending = PlayerPrefs.GetString("FreeArrow");
		Assert.Contains("Arrow", pending);
		Assert.True(Hud("FreeSlot").gameObject.activeSelf);

		TapHud("FreeSlot");
		Assert.False(Hud("FreeSlot").gameObject.activeSelf);
		Assert.Equal(string.Empty, PlayerPrefs.GetString("FreeArrow"));
		Assert.Contains(GameObject.Find("Bow").transform.FindChild("Back").Cast<Transform>(), t => t.tag == pending);
	}

	// An arrow that hits the angel unicorn flying over level 49 gives the bow an extra
	// arrow (+300, one more arrow in the bag, its slot shown).
	[Fact]
	public void ShootingTheAngelUnicornAddsAnArrow()
	{
		Play("49");
		Assert.Equal(1, Constants.no_of_zombies);
		Assert.NotNull(GameObject.Find("AngelUnicorn"));
		Transform unicorn = ((UnicornScript)Object.FindObjectOfType(typeof(UnicornScript))).transform;
		while (unicorn.position.x < -2.7f)
			Engine.Step();
		Vector2 bow = Scene.LevelScreenPoint(new Vector3(-8f, -2f, -5f));
		Scene.Drag(bow, bow + new Vector2(-100f, -90f), 0.5f);
		Engine.Run(2f);
		Assert.True(unicorn == null);
		Assert.Equal(300, Constants.LevelScore);
		Assert.Equal(2, Constants.total_no_of_arrows);
		Assert.Equal(2, Constants.ArrowTags.Count);
		Assert.True(Hud("ArrowContainer/ArrowBag3/Arrow3").gameObject.activeSelf);
	}

	// Unlock at its level: level 27 from a fresh save unlocks the homing missile
	// (GamePlayHUD.CheckForUnlock): its saved status becomes 1 and its HUD button is live (no lock,
	// "∞" on this level, tappable), while the laser arrow (level 20's) stays locked.
	[Fact]
	public void HomingMissileUnlocksOnLevel27()
	{
		Play("27");
		Assert.Equal(1, GameDataManager.GetArrowStatus("HomingMissile"));
		Transform missile = Hud("PowerContainer/InGamePowerArrows/HomingMissile/Power-Bg-Box");
		Assert.True(missile.collider.enabled);
		Assert.False(missile.FindChild("img-locked").gameObject.activeSelf);
		Assert.Equal("∞", missile.FindChild("ArrowCount/txt-value").GetComponent<TextMesh>().text);

		Assert.Equal(0, GameDataManager.GetArrowStatus("LaserArrow"));
		Transform laser = Hud("PowerContainer/InGamePowerArrows/LaserArrow/Power-Bg-Box");
		Assert.False(laser.collider.enabled);
		Assert.True(laser.FindChild("img-locked").gameObject.activeSelf);
	}
}
