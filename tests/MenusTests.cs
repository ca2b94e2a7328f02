using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The menus: the boost wheel, energy, the daily challenge, the hero offer, the free
// arrow and boost offer, through the start's scene and the player's taps.
public class MenusTests
{
	static void Fresh()
	{
		Engine.Reset();
		PlayerPrefs.DeleteAll();
	}

	static GameObject Open(string level)
	{
		Scene.Build();
		GameObject boost = Scene.Start(level);
		Engine.Run(0.5f);
		return boost;
	}

	static void Tap(Transform button)
	{
		Scene.Tap(Scene.UIScreenPoint(button.position));
		Engine.Run(0.6f);
	}

	static string Field(string name)
	{
		return GameDataManager.GetGameDataField(name);
	}

	// The shot that kills the zombie at x 3 from the bow at x -8 (levels 1 and 9), after the intro
	// and the level's picture help (closed by its OK, shown after 3 s).
	static void ShootFirstZombie()
	{
		Engine.Run(6f);
		Tap(Scene.TopScreen().transform.FindChild("btn-helpok"));
		Scene.Drag(new Vector2(160, 240), new Vector2(46, 203));
		Engine.Run(6f);
	}

	internal static string Logged(Action run)
	{
		TextWriter old = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try { run(); }
		finally { Console.SetOut(old); }
		return log.ToString();
	}

	// Level 90: the curtain opens the wooden wheel; silver opens the shop without 20 gold
	// and unlocks for 20; golden asks billing, which answers unpaid; a spin stops on a segment drawn
	// from the wheel (free spins spin again on their wheel) and Let's Rock pays it.
	[Fact]
	public void SpinWheel_TiersUnlockAndTheDrawIsPaidAtLetsRock()
	{
		Fresh();
		Transform spin = Open("90").transform.FindChild("SpinObject");
		Engine.Run(1f);
		Assert.Equal("1", Field("WoodenSpin_Status"));
		Transform tiers = spin.FindChild("SpinButtonRoot");

		Tap(tiers.FindChild("btn-SilverSpin"));
		Engine.Run(4f);
		Assert.True(spin.FindChild("SilverSpin").gameObject.activeSelf);
		Assert.False(spin.FindChild("WoodenSpin").gameObject.activeSelf);
		Transform silverSpin = spin.FindChild("SilverSpin/spin-top-part/btn-spin");
		Assert.Contains("UIManager: shop, tab 1", Logged(() => Tap(silverSpin)));
		Assert.Equal("0", Field("SilverSpin_Status"));
		GameDataManager.Update_InAppRewardData("gold", 20);
		Tap(silverSpin);
		Assert.Equal("1", Field("SilverSpin_Status"));
		Assert.Equal(0, Constants.gold);
		Assert.Equal("0", Field("gold"));

		Tap(tiers.FindChild("btn-GoldenSpin"));
		Engine.Run(4f);
		string billing = Logged(() => Tap(spin.FindChild("GoldenSpin/spin-top-part/btn-spin")));
		Assert.Contains("[Billing] purchase of com.example.app.slot01 not paid", billing);
		Assert.Equal("0", Field("GoldenSpin_Status"));

		string tier = "SilverSpin";
		Tap(tiers.FindChild("btn-SilverSpin"));
		Engine.Run(4f);
		string segment;
		while (true)
		{
			Transform wheel = spin.FindChild(tier + "/SpinWheel");
			Tap(spin.FindChild(tier + "/spin-top-part/btn-spin"));
			Engine.Run(3f);
			segment = wheel.Cast<Transform>().Single(s => s.FindChild("selected").gameObject.activeSelf).name;
			// The wheel stops with the drawn segment under the pointer.
			float angle = 360f / wheel.childCount * wheel.FindChild(segment).GetSiblingIndex();
			Assert.True(Mathf.Abs(Mathf.DeltaAngle(wheel.localEulerAngles.z, angle)) < 0.5f, segment + " at " + wheel.localEulerAngles.z);
			if (!segment.StartsWith("Free"))
				break;
			string next = segment == "FreeSpin" ? "WoodenSpin" : segment.Substring(4);
			if (next != tier)
			{
				Tap(tiers.FindChild("btn-" + next));
				Engine.Run(4f);
				tier = next;
			}
		}

		int notes = Constants.note, gold = Constants.gold, laser = Constants.laserArrowCnt, poison = Constants.poisonArrowCnt;
		string amount = spin.FindChild(tier + "/SpinWheel/" + segment + "/txtcount").GetComponent<TextMesh>().text;
		string freeArrow = PlayerPrefs.GetString("FreeArrow");
		Assert.Equal(notes, Constants.note);
		Tap(Scene.BoostScreen.transform.FindChild("ExtraScreens/btn-letsrock"));
		Assert.True(GameObject.Find("GamePlayRootObject") != null);
		if (segment.StartsWith("Bucks"))
			Assert.Equal(notes + int.Parse(amount), Constants.note);
		else if (segment.StartsWith("Gold"))
			Assert.Equal(gold + int.Parse(amount), Constants.gold);
		else if (segment == "Bundle1")
			Assert.Equal(new[] { notes + 100, laser + 1 }, new[] { Constants.note, Constants.laserArrowCnt });
		else if (segment == "Bundle2")
			Assert.Equal(poison + 1, Constants.poisonArrowCnt);
		else if (segment.StartsWith("Nothing"))
			Assert.Equal(new[] { notes, gold }, new[] { Constants.note, Constants.gold });
		else
			Assert.Equal(segment, freeArrow);
	}

