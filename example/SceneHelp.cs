using UnityEngine;

/// <summary>
/// The picture help screens that HelpManager pushes from Resources "Help/HelpDialog-N"
/// on its help levels, and the pool entries their demos spawn. Each screen is one root (its script,
/// an AudioSource) at z -9, in front of the HUD, holding what its script looks up: the demo bow
/// "Bow/Back/Arrow" (a kinematic body, no collider, so the demo shot touches nothing), "Text" with
/// the message as child 0, "Arrow/txt-instruction" (the arrow's name), the zombies the demo kills
/// (plain sprites: the kills are timed, not hit) and "btn-helpok" (hidden until the script shows it;
/// a tap on it through the UI camera closes the screen). Level 17's HelpDialog-8 is the modes' part's
/// (SceneModes.cs); the instruction dialogs (HelpInstruction, HelpPowerInstruction) are the modes'
/// part's too. Also the level objects of the help levels: level 55's angel unicorn, level 4's
/// moving hand and level 25's switch; and a "help:" state line (the dialog on top, its message,
/// where its button is on the screen).
/// </summary>
public static partial class Scene
{
	static readonly bool helpAdded = AddBuilder(BuildHelp) && AddStateLine(HelpState);

	// The instruction dialog on top (HelpInstruction / HelpPowerInstruction): its message, the play
	// speed under it and where its tap-to-continue is on the screen (its lower edge, as the Main
	// Camera sees it).
	static string HelpState()
	{
		GameObject top = TopScreen();
		DialogueManager dialog = top != null && top.activeSelf ? top.GetComponent<DialogueManager>() : null;
		string line = "help: showing " + HelpManager.isShowingHelp + ", time scale " + Time.timeScale;
		GameObject bow = GameObject.Find("Bow");
		if (bow != null)
			line += ", bow at " + bow.transform.eulerAngles.z.ToString("0") + " deg (fixed " + HelpManager.isFixBowAngle + ")";
		if (top != null && top.activeSelf && top.transform.FindChild("Text/txt-message") != null)
		{
			// A picture help: its message, its arrow's label, the demo's corpses and its OK (on the UI camera).
			Transform text = top.transform.FindChild("Text/txt-message");
			line += ", " + top.name + " " + text.GetComponent<LocaleText>().textId + " \"" + text.GetComponent<TextMesh>().text.Replace("\n", " ") + "\"";
			Transform label = top.transform.FindChild("Arrow/txt-instruction");
			if (label != null)
				line += ", arrow \"" + label.GetComponent<TextMesh>().text + "\"";
			int corpses = 0;
			foreach (Transform t in top.transform)
				if (t.name.StartsWith("HelpScreenZombie"))
					corpses++;
			line += ", demo corpses " + corpses;
			Transform ok = top.transform.FindChild("btn-helpok");
			if (ok != null && ok.gameObject.activeSelf)
			{
				Vector3 p = UIManager.UIinstance.UICamera.WorldToScreenPoint(ok.position);
				line += ", OK at " + Mathf.RoundToInt(p.x) + "," + Mathf.RoundToInt(p.y);
			}
		}
		GameObject hud = GameObject.Find("GamePlayHUD");
		if (hud != null)
		{
			// Level 5's pulsing HUD parts and level 8's trajectory power (the tap that closes its hint).
			line += ", bag 1 scale " + hud.transform.FindChild("ArrowContainer/ArrowBag1").localScale.x.ToString("0.00")
				+ ", score board scale " + hud.transform.FindChild("ScoreBoard/ScoreBoard").localScale.x.ToString("0.00");
			Transform trajectory = hud.transform.FindChild("PowerContainer/InGamePowerArrows/Trajectory/Power-Bg-Box");
			if (Constants.CURRENT_LEVEL == 8 && trajectory != null)
			{
				Vector3 p = UIManager.UIinstance.UICamera.WorldToScreenPoint(trajectory.position);
				line += ", trajectory power at " + Mathf.RoundToInt(p.x) + "," + Mathf.RoundToInt(p.y) + " (active " + Constants.isTrajectoryPowerActive + ")";
			}
		}
		if (dialog == null)
			return line;
		Transform message = top.transform.FindChild("txt-message");
		line += ", " + top.name + " " + message.GetComponent<LocaleText>().textId + " \"" + message.GetComponent<TextMesh>().text.Replace("\n", " ") + "\"";
		Transform power = top.transform.FindChild("Power/txt-name");
		if (power != null && !string.IsNullOrEmpty(power.GetComponent<LocaleText>().textId))
			line += ", power " + power.GetComponent<LocaleText>().textId;
		Transform hand = top.transform.FindChild("Hand");
		if (hand != null && hand.gameObject.activeSelf)
			line += ", hand at (" + hand.position.x.ToString("0.0") + "," + hand.position.y.ToString("0.0") + ")";
		Transform button = top.transform.FindChild("btn-taptocontinue");
		if (button.gameObject.activeSelf)
		{
			Vector3 p = Camera.main.WorldToScreenPoint(button.position - new Vector3(0f, 0.35f * top.transform.localScale.y, 0f));
			line += ", tap-to-continue at " + Mathf.RoundToInt(p.x) + "," + Mathf.RoundToInt(p.y);
		}
		return line;
	}

