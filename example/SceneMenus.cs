using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The menus' objects: the daily challenge's manager on the UI root with
/// its screen, the popups the boost screen and the level load push (want more energy, the free
/// boost with its free arrow, the characters popup of level 9), and the app's pause, which the
/// engine sends to every script. Popups no script looks into (FreeEnergyReloaded, FBLoadingbar,
/// SpinFreePowerParticle...) are left to Resources' blank placeholders.
/// </summary>
public static partial class Scene
{
	static readonly bool menusAdded = AddBuilder(BuildMenus) && AddStateLine(MenusState);

	public static GameObject DailyChallengeScreen;

	static void BuildMenus()
	{
		// Lives as long as the UI (its timer and OnApplicationPause), like s_Energy.
		UIRoot.AddComponent<DailyChallanges_Manager>();
		// Found by name when a new challenge starts; off to the side, it has nothing to tap.
		DailyChallengeScreen = Child(UIRoot, "DailyChallange-Screen", 20f, 0f);
		DailyChallengeScreen.AddComponent<s_dailyChallangeScreen>();

		// Pushed by Let's Rock with no energy, in front of the boost screen; SpinManager sets its LastScreenName.
		foreach (string name in new[] { "WantMoreEnergy", "WantMoreEnergy_video" })
			Backdrop(Prefab("UIPrefabs/" + name, 0, 0, -10.6f)).AddComponent<s_WantMoreEnergy>();

		// HelpManager.Start's free boost: the arrow picked and its name.
		GameObject freeBoost = Backdrop(Prefab("UIPrefabs/FreeBoost", 0, 0, -9.6f));
		freeBoost.AddComponent<s_FreeArrow>();
		Sprite(Child(freeBoost, "img-Arrow", 0f, 0.5f));
		LocaleLabel(Child(freeBoost, "txt-arrowName", 0f, -0.5f));
		LocaleLabel(Child(freeBoost, "txt-title", 0f, 2f));

		BuildCharactersPopup();
	}

	/// <summary>
	/// "Help/CharactersInfoPopup" (after the first win of level 9): the two locked heroes, DJ on the
	/// left and Pot on the right, each tapped by its own collider, with its price button below it
	/// (charPrice, holding the labels the purchase reads back). It is also level 9's last help
	/// (s_HelpLevel_12, its music, its "btn-helpok" shown after 3 s): its two demos, DJ's bomb arrow and
	/// Harry's saw arrow, take turns; its OK (or its close) completes the won level.
	/// </summary>
	static void BuildCharactersPopup()
	{
		GameObject popup = Backdrop(Prefab("Help/CharactersInfoPopup", 0, 0, -9.6f));
		popup.AddComponent<s_CharacterSlot>();
		Audio(popup);
		s_HelpLevel_12 help = popup.AddComponent<s_HelpLevel_12>();
		GameObject ok = Child(popup, "btn-helpok", HelpOkAt.x, HelpOkAt.y);
		Box(ok, 1.5f, 0.8f);
		Sprite(ok);
		ok.SetActive(false);

		GameObject blast = ArrowDemo(popup, "BlastArrowHelp", -4f);
		s_BombArrowHelp bomb = blast.AddComponent<s_BombArrowHelp>();
		bomb.Zombie1 = HelpZombie(blast, "Zombie1", 2f, -0.5f);
		bomb.Zombie2 = HelpZombie(blast, "Zombie2", 2.6f, -0.5f);
		help.BlastArrowHelp = blast;

		GameObject cutter = ArrowDemo(popup, "ShapeCutterArrowHelp", 4f);
		HelpShape(cutter, "Shape1");
		HelpShape(cutter, "Shape2");
		s_ShapeCutterArrowHelp saw = cutter.AddComponent<s_ShapeCutterArrowHelp>();
		saw.Zombie1 = HelpZombie(cutter, "Zombie1", 1.5f, -0.5f);
		saw.Zombie2 = HelpZombie(cutter, "Zombie2", 2.6f, -0.5f);
		help.ShapeCutterArrowHelp = cutter;

		GameObject info = Child(popup, "CharactersInfo");
		foreach (string hero in new[] { "DJ", "Pot" })
		{
			GameObject slot = Child(info, "Character-" + hero, hero == "DJ" ? -3f : 3f, 0f);
			Box(slot, 2f, 2.5f);
			Child(slot, "AnimationParent");
			Child(slot, "CharArrow", 0f, 1.6f);
			GameObject character = Child(slot, "Character", 0f, 0f, -0.01f);
			Sprite(character);
			Child(character, "selected-box");
			Child(character, "icon-power", 0.6f, 0.6f);
			GameObject price = Child(character, "charPrice", 0f, -2f, -0.1f);
			Box(price, 1.6f, 0.6f);
			Text(Child(price, "txt-price_fix"), "");
			Text(Child(price, "txt-charprice"), "");
			Text(Child(price, "txt-sku"), "");
		}
	}