	// Level 13 charges energy; with a 1-minute period it refills one per minute, across a
	// pause (the saved clock 2 periods and 10 s back; another pause keeps the 10 s) and a restart
	// (1 more period back), up to full; Let's Rock at full starts a whole period.
	[Fact]
	public void Energy_RefillsPerPeriodAcrossPauseAndRestart()
	{
		Fresh();
		int minutes = Constants.ENERGY_REFILL_TIMER_MINS;
		Constants.ENERGY_REFILL_TIMER_MINS = 1;
		try
		{
			GameDataManager.SetGameDataField("Energy", "2");
			GameObject boost = Open("13");
			Tap(boost.transform.FindChild("ExtraScreens/btn-letsrock"));
			Assert.Equal(1, Constants.energy);
			Engine.Run(60f);
			Assert.Equal(2, Constants.energy);

			Scene.ApplicationPause(true);
			Assert.Equal("2", Field("Energy"));
			PlayerPrefs.SetString("LocalTime", DateTime.Now.AddSeconds(-130).ToBinary().ToString());
			Scene.ApplicationPause(false);
			Assert.Equal(4, Constants.energy);
			Assert.InRange(s_Energy.StartTime, 49f, 51f);
			// Paused and back before the next point: the 10 s already run toward it still count.
			Scene.ApplicationPause(true);
			Scene.ApplicationPause(false);
			Assert.Equal(4, Constants.energy);
			Assert.InRange(s_Energy.StartTime, 49f, 51f);

			Scene.ApplicationPause(true);
			PlayerPrefs.SetString("LocalTime", DateTime.Now.AddSeconds(-70).ToBinary().ToString());
			boost = Open("13");
			Assert.Equal(5, Constants.energy);
			Engine.Run(61f);
			Assert.Equal(5, Constants.energy);

			// Full for 50 s more (the saved clock 50 s back), then Let's Rock: a whole period to
			// the next point, which a pause keeps.
			PlayerPrefs.SetString("LocalTime", DateTime.Now.AddSeconds(-50).ToBinary().ToString());
			Tap(boost.transform.FindChild("ExtraScreens/btn-letsrock"));
			Assert.Equal(4, Constants.energy);
			Scene.ApplicationPause(true);
			Scene.ApplicationPause(false);
			Assert.Equal(4, Constants.energy);
			Assert.InRange(s_Energy.StartTime, 59f, 60f);
		}
		finally
		{
			Constants.ENERGY_REFILL_TIMER_MINS = minutes;
		}
	}

	// No energy: the first Let's Rock offers the free energy reload; the second, online,
	// the free energy for signing in, which a player not signed in doesn't get: the
	// want-more-energy popup follows.
	[Fact]
	public void Energy_EmptyLetsRockStepsThroughTheFreeEnergyOffers()
	{
		Fresh();
		GameDataManager.SetGameDataField("Energy", "0");
		GameObject boost = Open("13");
		Transform letsRock = boost.transform.FindChild("ExtraScreens/btn-letsrock");

		Tap(letsRock);
		Assert.Equal("FreeEnergyReloaded", Scene.TopScreen().name);
		Assert.Equal("1", Field("FreeEnergyReloaded"));
		UIManager.UIinstance.OnCloseButtonPressed();

		Assert.Contains("not signed in, no energy given", Logged(() => Tap(letsRock)));
		Assert.Equal("3", Field("FreeEnergyReloaded"));
		Assert.Equal("WantMoreEnergy", Scene.TopScreen().name);
		Assert.Equal("BoostScreen", Scene.TopScreen().GetComponent<s_WantMoreEnergy>().LastScreenName);
		Assert.Equal(0, Constants.energy);
		Assert.True(GameObject.Find("GamePlayRootObject") == null);
	}