	// Where btn-helpok sits on every screen (local to the screen, which is at the origin).
	public static readonly Vector3 HelpOkAt = new Vector3(6f, -3.5f, 0f);

	static void BuildHelp()
	{
		BuildHelpPoolEntries();

		// Level 1: the normal arrow's kill, looped; its close opens the aim hint (HelpManager stage 1),
		// whose guide dots are "Prefabs/HelpTrajectory".
		GameObject normal = PictureHelp(1);
		s_HelpLevel_1 normalHelp = normal.AddComponent<s_HelpLevel_1>();
		normalHelp.Zombie = HelpZombie(normal, "Zombie", 3f, -1f);
		Sprite(Child(normal.transform.FindChild("Bow").gameObject, "Hand", 0f, -1.5f, -0.1f)).gameObject.AddComponent<tk2dSpriteAnimator>();
		// The dots run along the line's local -x (HelpManager turns it to 193 and 215 degrees: the
		// shots of -165 and -145 degrees' aim, up to the right).
		GameObject aim = Prefab("Prefabs/HelpTrajectory", 0, 0, 0);
		Child(aim, "Back", 0.4f, 0.164f);
		HelpTrajectoryLine(aim);

		// Level 9: the saw arrow through a zombie, a wooden stick and a second zombie.
		GameObject saw = PictureHelp(11);
		s_HelpLevel_11 sawHelp = saw.AddComponent<s_HelpLevel_11>();
		sawHelp.Zombie2 = HelpZombie(saw, "Zombie2", 0f, -1f);
		sawHelp.WoodStick = HelpZombie(saw, "WoodStick", 1.5f, -1f);
		sawHelp.WoodBox = HelpZombie(saw, "WoodBox", 1.5f, -2f);
		sawHelp.Zombie1 = HelpZombie(saw, "Zombie1", 3f, -1f);

		// Levels 3 and 12: the triple shot splits into Arrow-1..3 and kills two zombies.
		GameObject triple = PictureHelp(2);
		s_HelpLevel_2 tripleScript = triple.AddComponent<s_HelpLevel_2>();
		tripleScript.Zombie1 = HelpZombie(triple, "Zombie1", 2f, -1f);
		tripleScript.Zombie2 = HelpZombie(triple, "Zombie2", 4f, 1f);
		Sprite(Child(triple, "Hand", 0.5f, -0.5f)).gameObject.AddComponent<tk2dSpriteAnimator>();
		GameObject split = Child(triple, "TrippleShotArrows");
		for (int i = 1; i <= 3; i++)
			HelpArrow(split, "Arrow-" + i).SetActive(false);

		// Level 20, stage 0: the laser's straight shot through a shape; the demo bow has its own aim dots.
		GameObject laser = PictureHelp(3);
		s_HelpLevel_3 laserHelp = laser.AddComponent<s_HelpLevel_3>();
		laserHelp.Zombie1 = HelpZombie(laser, "Zombie1", 1f, -1f);
		laserHelp.Zombie2 = HelpZombie(laser, "Zombie2", 4f, -1f);
		HelpShape(laser, "Shape");
		HelpTrajectoryLine(laser.transform.FindChild("Bow").gameObject);

		// Level 40: the rocket (tap) arrow's shot along its own aim dots kills a zombie and sticks in it.
		GameObject rocket = PictureHelp(4);
		s_HelpLevel_4 rocketHelp = rocket.AddComponent<s_HelpLevel_4>();
		rocketHelp.Zombie = HelpZombie(rocket, "Zombie", 3f, -1f);
		HelpTrajectoryLine(rocket.transform.FindChild("Bow").gameObject);

		// Level 27: the homing missile flies to the zombie; its OK leads to the missile button's hint.
		GameObject missile = PictureHelp(5);
		s_HelpLevel_5 missileHelp = missile.AddComponent<s_HelpLevel_5>();
		missileHelp.Zombie = HelpZombie(missile, "Zombie", 3f, -1f);
		// A hit by an arrow (s_HelpZombieScript) also swaps it for a corpse; the screen's
		// DestroyZombie(GameObject) takes the corpse away.
		Box(missileHelp.Zombie.gameObject, 0.8f, 1.6f, 0.5f, true);
		missileHelp.Zombie.gameObject.AddComponent<s_HelpZombieScript>();
		GameObject hand = Child(missile, "Hand", -4.35f, 2f);
		Sprite(hand);
		hand.AddComponent<Animation>();
		GameObject homing = Child(missile, "HomingMissile", -5f, 1.5f);
		Sprite(homing);
		homing.AddComponent<s_HomingMissileHelp>();

		// Level 20, stage 1: the poison arrow stops in the air and its smoke kills three zombies.
		GameObject poison = PictureHelp(6);
		s_HelpLevel_6 poisonHelp = poison.AddComponent<s_HelpLevel_6>();
		poisonHelp.Zombie1 = HelpZombie(poison, "Zombie1", 1f, -1f);
		poisonHelp.Zombie2 = HelpZombie(poison, "Zombie2", 2.5f, -1f);
		poisonHelp.Zombie3 = HelpZombie(poison, "Zombie3", 4f, -1f);
		HelpShape(poison, "Shape");

		// Level 30: the bouncy arrow.
		GameObject bouncy = PictureHelp(7);
		s_HelpLevel_7 bouncyHelp = bouncy.AddComponent<s_HelpLevel_7>();
		bouncyHelp.Zombie = HelpZombie(bouncy, "Zombie", 3f, -1f);
		// Its demo turns the arrow's collider off at the end of each flight and on again.
		Box(bouncy.transform.FindChild("Bow/Back/Arrow").gameObject, 0.15f, 0.8f);
		HelpShape(bouncy, "Shape");

		// Level 15: the ghost zombies.
		GameObject ghost = PictureHelp(9);
		s_HelpLevel_9 ghostHelp = ghost.AddComponent<s_HelpLevel_9>();
		ghostHelp.Zombie1 = HelpZombie(ghost, "Zombie1", 1f, 1f);
		ghostHelp.Zombie2 = HelpZombie(ghost, "Zombie2", 3f, 2.45f);
		ghostHelp.Zombie3 = HelpZombie(ghost, "Zombie3", 4f, -1f);

		// Level 55: the angel unicorn flies in, is shot and leaves an extra arrow; closing the screen
		// sends the level's own unicorn.
		GameObject unicorn = PictureHelp(10);
		s_HelpLevel_10 unicornHelp = unicorn.AddComponent<s_HelpLevel_10>();
		Sprite(Child(unicorn, "AngelUnicorn", 10f, 1.85f, -0.02f));
		GameObject extra = Child(unicorn, "ExtraArrow");
		Sprite(extra);
		extra.SetActive(false);
		unicornHelp.extraArrow = extra.transform;

		BuildAngelUnicorn();

		// "Prefabs/Switch" (level 25): the switch its hint points at (src has no script for it: a plain
		// target an arrow can hit).
		if (!(Resources.Load("Prefabs/Switch") as GameObject).GetComponent<tk2dSprite>())
		{
			GameObject lever = Prefab("Prefabs/Switch", 0, 0, 0);
			Sprite(lever);
			Box(lever, 0.6f, 0.6f, 1f);
		}

		// "Prefabs/MovingHand" (level 4): a spinning hand an arrow scores on (MovingHandScript); its
		// tilt in the level file would set a slide.
		GameObject movingHand = Prefab("Prefabs/MovingHand", 0, 0, 0);
		movingHand.AddComponent<MovingHandScript>();
		Sprite(movingHand);
		Box(movingHand, 0.8f, 0.8f, 1f);
	}

