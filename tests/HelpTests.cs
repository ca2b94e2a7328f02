using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// From the start: the help HelpManager opens on a help level, its demo, its OK button, and
// the next step it names.
public class HelpTests : IDisposable
{
	static readonly Vector2 LetsRock = new Vector2(800, 64);

	readonly string oldPrefs = Engine.PrefsPath;
	readonly string prefs = Path.Combine(Path.GetTempPath(), "helptests-" + Guid.NewGuid().ToString("N") + ".txt");

	public HelpTests()
	{
		Engine.PrefsPath = prefs;
		PlayerPrefs.DeleteAll();
		Constants.energy = Constants.FULL_ENERGY;
		Constants.CurrentCharacter = "Granny";
	}

	public void Dispose()
	{
		Engine.PrefsPath = oldPrefs;
		File.Delete(prefs);
	}

	// Let's Rock on the level's boost screen; the intro runs and HelpManager pushes the help.
	static GameObject PlayToHelp(string level)
	{
		Scene.Build();
		Scene.Start(level);
		Engine.Run(0.5f);
		// From level 14 a shared spin waits on the boost screen: Let's Rock is on once it is spun
		// (a free spin keeps it off: spin again).
		Transform spin = Scene.BoostScreen.transform.FindChild("SpinObject");
		Collider letsRock = Scene.BoostScreen.transform.FindChild("ExtraScreens/btn-letsrock").collider;
		for (int i = 0; i < 5 && !letsRock.enabled; i++)
		{
			Tap(spin.FindChild("WoodenSpin/spin-top-part/btn-spin"));
			Engine.Run(8f);
		}
		Scene.Tap(LetsRock);
		Engine.Run(2f);
		return Scene.TopScreen();
	}

	static void Tap(Transform button)
	{
		Scene.Tap(Scene.UIScreenPoint(button.position));
	}

	static void TapOk(GameObject help)
	{
		Tap(help.transform.FindChild("btn-helpok"));
		Engine.Run(0.5f);
	}

	static int Count(string name)
	{
		return UnityEngine.Object.FindObjectsOfType<Transform>().Count(t => t.name.StartsWith(name));
	}

	// Level 3: the triple-shot picture help is shown and holds the bow; its demo kills both
	// zombies; OK shows after 3 s and closes it; the level's instruction stage is then 1.
	[Fact]
	public void Level3_PictureHelpShownDemoRunsOkClosesIt()
	{
		GameObject help = PlayToHelp("3");
		Assert.Equal("HelpDialog-2", help.name);
		Assert.True(HelpManager.isPictureHelp && HelpManager.isShowingHelp);
		Assert.Equal("Inst_3_1", help.transform.FindChild("Text/txt-message").GetComponent<LocaleText>().textId);
		Assert.False(help.transform.FindChild("btn-helpok").gameObject.activeSelf);

		Engine.Run(3f);
		Assert.True(help.transform.FindChild("btn-helpok").gameObject.activeSelf);
		Assert.False(help.transform.FindChild("Zombie1").gameObject.activeSelf);
		Assert.Equal(2, Count("HelpScreenZombie"));

		TapOk(help);
		Assert.True(help == null);
		Assert.Null(Scene.TopScreen());
		Assert.False(HelpManager.isPictureHelp || HelpManager.isShowingHelp);
		Assert.Equal(1, PlayerPrefs.GetInt("LevelInstruction"));
		Assert.Equal(-5.1f, TrajectorySimulation.trajectoryZpos);
	}

	// Level 1: the picture help's OK opens the aim hint (the hand's clip loops, the overlay lets the
	// bow be drawn); the aimed shot kills the first zombie and opens the power hint with its guide
	// line; the second kill closes it and the level is won.
	[Fact]
	public void Level1_TutorialStagesFollowThePlayersShots()
	{
		GameObject help = PlayToHelp("1");
		Assert.Equal("HelpDialog-1", help.name);
		Engine.Run(3f);
		TapOk(help);
		GameObject aim = Scene.TopScreen();
		Assert.Equal("Inst_1_1", aim.transform.FindChild("txt-message").GetComponent<LocaleText>().textId);
		Assert.True(aim.transform.FindChild("Hand").GetComponent<tk2dSpriteAnimator>().Playing);
		Assert.False(aim.collider.enabled);

		Scene.Drag(new Vector2(160, 240), new Vector2(46, 201));
		Engine.Run(2f);
		Assert.True(aim == null);
		Assert.Equal(1, Constants.no_of_zombies);
		GameObject power = Scene.TopScreen();
		Assert.Equal("Inst_1_2", power.transform.FindChild("txt-message").GetComponent<LocaleText>().textId);
		Assert.True(power.transform.FindChild("HelpLine").gameObject.activeSelf);

		Scene.Drag(new Vector2(160, 240), new Vector2(56, 164));
		Engine.Run(5f);
		Assert.True(power == null);
		Assert.Equal("completed", Scene.Result());
		Assert.Equal(3, PlayerPrefs.GetInt("LevelInstruction"));
	}