	// The challenge starts with the game for the slot of the highest level, a kill in level
	// 1 counts, reaching the count pays the reward, the pause saves it, and a day later (the saved
	// stamp passed while paused) the next challenge starts, its time running down once.
	[Fact]
	public void DailyChallenge_StartsCountsCompletesAndRenews()
	{
		Fresh();
		GameObject boost = Open("1");
		DailyChallange challenge = DailyChallanges_Manager.mlist_Daily_Challange.Single();
		Assert.Equal(new[] { 1, 1, 0, 10, 1 }, new[] { DailyChallanges_Manager.Current_Slot, challenge.goalId, challenge.totalCount, challenge.limitCount, challenge.status });
		Assert.InRange(DailyChallanges_Manager.StartTime, 86390f, 86400f);
		Assert.Equal("Kill 10 zombies 0/10", Scene.DailyChallengeScreen.GetComponent<s_dailyChallangeScreen>().txtChallenge);

		Tap(boost.transform.FindChild("ExtraScreens/btn-letsrock"));
		ShootFirstZombie();
		Assert.Equal(1, challenge.totalCount);
		// Nine more kills, as the gameplay scripts report them.
		DailyChallanges_Manager.UpdateDailyChallengeObjectCounter(1, 9);
		Assert.Equal(2, challenge.status);
		Assert.Equal(5, Constants.gold);

		Scene.ApplicationPause(true);
		Assert.Equal(10, PlayerPrefs.GetInt("gd_dc_1_total"));
		Assert.Equal(1, PlayerPrefs.GetInt("gd_dc_1_done"));
		PlayerPrefs.SetString("DC_SavedTimeStamp", DateTime.Now.AddSeconds(-1).ToString());
		Scene.ApplicationPause(false);
		DailyChallange next = DailyChallanges_Manager.mlist_Daily_Challange.Single();
		Assert.Equal(new[] { 45, 0, 1 }, new[] { next.goalId, next.totalCount, next.status });
		Assert.True(DateTime.Parse(Field("DC_SavedTimeStamp")) > DateTime.Now.AddHours(23));
		Assert.Equal(1, PlayerPrefs.GetInt("gd_dc_1_done"));
		// The next challenge's time runs down once: 10 s of play take 10 s off it.
		float left = DailyChallanges_Manager.StartTime;
		Engine.Run(10f);
		Assert.InRange(DailyChallanges_Manager.StartTime, left - 11f, left - 9f);

		// The reward is in the saved game: a new start shows it.
		Engine.Reset();
		Open("1");
		Assert.Equal(5, Constants.gold);
	}

	// The first win of level 9 opens the characters popup with the locked heroes and their
	// prices; a price tap asks billing: unpaid keeps the hero locked, a paid answer unlocks it; the
	// popup's OK then completes the level.
	[Fact]
	public void HeroOffer_AfterFirstWinOfLevel9_AsksBilling()
	{
		Fresh();
		Tap(Open("9").transform.FindChild("ExtraScreens/btn-letsrock"));
		ShootFirstZombie();
		GameObject popup = Scene.TopScreen();
		Assert.Equal("CharactersInfoPopup", popup.name);
		Transform dj = popup.transform.FindChild("CharactersInfo/Character-DJ/Character/charPrice");
		Transform pot = popup.transform.FindChild("CharactersInfo/Character-Pot/Character/charPrice");
		Assert.Equal("$2.99", dj.FindChild("txt-charprice").GetComponent<TextMesh>().text);
		Assert.Equal("hero_pot", pot.FindChild("txt-sku").GetComponent<TextMesh>().text);

		string billing = Logged(() => Tap(dj));
		Assert.Contains("[Billing] purchase of hero_dj not paid", billing);
		Assert.Equal(0, GameDataManager.GetHeroStatus(3));

		InGamePurchaseManager.AnswerPaidForTests(true);
		string unlocked = Logged(() => Tap(dj));
		Assert.Equal(1, GameDataManager.GetHeroStatus(3));
		Assert.False(dj.gameObject.activeSelf);
		Assert.Contains("You unlocked DJ!", unlocked);
		Assert.Equal(0, GameDataManager.GetHeroStatus(4));

		// The popup is also the level's last help: its OK (shown after 3 s) completes the won level.
		Engine.Run(3f);
		Tap(popup.transform.FindChild("btn-helpok"));
		Assert.Equal("LevelComplete", Scene.TopScreen().name);
		Assert.Equal("completed", Scene.Result());
	}

	// Level 13, newest level, no free arrow pending, never cleared, 4 retries: the free
	// boost is pushed and its free arrow (Trajectory while the homing missile is locked) counted;
	// the next load offers nothing more; the interstitial is requested both times.
	[Fact]
	public void FreeBoost_OfferedUnderItsConditions_ElseInterstitial()
	{
		Fresh();
		PlayerPrefs.SetInt("gd_level_13_retry", 4);
		Tap(Open("13").transform.FindChild("ExtraScreens/btn-letsrock"));
		Engine.Run(6f);
		GameObject offer = UIManager.UIinstance.FlowStack.FirstOrDefault(s => s != null && s.name == "FreeBoost");
		Assert.NotNull(offer);
		Assert.Equal("Free Arrow", offer.transform.FindChild("txt-title").GetComponent<TextMesh>().text);
		Assert.Equal(1, Constants.trajectoryCnt);
		Assert.Equal(1, GameDataManager.GetArrowCount("Trajectory"));
		Assert.Equal(new[] { 13 }, SuperSonicController.InterstitialRequests);

		Tap(Open("13").transform.FindChild("ExtraScreens/btn-letsrock"));
		Engine.Run(6f);
		Assert.DoesNotContain(UIManager.UIinstance.FlowStack, s => s != null && s.name == "FreeBoost");
		Assert.Equal(new[] { 13 }, SuperSonicController.InterstitialRequests);
		Assert.Equal(1, Constants.trajectoryCnt);
	}
}