	/// <summary>
	/// "Prefabs/AngelUnicorn" (level 55; made only when no other part registered it): the level
	/// object holds the flying body, which iTween moves across, with the unicorn (UnicornScript, an
	/// arrow's trigger, its "UnicornParticle") under it. On level 55 it waits for the help's close.
	/// </summary>
	static void BuildAngelUnicorn()
	{
		GameObject registered = Resources.Load("Prefabs/AngelUnicorn") as GameObject;
		if (registered != null && registered.transform.childCount > 0)
			return;
		GameObject holder = Prefab("Prefabs/AngelUnicorn", 0, 0, 0);
		GameObject body = Child(holder, "UnicornBody");
		GameObject unicorn = Child(body, "AngelUnicorn");
		UnicornScript script = unicorn.AddComponent<UnicornScript>();
		script.a_angelunicorn = Clip("angelunicorn");
		script.a_zombieunicorn = Clip("zombieunicorn");
		Sprite(unicorn);
		Audio(unicorn);
		Box(unicorn, 1.6f, 1.2f, 1f, true);
		unicorn.AddComponent<Rigidbody>().isKinematic = true;
		Child(unicorn, "UnicornParticle", -0.75f, -1f, -0.5f);
	}

	// The effects the demos spawn from the pool "Objects" (added only when no other part did).
	static void BuildHelpPoolEntries()
	{
		// The corpse that replaces a demo zombie; the demo arrows are parented to it.
		if (!PoolPrefabs.ContainsKey("HelpScreenZombie"))
			Sprite(Pool("HelpScreenZombie"));
		foreach (string effect in new[] { "GhostDieParticle", "AngelUnicornDestroy" })
			if (!PoolPrefabs.ContainsKey(effect))
				Pool(effect);
		// The saw demo (level 9) plays the wood blast's sound.
		if (!PoolPrefabs.ContainsKey("WoodBlastParticle"))
			Pool("WoodBlastParticle");
		if (PoolPrefabs["WoodBlastParticle"].GetComponent<AudioSource>() == null)
			Audio(PoolPrefabs["WoodBlastParticle"].gameObject);
		// The demos' blasts and poison cloud ("ArrowDetonator", "PoisonSmoke") are the gameplay
		// ones, made by the zombies' part (SceneZombies.cs).
	}