	// Level 3, after its picture help: the triple shot pauses play under the hint; a tap on the hint
	// hides it, resumes play and splits the arrow (the level's instruction stage is then 2).
	[Fact]
	public void Level3_TripleShotHintTapOnItSplitsTheArrow()
	{
		GameObject help = PlayToHelp("3");
		Engine.Run(3f);
		TapOk(help);
		Scene.Drag(new Vector2(160, 240), new Vector2(46, 203));
		Engine.Run(0.5f);
		GameObject hint = Scene.TopScreen();
		Assert.Equal("Inst_3_2", hint.transform.FindChild("txt-message").GetComponent<LocaleText>().textId);
		Assert.Equal(0f, Time.timeScale);

		Scene.Tap(Scene.LevelScreenPoint(hint.transform.position));
		Engine.Step();
		Assert.False(hint.activeSelf);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(2, PlayerPrefs.GetInt("LevelInstruction"));
	}

	// Level 12 (balloon): the same screen holds back the balloon zombies; its close starts them.
	[Fact]
	public void Level12_ClosingTheHelpStartsTheBalloonZombies()
	{
		GameObject help = PlayToHelp("12");
		Assert.Equal("HelpDialog-2", help.name);
		Engine.Run(4f);
		Assert.Empty(GameObject.FindGameObjectsWithTag("FlyingZombie"));

		TapOk(help);
		Engine.Run(2f);
		Assert.NotEmpty(GameObject.FindGameObjectsWithTag("FlyingZombie"));
	}

	// Level 27: the homing missile of the demo reaches the zombie, which becomes a corpse; closing
	// the screen opens the next help it names, the hint at the HUD's missile button.
	[Fact]
	public void Level27_MissileDemoKillsAndOkLeadsToTheMissileButtonHint()
	{
		GameObject help = PlayToHelp("27");
		Assert.Equal("HelpDialog-5", help.name);
		Engine.Run(3.5f);
		Assert.False(help.transform.FindChild("Zombie").gameObject.activeSelf);
		Assert.False(help.transform.FindChild("HomingMissile").gameObject.activeSelf);

		TapOk(help);
		Assert.True(help == null);
		GameObject hint = Scene.TopScreen();
		Assert.Equal("HelpInstruction", hint.name);
		Assert.Equal("Inst_27_2", hint.transform.FindChild("txt-message").GetComponent<LocaleText>().textId);
		Assert.True(HelpManager.isShowingHelp);
	}

	// Level 55: the angel unicorn of the level waits while the help is up; its close sends it
	// across the screen.
	[Fact]
	public void Level55_ClosingTheHelpSendsTheAngelUnicorn()
	{
		GameObject help = PlayToHelp("55");
		Assert.Equal("HelpDialog-10", help.name);
		Transform body = UnityEngine.Object.FindObjectOfType<UnicornScript>().transform.parent;
		Engine.Run(3.5f);
		Assert.Equal(0f, body.position.x);

		TapOk(help);
		float x = body.position.x;
		Engine.Run(2f);
		Assert.True(x < -5f && body.position.x > x, x + " then " + body.position.x);
	}

	// s_HelpZombieScript on the missile screen's zombie: a drill arrow passes; any other arrow
	// turns it into a corpse holding the arrow, which the screen removes 2 s later.
	[Fact]
	public void HelpZombie_ArrowMakesACorpseDrillArrowPasses()
	{
		Scene.Build();
		GameObject help = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Help/HelpDialog-5"));
		Engine.Step();
		Transform zombie = help.transform.FindChild("Zombie");

		GameObject drill = Arrow("DrillArrow", zombie.position);
		Engine.Step();
		Assert.True(zombie.gameObject.activeSelf);
		UnityEngine.Object.Destroy(drill);
		Engine.Step();

		GameObject arrow = Arrow("NormalArrow", zombie.position);
		Engine.Step();
		Assert.False(zombie.gameObject.activeSelf);
		Transform corpse = arrow.transform.parent;
		Assert.StartsWith("HelpScreenZombie", corpse.name);
		Assert.Same(help.transform, corpse.parent);
		Engine.Run(2.1f);
		Assert.True(corpse == null);
	}

	static GameObject Arrow(string tag, Vector3 at)
	{
		GameObject arrow = new GameObject(tag);
		arrow.tag = tag;
		arrow.transform.position = at;
		arrow.AddComponent<Rigidbody>().isKinematic = true;
		arrow.AddComponent<BoxCollider>().size = new Vector3(0.2f, 0.8f, 0.5f);
		return arrow;
	}