	// One of the popup's arrow demos, above the heroes: the demo bow "Bow/Back/Arrow" and the
	// message as "Text"'s child 0 (no colliders: its kills are timed).
	static GameObject ArrowDemo(GameObject popup, string name, float x)
	{
		GameObject demo = Child(popup, name, x, 2.5f, -0.05f);
		GameObject back = Child(Child(demo, "Bow", -1.5f, -0.5f), "Back", 0f, -0.25f);
		HelpArrow(back, "Arrow").transform.localPosition = new Vector3(0f, 1f, 0f);
		GameObject message = Child(Child(demo, "Text", 0f, 1f), "txt-message");
		LocaleLabel(message);
		message.AddComponent<WrapTextMesh>();
		return demo;
	}

	// The wheel's last stop (kept on the boost screen after it is hidden), the pending free arrow,
	// the free-energy step, the daily challenge, the heroes owned and the two free-arrow powers.
	static string MenusState()
	{
		string spin = "none";
		if (BoostScreen != null)
			foreach (Transform tier in BoostScreen.transform.FindChild("SpinObject"))
			{
				Transform wheel = tier.FindChild("SpinWheel");
				if (wheel != null)
					foreach (Transform segment in wheel)
						if (segment.FindChild("selected").gameObject.activeSelf)
							spin = tier.name + " -> " + segment.name;
			}
		List<DailyChallange> dc = DailyChallanges_Manager.mlist_Daily_Challange;
		string heroes = "";
		for (int id = 1; id <= 4; id++)
			if (GameDataManager.GetHeroStatus(id) == 1)
				heroes += (heroes.Length > 0 ? ", " : "") + Heroes[id - 1];
		return "spin: " + spin + "\n"
			+ "free arrow: " + PlayerPrefs.GetString("FreeArrow", "") + "\n"
			+ "free energy step: " + GameDataManager.GetGameDataField("FreeEnergyReloaded") + "\n"
			+ "daily challenge: " + (dc != null && dc.Count > 0 ? dc[0].goalId + " \"" + dc[0].desc + "\" " + dc[0].totalCount + "/" + dc[0].limitCount + " status " + dc[0].status : "none") + "\n"
			+ "heroes: " + heroes + "\n"
			+ "trajectory: " + Constants.trajectoryCnt + ", homing missile: " + Constants.homingMissileCnt;
	}

	/// <summary>
	/// The app sent to the background (true) or back (false): OnApplicationPause to every script,
	/// as the engine does.
	/// </summary>
	public static void ApplicationPause(bool paused)
	{
		HashSet<GameObject> sent = new HashSet<GameObject>();
		foreach (MonoBehaviour found in Object.FindObjectsOfType(typeof(MonoBehaviour)))
		{
			GameObject go = found.gameObject;
			if (sent.Add(go))
				go.SendMessage("OnApplicationPause", paused, SendMessageOptions.DontRequireReceiver);
		}
	}
}