	/// <summary>
	/// "Help/HelpDialog-n": the parts every picture help looks up (see the class comment).
	/// </summary>
	static GameObject PictureHelp(int n)
	{
		GameObject screen = Backdrop(Prefab("Help/HelpDialog-" + n, 0, 0, -9f));
		Audio(screen);
		GameObject bow = Child(screen, "Bow", -4f, -1.5f);
		Sprite(bow);
		GameObject back = Child(bow, "Back", 0f, -0.25f);
		Sprite(back);
		GameObject arrow = HelpArrow(back, "Arrow");
		arrow.transform.localPosition = new Vector3(0f, 1f, 0f);

		GameObject text = Child(screen, "Text", 0f, 3.5f);
		GameObject message = Child(text, "txt-message");
		LocaleLabel(message);
		message.AddComponent<WrapTextMesh>();
		LocaleLabel(Child(Child(screen, "Arrow", -5f, 2.5f), "txt-instruction"));

		GameObject ok = Child(screen, "btn-helpok", HelpOkAt.x, HelpOkAt.y);
		Box(ok, 1.5f, 0.8f);
		Sprite(ok);
		ok.SetActive(false);
		return screen;
	}

	// A demo arrow: a sprite on a kinematic body, with no collider.
	static GameObject HelpArrow(GameObject parent, string name)
	{
		GameObject arrow = Child(parent, name);
		Sprite(arrow);
		arrow.AddComponent<Rigidbody>().isKinematic = true;
		return arrow;
	}

	static Transform HelpZombie(GameObject screen, string name, float x, float y)
	{
		GameObject zombie = Child(screen, name, x, y, -0.01f);
		Sprite(zombie);
		return zombie.transform;
	}

	// "Obstacles/<name>": the demo's terrain shape, rebuilt by the screen's Start.
	static void HelpShape(GameObject screen, string name)
	{
		GameObject shape = Child(Path(screen, "Obstacles"), name, 1f, -2f);
		shape.AddComponent<Ferr2DT_PathTerrain>();
	}

	// The demo bow's own aim dots (like the gameplay bow's).
	static void HelpTrajectoryLine(GameObject bow)
	{
		GameObject line = Child(bow, "TrajectoryLine", 0f, 0.15f);
		TrajectorySimulation trajectory = line.AddComponent<TrajectorySimulation>();
		trajectory.point = bow.transform.FindChild("Back");
		for (int i = 1; i <= 16; i++)
		{
			GameObject dot = Child(line, "Dot" + i);
			Sprite(dot);
			dot.AddComponent<tk2dSpriteAnimator>();
		}
	}
}