	// Level 2: a dialogue help (DialogueManager) instead of a picture: it pauses play and points at
	// the zombie count; its tap-to-continue (a tap through the Main Camera) hides it and play resumes.
	// Level 9's first win: the characters popup (s_HelpLevel_12) runs DJ's bomb arrow demo (its two
	// zombies blown up), which hands over to Harry's saw arrow demo (its traced line), which hands back.
	[Fact]
	public void Level9_CharactersPopupDemosTakeTurns()
	{
		GameObject help = PlayToHelp("9");
		Engine.Run(4f);
		TapOk(help);
		Scene.Drag(new Vector2(160, 240), new Vector2(46, 203));
		for (int i = 0; i < 100 && (Scene.TopScreen() == null || Scene.TopScreen().name != "CharactersInfoPopup"); i++)
			Engine.Run(0.1f);
		Transform popup = Scene.TopScreen().transform;
		Assert.Equal("CharactersInfoPopup", popup.name);
		Transform bomb = popup.FindChild("BlastArrowHelp");
		Transform saw = popup.FindChild("ShapeCutterArrowHelp");
		Assert.Equal("Inst_9_4", bomb.FindChild("Text/txt-message").GetComponent<LocaleText>().textId);
		Assert.Equal("Inst_9_3", saw.FindChild("Text/txt-message").GetComponent<LocaleText>().textId);

		Engine.Run(2.5f);
		Assert.False(bomb.FindChild("Zombie1").gameObject.activeSelf);
		Assert.Equal(2, bomb.Cast<Transform>().Count(t => t.name.StartsWith("HelpScreenZombie")));
		Assert.Equal(1, Count("ArrowDetonator"));

		Engine.Run(5f);
		Assert.NotNull(saw.FindChild("ArrowLineRenderer"));
		Assert.False(saw.FindChild("Zombie1").gameObject.activeSelf);

		Engine.Run(3.5f);
		Assert.Null(saw.FindChild("ArrowLineRenderer"));
		Assert.True(bomb.FindChild("Zombie1").gameObject.activeSelf);
		Assert.Equal("playing", Scene.Result());
	}

	[Fact]
	public void Level2_DialoguePausesPlayTapToContinueResumes()
	{
		GameObject dialog = PlayToHelp("2");
		Assert.Equal("HelpInstruction", dialog.name);
		Assert.Equal("Inst_2_1", dialog.transform.FindChild("txt-message").GetComponent<LocaleText>().textId);
		Assert.Equal(0f, Time.timeScale);
		Assert.True(HelpManager.isShowingHelp);

		TapToContinue(dialog);
		Assert.False(dialog.activeSelf);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(HelpManager.isShowingHelp);
		Assert.True(Constants.isPinchZoomAvailable && Constants.isDragAvailable);
	}

	// Level 20: after the laser help, the player's laser shot with four arrows left opens the
	// poison help 2 s later, with the bow held at 305 degrees.
	[Fact]
	public void Level20_LaserShotOpensThePoisonHelp()
	{
		GameObject laser = PlayToHelp("20");
		Assert.Equal("HelpDialog-3", laser.name);
		Engine.Run(3.5f);
		TapOk(laser);
		Assert.Null(Scene.TopScreen());

		Scene.Drag(new Vector2(160, 240), new Vector2(46, 203));
		Assert.Equal(4, Constants.total_no_of_arrows);
		Engine.Run(2.5f);
		GameObject poison = Scene.TopScreen();
		Assert.Equal("HelpDialog-6", poison.name);
		Assert.Equal(2, PlayerPrefs.GetInt("LevelInstruction"));
		Assert.True(HelpManager.isFixBowAngle);
		Assert.Equal(305f, GameObject.Find("Bow").transform.eulerAngles.z, 1);
	}

	// Level 4: the spinning hand in the arrow's path scores 67 when the arrow hits it.
	[Fact]
	public void Level4_ArrowOnTheMovingHandScores67()
	{
		Scene.Build();
		Scene.Start("4");
		Engine.Run(0.5f);
		Scene.Tap(LetsRock);
		Engine.Run(2.5f);
		Assert.Equal(0, Constants.LevelScore);

		Scene.Drag(new Vector2(160, 240), new Vector2(46, 203));
		Engine.Run(3f);
		Assert.Equal(67, Constants.LevelScore);
		Assert.Equal(1, Constants.no_of_zombies);
	}

	// Opens the level and passes its boost screen (spinning until Let's Rock lights: the wheel is
	// unseeded); the instruction dialog the level's help pushes is then on top.
	static GameObject PlayToDialog(string level)
	{
		Scene.Build();
		Scene.Start(level);
		Engine.Run(0.5f);
		Scene.Rock();
		return Scene.TopScreen();
	}

	// A tap on the lower edge of the dialog's tap-to-continue, through the Main Camera (the
	// button's middle row is behind the HUD's arrow bags).
	static void TapToContinue(GameObject dialog)
	{
		Transform button = dialog.transform.FindChild("btn-taptocontinue");
		Scene.Tap(Scene.LevelScreenPoint(button.position - new Vector3(0f, 0.35f * dialog.transform.localScale.y, 0f)));
		Engine.Run(0.5f);
	}

	static string Message(GameObject dialog)
	{
		return dialog.transform.FindChild("txt-message").GetComponent<LocaleText>().textId;
	}

	// Level 8: the power hint has no tap-to-continue and does not pause; the tap on the trajectory
	// power it points at closes it and turns the power on free (850 points).
	[Fact]
	public void Level8_TapOnTheTrajectoryPowerClosesItsHint()
	{
		GameObject hint = PlayToDialog("8");
		Assert.Equal("HelpPowerInstruction", hint.name);
		Assert.Equal("Inst_8_1", Message(hint));
		Assert.False(hint.transform.FindChild("btn-taptocontinue").gameObject.activeSelf);
		Assert.Equal(1f, Time.timeScale);

		Tap(GameObject.Find("GamePlayHUD").transform.FindChild("PowerContainer/InGamePowerArrows/Trajectory/Power-Bg-Box"));
		Engine.Run(0.5f);
		Assert.False(hint.activeSelf);
		Assert.False(HelpManager.isShowingHelp);
		Assert.True(Constants.isTrajectoryPowerActive);
		Assert.Equal(850, Constants.LevelScore);
	}

	// Level 5: the hint pauses play while the arrow bag and the score board pulse (on real time);
	// its close stops them at their own size.
	[Fact]
	public void Level5_ClosingTheHintStopsThePulsingHud()
	{
		GameObject hint = PlayToDialog("5");
		Assert.Equal("Inst_5_2", Message(hint));
		Assert.Equal(0f, Time.timeScale);
		Transform hud = GameObject.Find("GamePlayHUD").transform;
		Transform bag = hud.FindChild("ArrowContainer/ArrowBag1");
		Transform board = hud.FindChild("ScoreBoard/ScoreBoard");
		Engine.Run(0.25f);
		Assert.True(bag.localScale.x > 1.01f && board.localScale.x > 1.01f, bag.localScale.x + " " + board.localScale.x);

		TapToContinue(hint);
		Assert.False(hint.activeSelf);
		Assert.Equal(1f, Time.timeScale);
		Engine.Run(0.3f);
		Assert.Equal(Vector3.one, bag.localScale);
		Assert.Equal(Vector3.one, board.localScale);
	}

	// Level 11: no help at the start (only the camera is locked); the first arrow a strong (two-hit)
	// zombie absorbs opens the hint, and after its close a second hit kills it.
	[Fact]
	public void Level11_StrongZombieAbsorbingAnArrowOpensTheHint()
	{
		GameObject top = PlayToDialog("11");
		Assert.Null(top);
		Assert.False(Constants.isPinchZoomAvailable || Constants.isDragAvailable);

		Scene.Drag(new Vector2(160, 240), new Vector2(46, 203));
		Engine.Run(3f);
		GameObject hint = Scene.TopScreen();
		Assert.Equal("Inst_11_1", Message(hint));
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(2, Constants.no_of_zombies);
		Assert.Equal(1, PlayerPrefs.GetInt("LevelInstruction"));

		TapToContinue(hint);
		Assert.False(hint.activeSelf);
		Scene.Drag(new Vector2(160, 240), new Vector2(46, 203));
		Engine.Run(4f);
		Assert.Equal(1, Constants.no_of_zombies);
		Assert.False(hint.activeSelf);
	}

	// Level 45: the hint turns the bow to 20 degrees and holds it there past its close; the shot
	// then flies at that angle and lets the bow go.
	[Fact]
	public void Level45_BowStaysHeldAfterTheHintUntilTheShot()
	{
		GameObject hint = PlayToDialog("45");
		Assert.Equal("Inst_45_1", Message(hint));
		Transform bow = GameObject.Find("Bow").transform;
		Assert.Equal(20f, bow.eulerAngles.z, 1);
		Assert.True(HelpManager.isFixBowAngle);

		TapToContinue(hint);
		Assert.False(hint.activeSelf);
		Assert.True(HelpManager.isFixBowAngle);
		int arrows = Constants.total_no_of_arrows;

		Scene.Drag(new Vector2(160, 240), new Vector2(46, 203));
		Engine.Run(0.5f);
		Assert.Equal(arrows - 1, Constants.total_no_of_arrows);
		Assert.Equal(20f, bow.eulerAngles.z, 1);
		Assert.False(HelpManager.isFixBowAngle);
	}
}
