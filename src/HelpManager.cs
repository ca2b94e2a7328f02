/*
 * Shows level-specific tutorial popups and, on some levels, a boost offer when a gameplay scene
 * starts. Start runs as a coroutine. It clears the shared static flags and resets the
 * "LevelInstruction" and "isHomingMissileHelp" preferences to 0, then routes the current level to
 * its help method. Levels that get no help step may be offered a boost screen, and an interstitial
 * is requested whenever the NeedBoost screen is not pushed. Each help method spawns a popup
 * prefab, parents it under this object, pushes it onto the UI stack, then places a pointing hand
 * and localized text. Multi-step levels use "LevelInstruction" as a step counter, so calling the
 * same method again shows its next step.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HelpManager : MonoBehaviour {
	/// <summary>
	/// Static, so other scripts can read it without a reference; Start sets it back to false each
	/// time this component starts.
	/// </summary>
	public static bool isShowingHelp = false;
	/// <summary>
	/// Set true by the level 20 and level 45 steps, which also turn the Bow to a fixed angle; Start
	/// clears it so the lock does not carry into the next level.
	/// </summary>
	public static bool isFixBowAngle = false;
	/// <summary>
	/// Static like the other flags, and cleared by Start at the beginning of every level.
	/// </summary>
	public static bool isPictureHelp = false;
	/// <summary>
	/// Becomes true when Start's switch routes the level to a help step; while true, the boost
	/// offer below is skipped. The empty level 14 case leaves it false.
	/// </summary>
	bool isHelpLevel = false;
	/// <summary>
	/// Holds the "TrajectoryLine" child of the preview created by the second step of
	/// ShowHelpLevel1; that is the only place it is assigned here.
	/// </summary>
	public Transform helpTrajectoryLine;
	/// <summary>
	/// Counts how often the second level 27 step has run on this instance; that step stops
	/// appearing once the count reaches 5.
	/// </summary>
	int helpCount=0;
	
	/// <summary>
	/// Declared as IEnumerator so Unity runs Start as a coroutine, which lets the boost branch wait
	/// before spawning its screen.
	/// </summary>
	IEnumerator Start() {
		// These flags are static and outlive the previous scene, so they are reset before any help
		// step can set them again.
		isFixBowAngle = false;
		isShowingHelp = false;
		isPictureHelp = false;

		// Because the counter is forced to 0 here, every help method called from the switch below
		// takes its first-step branch. Later steps are only reached when the same method is called
		// again after it has advanced the counter.
		PlayerPrefs.SetInt("isHomingMissileHelp", 0);
		PlayerPrefs.SetInt("LevelInstruction", 0);
		// Matches on the level number's string form. Levels without a case, such as 4 or 10, skip
		// the switch and leave isHelpLevel false.
		switch(Constants.CURRENT_LEVEL.ToString()) {
			case "1":
			
				isHelpLevel = true;
				ShowHelpLevel1();
			
			
			break;
			case "2":
			
				isHelpLevel = true;

				ShowHelpLevel2();
			
			
			break;
			case "3":
			
				isHelpLevel = true;
				// StartCoroutine runs DisableCameraZoom up to its first yield. Its zero wait never
				// yields, so pinch zoom and drag are already off when ShowHelpLevel3 builds its
				// popup.
				StartCoroutine("DisableCameraZoom");
				ShowHelpLevel3();
			
			
			break;
			case "5":

				isHelpLevel = true;
				ShowHelpLevel5();
			
			break;
			case "6":

				isHelpLevel = true;
				ShowHelpLevel6();

			break;
			case "8":

				isHelpLevel = true;
				ShowHelpLevel8();

			break;
				case "9":

				isHelpLevel = true;
				ShowHelpLevel9();
				
				
				break;
			case "11":

				isHelpLevel = true;

				// Level 11 only marks a help level and turns off pinch zoom and drag; this case
				// does not call ShowHelpLevel11.
				StartCoroutine("DisableCameraZoom");
				
				
				break;
			case "12":

				isHelpLevel = true;
				ShowHelpLevel12();
				
				
				break;
			case "14":

			// Level 14's case is empty, so the level is not treated as a help level and can still
			// reach the boost check.
			break;
				case "15":

				isHelpLevel = true;
				
				ShowHelpLevel15();
			
				break;
			case "17":

				isHelpLevel = true;
				ShowHelpLevel17();
				
				
				break;
			case "20":

				isHelpLevel = true;
				ShowHelpLevel20();
				
				
				break;

			case "25":
				
				isHelpLevel = true;
				
				ShowHelpLevel25();
				
				
				break;
			
			case "27":
				
				isHelpLevel = true;
				ShowHelpLevel27();
				break;
			
			case "28":
				
				isHelpLevel = true;
				ShowHelpLevel28();
				break;

			case "30":
				
				isHelpLevel = true;
				ShowHelpLevel30();
				break;

			case "35":
				
				isHelpLevel = true;
				
				ShowHelpLevel35();
				break;

			case "37":
				
				isHelpLevel = true;
				ShowHelpLevel37();
				break;

			case "40":
				
				isHelpLevel = true;
				ShowHelpLevel40();
				break;

			case "43":
				
				isHelpLevel = true;
				ShowHelpLevel43();
				break;
			case "45":
				
				isHelpLevel = true;
				
				ShowHelpLevel45();
				break;
			case "51":
				
				isHelpLevel = true;
				ShowHelpLevel51();
				break;
			case "55":
				
				isHelpLevel = true;
				ShowHelpLevel55();
				break;
			case "61":
				
				isHelpLevel = true;
				ShowHelpLevel61();
				break;
			case "65":
				
				isHelpLevel = true;
				ShowHelpLevel65();
				break;
			}
			
			// Stays false unless the NeedBoost screen is pushed. The FreeBoost path also leaves it
			// false, so an interstitial is still requested after that screen.
			bool doShowBoost = false;
			// The offer is only considered on the newest unlocked level above 3, never on level
			// 64, and never when a help step was routed. For example, level 10 as the last
			// unlocked level qualifies; level 5 does not, because it is a help level; replaying
			// level 10 after level 11 is unlocked does not qualify either.
			if(Constants.CURRENT_LEVEL > 3 && Constants.CURRENT_LEVEL != 64 && Constants.CURRENT_LEVEL == Constants.LAST_UNLOCKED_LEVEL && !isHelpLevel)
			{
				// Any stored "FreeArrow" value skips the whole offer; only a missing or empty
				// value continues.
				if(string.IsNullOrEmpty(PlayerPrefs.GetString("FreeArrow", string.Empty)))
				{
					if(SuperSonicController.Instance.IsVideoAvailable(true))
					{
						doShowBoost = true;
						// Game mode 3 waits half a second before the screen appears; every other
						// mode uses a zero wait.
						if(Constants.GameMode == 3)
						{
							yield return new WaitForSeconds(0.5f);
						}
						else
						{
							yield return new WaitForSeconds(0.0f);
						}
						GameObject NeedBoostScreen = UIManager.UIinstance.SpawnObjectFromResource("UIPrefabs", "NeedBoost");
						UIManager.UIinstance.Push(NeedBoostScreen);
					}
					else if(PlayerPrefs.GetInt("watchedvideo", 0) == 0)
					{
						LevelInfo info = GameDataManager.GetLevelData(Constants.CURRENT_LEVEL);
						int TotalRetryCount = GameDataManager.GetLevelTotalRetry(Constants.CURRENT_LEVEL);
						// Only unrated levels (ratings 0) qualify. The retry threshold depends on
						// the level: at least 4 total retries up to level 40, and at least 7 above
						// it. Level 30 with 4 retries gets FreeBoost; level 41 with 6 retries does
						// not.
						if(info.ratings == 0)
						{
							if(TotalRetryCount >= 4 && Constants.CURRENT_LEVEL <= 40)
							{
								PlayerPrefs.SetInt("watchedvideo", 1);
								GameObject FreeBoostScreen = UIManager.UIinstance.SpawnObjectFromResource("UIPrefabs", "FreeBoost");
								UIManager.UIinstance.Push(FreeBoostScreen);
								FreeBoostScreen.GetComponent<s_FreeArrow>().FreeArrow_Slot();
							}
							else if(TotalRetryCount >= 7 && Constants.CURRENT_LEVEL > 40)
							{
								PlayerPrefs.SetInt("watchedvideo", 1);
								GameObject FreeBoostScreen = UIManager.UIinstance.SpawnObjectFromResource("UIPrefabs", "FreeBoost");
								UIManager.UIinstance.Push(FreeBoostScreen);
								FreeBoostScreen.GetComponent<s_FreeArrow>().FreeArrow_Slot();
							}
						}
					}
				}
			}
			// This runs for every help level and for every case where the NeedBoost screen was not
			// pushed.
			if(!doShowBoost)
			{
				SuperSonicController.Instance.isLoadInterstitialAds(Constants.CURRENT_LEVEL);
			}
		}
		
		/// <summary>
		/// Waits on a real-time deadline, which is unaffected by timeScale, and then clears both
		/// Constants flags. With an offset of 0 the loop condition is already false on the first
		/// check, so the flags are cleared without any yield.
		/// </summary>
		IEnumerator DisableCameraZoom()
		{
			float pauseEndTime = Time.realtimeSinceStartup + 0f;
			while(Time.realtimeSinceStartup < pauseEndTime)
			{
				yield return 0;
			}
			Constants.isPinchZoomAvailable = Constants.isDragAvailable = false;
		}
		
		/// <summary>
		/// Uses MonoBehaviour.Invoke, so methodName must exactly match a method on this component,
		/// for example "ShowHelpLevel6". The delay is counted in Unity's scaled game time.
		/// </summary>
		public void RecreateHelp(float time, string methodName)
		{
			Invoke(methodName,time);
		}
		
		/// <summary>
		/// The prefab comes from the "Help" resources folder and must carry s_CharacterSlot;
		/// otherwise GetComponent returns null and the next call throws. The popup is positioned
		/// before it is pushed.
		/// </summary>
		public void ShowCharacterHelp(string prefabName)
		{
			Transform PowerHelpPopUp = UIManager.UIinstance.SpawnObjectFromResource("Help", prefabName).transform;
			PowerHelpPopUp.parent = transform;
			PowerHelpPopUp.GetComponent<s_CharacterSlot>().Set_Character_Position();
			UIManager.UIinstance.Push(PowerHelpPopUp.gameObject);
		}
		
		/// <summary>
		/// Has three steps chosen by "LevelInstruction": 0 shows HelpDialog-1, 1 shows an aiming
		/// demo at the bow, and 2 shows a help line beside the bow. Each step advances the counter
		/// (to 1, 2, then 3), so a fourth call does nothing.
		/// </summary>
		public void ShowHelpLevel1() {
			if(PlayerPrefs.GetInt("LevelInstruction",0) == 0) {
				PlayerPrefs.SetInt("LevelInstruction",1);
				Transform helpdialog = UIManager.UIinstance.SpawnObjectFromResource("Help", "HelpDialog-1").transform;
				helpdialog.parent = transform;
				UIManager.UIinstance.Push(helpdialog.gameObject);
			}
			else if(PlayerPrefs.GetInt("LevelInstruction",0) == 1) {
				PlayerPrefs.SetInt("LevelInstruction",2);
				Transform HelpInstruction = UIManager.UIinstance.SpawnObjectFromResource("UIPrefabs", "HelpInstruction").transform;
				HelpInstruction.parent = transform;
				// The popup's collider is switched off and its tap-to-continue button hidden, so
				// this step has no tap-to-dismiss control of its own.
				HelpInstruction.collider.enabled = false;
				UIManager.UIinstance.Push(HelpInstruction.gameObject);
				HelpInstruction.FindChild("btn-taptocontinue").gameObject.SetActive(false);
				HelpInstruction.GetComponent<DialogueManager>().CreateDialogue(Camera.main.orthographicSize,450,75);
				HelpInstruction.FindChild("txt-message").GetComponent<LocaleText>().SetLocaleTextID("Inst_1_1");
				HelpInstruction.FindChild("txt-message").GetComponent<WrapTextMesh>().Wrap();
				HelpInstruction.position = new Vector3(-5,5,HelpInstruction.position.z);
				
				Transform Bow = transform.FindChild("Bow");
				// The Bow's local angle is set to 285 and the preview is spawned at the bow's
				// position, so the demonstrated aim starts from the bow.
				Bow.localEulerAngles = new Vector3(0,0,285);
				Transform HelpTrajectoryLine = UIManager.UIinstance.SpawnObjectFromResource("Prefabs", "HelpTrajectory").transform;
				// The preview is parented under the popup, so the 193 local angle that follows is
				// measured in the popup's space.
				HelpTrajectoryLine.parent = HelpInstruction;
				HelpTrajectoryLine.position = Bow.position;
				HelpTrajectoryLine.localEulerAngles = new Vector3(0,0,193);
				helpTrajectoryLine = HelpTrajectoryLine.FindChild("TrajectoryLine");
				
				Transform hand = HelpInstruction.FindChild("Hand");
				Vector3 BowPos = Bow.position;
				hand.localEulerAngles = Vector3.zero;
				// The hand sits 1.5 left of and 0.5 below the bow, at z -6.01. For example, a bow
				// at (-8, -3) puts the hand at (-9.5, -3.5, -6.01).
				hand.position = new Vector3(BowPos.x - 1.5f,BowPos.y - 0.5f,-6.01f);
				hand.gameObject.SetActive(true);
				hand.localScale = Vector3.one;
				
				tk2dSpriteAnimator animator = hand.GetComponent<tk2dSpriteAnimator>();
				animator.Play();
				// The clip's wrap mode is set to Loop after Play, so the hand animation keeps
				// repeating instead of stopping after one pass.
				animator.CurrentClip.wrapMode = tk2dSpriteAnimationClip.WrapMode.Loop;
			}
			else if(PlayerPrefs.GetInt("LevelInstruction",0) == 2) {
				PlayerPrefs.SetInt("LevelInstruction",3);
				Transform HelpInstruction = UIManager.UIinstance.SpawnObjectFromResource("UIPrefabs", "HelpInstruction").transform;
				HelpInstruction.parent = transform;
				HelpInstruction.collider.enabled = false;
				UIManager.UIinstance.Push(HelpInstruction.gameObject);
				HelpInstruction.GetComponent<DialogueManager>().CreateDialogue(Camera.main.orthographicSize,550,75);
				HelpInstruction.FindChild("txt-message").GetComponent<LocaleText>().SetLocaleTextID("Inst_1_2");
				// The width is set before Wrap, so the text is wrapped to 12 rather than to the
				// prefab's width.
				HelpInstruction.FindChild("txt-message").GetComponent<WrapTextMesh>().desiredWidthOfMesh = 12;
				HelpInstruction.FindChild("txt-message").GetComponent<WrapTextMesh>().Wrap();
				HelpInstruction.position = new Vector3(1.2f,-1,HelpInstruction.position.z);
				HelpInstruction.FindChild("btn-taptocontinue").gameObject.SetActive(false);
				
				Transform HelpLine = HelpInstruction.FindChild("HelpLine");
				HelpLine.gameObject.SetActive(true);
				Vector3 BowPos = transform.FindChild("Bow").position;
				// The help line goes two units left of the bow at the bow's height and keeps its
				// own z.
				HelpLine.position = new Vector3(BowPos.x -2 ,BowPos.y,HelpLine.position.z);
				
				Transform Bow = transform.FindChild("Bow");
				Transform HelpTrajectoryLine = UIManager.UIinstance.SpawnObjectFromResource("Prefabs", "HelpTrajectory").transform;
				HelpTrajectoryLine.parent = HelpInstruction;
				HelpTrajectoryLine.position = Bow.position;
				// This step reuses the preview from step 1 with a local angle of 215 and stores
				// its line in helpTrajectoryLine again.
				HelpTrajectoryLine.localEulerAngles = new Vector3(0,0,215);
				helpTrajectoryLine = HelpTrajectoryLine.FindChild("TrajectoryLine");
			}
		}
		
		/// <summary>
		/// Repeats a three-second cycle for as long as thumb exists. Each cycle snaps back to the
		/// starting local position, tweens 1.5 left over 1 s, waits 1 s, tweens 1.5 down over 1 s,
		/// then waits 2 s. The waits use scaled time.
		/// </summary>
		IEnumerator AnimateThumbLevel1(Transform thumb) {
			Vector3 initialPos = thumb.localPosition;
			while(true) {
				// Unity's bool conversion becomes false once the thumb object is destroyed, which
				// ends the loop.
				if(thumb) {
					thumb.localPosition = initialPos;
					iTween.MoveTo(thumb.gameObject,iTween.Hash("x",thumb.position.x - 1.5f,"time",1));
					yield return new WaitForSeconds(1);
					iTween.MoveTo(thumb.gameObject,iTween.Hash("y",thumb.position.y - 1.5f,"time",1));
					yield return new WaitForSeconds(2);
				}
				else {
					break;
				}
			}
		}
		
		/// <summary>
		/// StopCoroutine with a string only stops coroutines that were started with StartCoroutine
		/// using that same name string.
		/// </summary>
		public void StopAllCoroutines_Animation() {
			StopCoroutine("AnimateThumbLevel1");
		}
		
		/// <summary>
		/// A single step that points at the zombie icon on the score board and freezes play at the
		/// end with SetTimeScale(0).
		/// </summary>
		public void ShowHelpLevel2() {
			Transform HelpInstruction = UIManager.UIinstance.SpawnObjectFromResource("UIPrefabs", "HelpInstruction").transform;
			HelpInstruction.parent = transform;
			UIManager.UIinstance.Push(HelpInstruction.gameObject);
			HelpInstruction.position = new Vector3(-6,6,-6.5f);
			HelpInstruction.GetComponent<DialogueManager>().CreateDialogue(Camera.main.orthographicSize,600,75);
			
			Transform Hand = HelpInstruction.FindChild("Hand");
			Hand.gameObject.layer = 17;
			// The hand is moved under this object while it is rotated, so its -55 local angle is
			// measured in this object's space. It keeps that world pose when it is moved back
			// under the popup.
			Hand.parent = transform;
			
			Vector3 ZombieIconPos = transform.FindChild("GamePlayHUD/ScoreBoard/ScoreBoard/icon-zombie").position;
			Hand.localEulerAngles = new Vector3(0,0,-55);
			// The hand sits 0.5 right of and 1 below the icon. For example, an icon at (7, 5) puts
			// the hand at (7.5, 4, -0.1).
			Hand.position = new Vector3(ZombieIconPos.x + .5f, ZombieIconPos.y - 1f, -0.1f);
			Hand.gameObject.SetActive(true);
			Hand.localScale = Vector3.one;
			Hand.parent = HelpInstruction;
			// ignoretimescale keeps the bob running after SetTimeScale(0). islocal bobs the hand
			// between its place in the popup and 0.1 below it.
			iTween.MoveTo(Hand.gameObject, iTween.Hash("y", Hand.localPosition.y - 0.1f, "time", 0.5f, "easetype", "linear", "looptype", "pingpong" , "ignoretimescale", true, "islocal", true));
			HelpInstruction.FindChild("txt-message").GetComponent<LocaleText>().SetLocaleTextID("Inst_2_1");
			HelpInstruction.FindChild("txt-message").GetComponent<WrapTextMesh>().desiredWidthOfMesh = 18;
			HelpInstruction.FindChild("txt-message").GetComponent<WrapTextMesh>().Wrap();
			UIManager.UIinstance.SetTimeScale(0);
		}
		
		/// <summary>
		/// Step 0 shows HelpDialog-2 without advancing the counter, so repeated calls at 0 show it
		/// again. Step 1 freezes play, then shows the hand animation and text.
		/// </summary>
		public void ShowHelpLevel3() {
			if(PlayerPrefs.GetInt("LevelInstruction",0) == 0) {
				Transform helpdialog = UIManager.UIinstance.SpawnObjectFromResource("Help", "HelpDialog-2").transform;
				helpdialog.parent = transform;
				UIManager.UIinstance.Push(helpdialog.gameObject);
			}
			else if(PlayerPrefs.GetInt("LevelInstruction",0) == 1) {
				UIManager.UIinstance.SetTimeScale(0);
				Transform HelpInstruction = UIManager.UIinstance.SpawnObjectFromResource("UIPrefabs", "HelpInstruction").transform;
				HelpInstruction.parent = transform;
				HelpInstruction.position = new Vector3(5.5f,-1.5f,-6.5f);
				UIManager.UIinstance.Push(HelpInstruction.gameObject);
				HelpInstruction.GetComponent<DialogueManager>().CreateDialogue(Camera.main.orthographicSize,600,75);
				HelpInstruction.FindChild("btn-taptocontinue").gameObject.SetActive(false);
				tk2dSpriteAnimator animator = HelpInstruction.FindChild("Hand").GetComponent<tk2dSpriteAnimator>();
				animator.gameObject.SetActive(true);
				// The animator's object is the popup's Hand, placed at a fixed local offset inside
				// the popup rather than beside a scene object.
				animator.transform.localPosition = new Vector3(-3.25f,2,-0.03f);
				animator.Play();
				
				HelpInstruction.FindChild("txt-message").GetComponent<LocaleText>().SetLocaleTextID("Inst_3_2");
				HelpInstruction.FindChild("txt-message").GetComponent<WrapTextMesh>().desiredWidthOfMesh=17;
				HelpInstruction.FindChild("txt-message").GetComponent<WrapTextMesh>().Wrap();
			}
		}
		
		/// <summary>
		/// Has only a first step; it advances the counter to 1, so a later call shows nothing.
		/// </summary>
		public void ShowHelpLevel5() {
			if(PlayerPrefs.GetInt("LevelInstruction",0) == 0) {
				PlayerPrefs.SetInt("LevelInstruction",1);
				Transform HelpInstruction = UIManager.UIinstance.SpawnObjectFromResource("UIPrefabs", "HelpInstruction").transform;
				HelpInstruction.parent = transform;
				HelpInstruction.position = new Vector3(-4,4.5f,-6.5f);
				UIManager.UIinstance.Push(HelpInstruction.gameObject);
				HelpInstruction.GetComponent<DialogueManager>().CreateDialogue(Camera.main.orthographicSize,620,75);
				Transform Hand = HelpInstruction.FindChild("Hand");
				Hand.gameObject.layer = 17;
				
				// Unlike the other steps, the hand is rotated while it is parented to the scene
				// root of this object, so the -55 angle is measured in the root's space.
				Hand.parent = transform.root;
				Hand.localEulerAngles = new Vector3(0,0,-55);
				Vector3 ArrowSelectButton = transform.FindChild("GamePlayHUD/ArrowContainer/ArrowBag1").position;
				// The hand points up at ArrowBag1 from 1.5 below it.
				Hand.position = new Vector3(ArrowSelectButton.x, ArrowSelectButton.y - 1.5f,-0.1f);
				Hand.gameObject.SetActive(true);
				Hand.localScale = Vector3.one;
				Hand.parent = HelpInstruction;
				HelpInstruction.FindChild("txt-message").GetComponent<LocaleText>().SetLocaleTextID("Inst_5_2");
				HelpInstruction.FindChild("txt-message").GetComponent<WrapTextMesh>().desiredWidthOfMesh = 16;
				HelpInstruction.FindChild("txt-message").GetComponent<WrapTextMesh>().Wrap();
				UIManager.UIinstance.SetTimeScale(0);
				// ArrowBag1 and the score board pulse between their current scale and 1.1 every
				// half second. ignoretimescale is needed because play was frozen just above.
				iTween.ScaleTo(transform.FindChild("GamePlayHUD/ArrowContainer/ArrowBag1").gameObject, iTween.Hash("x", 1.1f, "y", 1.1f, "time", 0.5f, "looptype", "pingpong", "easetype", "linear", "ignoretimescale", true));
				iTween.ScaleTo(transform.FindChild("GamePlayHUD/ScoreBoard/ScoreBoard").gameObject, iTween.Hash("x", 1.1f, "y", 1.1f, "time", 0.5f, "looptype", "pingpong", "easetype", "linear", "ignoretimescale", true));
			}
		}
		
		
		/// <summary>
		/// Has two steps. The first points at ArrowBag2 and freezes play; the second introduces the
		/// SlowDown power.
		/// </summary>
		public void ShowHelpLevel6() {
			if(PlayerPrefs.GetInt("LevelInstruction",0) == 0) {
				PlayerPrefs.SetInt("LevelInstruction",1);
				
				Transform HelpInstruction = UIManager.UIinstance.SpawnObjectFromResource("UIPrefabs", "HelpInstruction").transform;
				HelpInstruction.parent = transform;
				HelpInstruction.position = new Vector3(-5,5,-6.5f);
				
				UIManager.UIinstance.Push(HelpInstruction.gameObject);
				HelpInstruction.GetComponent<DialogueManager>().CreateDialogue(Camera.main.orthographicSize,520,75);
				Transform Hand = HelpInstruction.FindChild("Hand");
				Hand.gameObject.layer = 17;
				Hand.parent = transform;
				Hand.localEulerAngles = new Vector3(0,0,-55);
				Vector3 ArrowSelectButton = transform.FindChild("GamePlayHUD/ArrowContainer/ArrowBag2").position;
				
				Hand.position = new Vector3(ArrowSelectButton.x, ArrowSelectButton.y - 1.2f,-0.1f);
				Hand.gameObject.SetActive(true);
				Hand.localScale = Vector3.one;
				Hand.parent = HelpInstruction;
				
				iTween.MoveTo(Hand.gameObject, iTween.Hash("y", Hand.localPosition.y - 0.1f, "time", 0.5f, "easetype", "linear", "looptype", "pingpong" , "ignoretimescale", true, "islocal", true));
				
				HelpInstruction.FindChild("txt-message").GetComponent<LocaleText>().SetLocaleTextID("Inst_6_1");
				
				HelpInstruction.FindChild("txt-message").GetComponent<WrapTextMesh>().desiredWidthOfMesh = 14;
				HelpInstruction.FindChild("txt-message").GetComponent<WrapTextMesh>().Wrap();
				UIManager.UIinstance.SetTimeScale(0);
				
				
			}
			else if(PlayerPrefs.GetInt("LevelInstruction",0) == 1 && !Constants.isLevelFailed && Constants.total_no_of_arrows > 0) {
				// The second step needs the counter at 1, a level that has not failed and arrows
				// left. It moves the counter to 2, so it runs once.
				PlayerPrefs.SetInt("LevelInstruction",2);
				// Destroy removes the SlowDown cool-down bar at the end of the current frame, not
				// at once.
				Destroy(transform.FindChild("GamePlayHUD/PowerContainer/InGamePowerArrows/SlowDown/CoolDownBar").gameObject);
				Transform ArrowBoostHelp = UIManager.UIinstance.SpawnObjectFromResource("UIPrefabs", "HelpPowerInstruction").transform;
				ArrowBoostHelp.parent = transform;
				ArrowBoostHelp.position = new Vector3(2.5f, 0, -6.5f);
				UIManager.UIinstance.Push(ArrowBoostHelp.gameObject);
				ArrowBoostHelp.FindChild("btn-taptocontinue").gameObject.SetActive(false);
				ArrowBoostHelp.GetComponent<DialogueManager>().CreateDialogue(Camera.main.orthographicSize, 650,175);
				BoxCollider bc = transform.FindChild("GamePlayHUD/PowerContainer/InGamePowerArrows/SlowDown/Power-Bg-Box").GetComponent<BoxCollider>();
				// The power button's collider centre is moved to local z -1 with x and y kept. The
				// level 8, 27 and 29 steps do the same for their buttons.
				bc.center = new Vector3(bc.center.x, bc.center.y, -1);
				Transform Hand = ArrowBoostHelp.FindChild("Hand");
				Hand.gameObject.layer = 17;
				Hand.parent = transform;
				Hand.localEulerAngles = new Vector3(0, 0, 35);
				Vector3 SlowDown = transform.FindChild("GamePlayHUD/PowerContainer/InGamePowerArrows/SlowDown").position;
				// The hand sits 1.5 right of the SlowDown button at its height, rotated 35, and
				// bobs 0.1 left in local space.
				Hand.position = new Vector3(SlowDown.x + 1.5f, SlowDown.y, -0.1f);
				Hand.gameObject.SetActive(true);
				Hand.localScale = Vector3.one;
				Hand.parent = ArrowBoostHelp;
				iTween.MoveTo(Hand.gameObject, iTween.Hash("x", Hand.localPosition.x - 0.1f, "time", 0.5f, "easetype", "linear", "looptype", "pingpong" , "ignoretimescale", true, "islocal", true));
				
				ArrowBoostHelp.FindChild("txt-message").GetComponent<LocaleText>().SetLocaleTextID("Inst_6_2");
				// The name label joins two locale strings with a space and passes "txt_snail" as
				// the id.
				ArrowBoostHelp.FindChild("Power/txt-name").GetComponent<LocaleText>().SetLocaleString(LocaleManager.instance.GetLocaleString("txt_snail") + " " +  LocaleManager.instance.GetLocaleString("txt_power"),"txt_snail");
				UIManager.UIinstance.SetTimeScale(0);
				tk2dSprite sprite = ArrowBoostHelp.FindChild("Power").GetComponent<tk2dSprite>();
				// The popup's power sprite is switched by name to the large enabled SlowDown
				// image.
				sprite.spriteId = sprite.GetSpriteIdByName("SlowDown-Big-Enable");
			}
		}
		/// <summary>
		/// A single step on the Trajectory power. It does not freeze play, and the hand bobs 0.1 to
		/// the right.
		/// </summary>
		public void ShowHelpLevel8() {
			Transform ArrowBoostHelp = UIManager.UIinstance.SpawnObjectFromResource("UIPrefabs", "HelpPowerInstruction").transform;
			ArrowBoostHelp.parent = transform;
			ArrowBoostHelp.position = new Vector3(3.35f, -0.7f, -6.5f);
			UIManager.UIinstance.Push(ArrowBoostHelp.gameObject);
			ArrowBoostHelp.GetComponent<DialogueManager>().CreateDialogue(Camera.main.orthographicSize,550,175);
			ArrowBoostHelp.FindChild("btn-taptocontinue").gameObject.SetActive(false);
			BoxCollider bc = transform.FindChild("GamePlayHUD/PowerContainer/InGamePowerArrows/Trajectory/Power-Bg-Box").GetComponent<BoxCollider>();
			bc.center = new Vector3(bc.center.x, bc.center.y, -1);
			Transform Hand = ArrowBoostHelp.FindChild("Hand");
			Hand.gameObject.layer = 17;
			Hand.parent = transform;
			Hand.localEulerAngles = new Vector3(0,0,35);
			Vector3 Trajectory = transform.FindChild("GamePlayHUD/PowerContainer/InGamePowerArrows/Trajectory").position;
			Hand.position = new Vector3(Trajectory.x + 1.5f, Trajectory.y, -0.1f);
			Hand.gameObject.SetActive(true);
			Hand.localScale = Vector3.one;
			Hand.parent = ArrowBoostHelp;
			iTween.MoveTo(Hand.gameObject, iTween.Hash("x", Hand.localPosition.x + 0.1f, "time", 0.5f, "easetype", "linear", "looptype", "pingpong" , "ignoretimescale", true, "islocal", true));
			
			
			ArrowBoostHelp.FindChild("txt-message").GetComponent<LocaleText>().SetLocaleTextID("Inst_8_1");
			ArrowBoostHelp.FindChild("txt-message").GetComponent<WrapTextMesh>().desiredWidthOfMesh = 15;
			ArrowBoostHelp.FindChild("txt-message").GetComponent<WrapTextMesh>().Wrap();
			tk2dSprite sprite = ArrowBoostHelp.FindChild("Power").GetComponent<tk2dSprite>();
			sprite.spriteId = sprite.GetSpriteIdByName("Trajectory-Enable");
			ArrowBoostHelp.FindChild("Power/txt-name").GetComponent<LocaleText>().SetLocaleTextID("txt_arrow_trajeotry");
		}
		/// <summary>
		/// Shows HelpDialog-11 only while the counter is 0 and leaves the counter unchanged.
		/// </summary>
		public void ShowHelpLevel9() {
			if(PlayerPrefs.GetInt("LevelInstruction",0) == 0) {
				Transform helpdialog = UIManager.UIinstance.SpawnObjectFromResource("Help", "HelpDialog-11").transform;
				helpdialog.parent = transform;
				UIManager.UIinstance.Push(helpdialog.gameObject);
			}
			}    
			
			/// <summary>
			/// Start's level 11 case does not call this. It freezes play first, and the popup is
			/// positioned at (0, 7) only after the text is wrapped.
			/// </summary>
			public void ShowHelpLevel11() {
				UIManager.UIinstance.SetTimeScale(0);
				Transform InterfaceHelp = UIManager.UIinstance.SpawnObjectFromResource("UIPrefabs", "HelpInstruction").transform;
				InterfaceHelp.parent = transform;
				UIManager.UIinstance.Push(InterfaceHelp.gameObject);
				InterfaceHelp.GetComponent<DialogueManager>().CreateDialogue(Camera.main.orthographicSize, 620,75);
				InterfaceHelp.FindChild("txt-message").GetComponent<LocaleText>().SetLocaleTextID("Inst_11_1");
				InterfaceHelp.FindChild("txt-message").GetComponent<WrapTextMesh>().desiredWidthOfMesh = 17;
				InterfaceHelp.FindChild("txt-message").GetComponent<WrapTextMesh>().Wrap();
				InterfaceHelp.position = new Vector3(0f,7f,-6.5f);
			}
			
			/// <summary>
			/// Shows the same HelpDialog-2 as the first level 3 step and leaves the counter
			/// unchanged, so repeated calls at 0 repeat it.
			/// </summary>
			public void ShowHelpLevel12() {
				if(PlayerPrefs.GetInt("LevelInstruction",0) == 0) {
					Transform helpdialog = UIManager.UIinstance.SpawnObjectFromResource("Help", "HelpDialog-2").transform;
					helpdialog.parent = transform;
					UIManager.UIinstance.Push(helpdialog.gameObject);
				}
			}
			
			/// <summary>
			/// Runs only when the stored "FreeArrow" string is exactly "TrippleShotArrow"; Start's
			/// empty level 14 case does not call it.
			/// </summary>
			public void ShowHelpLevel14() {
				if(PlayerPrefs.GetString("FreeArrow",string.Empty) == "TrippleShotArrow") {
					UIManager.UIinstance.SetTimeScale(0);
					Transform HelpInstruction = UIManager.UIinstance.SpawnObjectFromResource("UIPrefabs", "HelpInstruction").transform;
					HelpInstruction.parent = transform;
					HelpInstruction.position = new Vector3(0f,5f,-6.5f);
					UIManager.UIinstance.Push(HelpInstruction.gameObject);
					HelpInstruction.FindChild("btn-taptocontinue").gameObject.SetActive(false);
					HelpInstruction.GetComponent<DialogueManager>().CreateDialogue(Camera.main.orthographicSize,620,75);
					Transform Hand = HelpInstruction.FindChild("Hand");
					Hand.gameObject.layer = 17;
					Hand.parent = transform;
					Transform FreeSlot= transform.FindChild("GamePlayHUD/FreeSlot");
					// The free slot pulses to 1.05 of its scale. ignoretimescale keeps it moving
					// while play is frozen.
					iTween.ScaleTo(FreeSlot.gameObject, iTween.Hash("x", 1.05f, "y", 1.05f, "time", 0.5f, "looptype", "pingpong", "easetype", "linear", "ignoretimescale", true, "islocal", true));
					Vector3 FreeSlotPos = FreeSlot.position;
					// The free slot is moved to z -7.1 with x and y kept. FreeSlotPos was read
					// first, so the hand is still placed 1.5 below the slot.
					transform.FindChild("GamePlayHUD/FreeSlot").position = new Vector3(FreeSlotPos.x,FreeSlotPos.y, -7.1f);
					Hand.position = new Vector3(FreeSlotPos.x, FreeSlotPos.y-1.5f, -0.1f);
					Hand.gameObject.SetActive(true);
					Hand.localScale = Vector3.one;
					Hand.localEulerAngles = new Vector3(0,0,-55);
					Hand.parent = HelpInstruction;
					iTween.MoveTo(Hand.gameObject, iTween.Hash("y", Hand.localPosition.y - 0.1f, "time", 0.5f, "easetype", "linear", "looptype", "pingpong" , "ignoretimescale", true, "islocal", true));
					
					HelpInstruction.FindChild("txt-message").GetComponent<LocaleText>().SetLocaleTextID("Inst_14_3");
					HelpInstruction.FindChild("txt-message").GetComponent<WrapTextMesh>().desiredWidthOfMesh=18;
					HelpInstruction.FindChild("txt-message").GetComponent<WrapTextMesh>().Wrap();
				}
			}
			
			/// <summary>
			/// Shows HelpDialog-9 on every call, whatever the counter holds.
			/// </summary>
			public void ShowHelpLevel15() {
				Transform Tripwire= UIManager.UIinstance.SpawnObjectFromResource("Help", "HelpDialog-9").transform;
				Tripwire.parent = transform;
				UIManager.UIinstance.Push(Tripwire.gameObject);
			}
			
			public void ShowHelpLevel17() {
				Transform helpdialog = UIManager.UIinstance.SpawnObjectFromResource("Help", "HelpDialog-8").transform;
				helpdialog.parent = transform;
				UIManager.UIinstance.Push(helpdialog.gameObject);
			}
			/// <summary>
			/// Has two steps, and both set isFixBowAngle. Counter 0 shows HelpDialog-3 and counter
			/// 1 shows HelpDialog-6; each advances the counter by one.
			/// </summary>
			public void ShowHelpLevel20() {
				
				if(PlayerPrefs.GetInt("LevelInstruction",0) == 0) {
					PlayerPrefs.SetInt("LevelInstruction",1);
					isFixBowAngle =true;
					Transform helpdialog = UIManager.UIinstance.SpawnObjectFromResource("Help", "HelpDialog-3").transform;
					helpdialog.parent = transform;
					UIManager.UIinstance.Push(helpdialog.gameObject);
				}
				else if(PlayerPrefs.GetInt("LevelInstruction",0) == 1) {
					PlayerPrefs.SetInt("LevelInstruction",2);
					// The second step turns the Bow to a world angle of 305 before its dialog
					// appears.
					transform.Find("Bow").transform.eulerAngles = new Vector3 (0,0,305);
					isFixBowAngle =true;
					
					Transform helpdialog = UIManager.UIinstance.SpawnObjectFromResource("Help", "HelpDialog-6").transform;
					helpdialog.parent = transform;
					UIManager.UIinstance.Push(helpdialog.gameObject);
				}
			}
			
			/// <summary>
			/// Points at the Switch from 2 units below it, at z -6.1. The hand keeps its prefab
			/// layer and scale, and play is not frozen.
			/// </summary>
			public void ShowHelpLevel25() {
				Transform HelpInstruction = UIManager.UIinstance.SpawnObjectFromResource("UIPrefabs", "HelpInstruction").transform;
				HelpInstruction.parent = transform;
				UIManager.UIinstance.Push(HelpInstruction.gameObject);
				HelpInstruction.position = new Vector3(0f,2,-6.5f);
				HelpInstruction.GetComponent<DialogueManager>().CreateDialogue(Camera.main.orthographicSize,500,75);
				Transform Hand = HelpInstruction.FindChild("Hand");
				Hand.parent = transform;
				Vector3 SwitchPos = transform.FindChild("Switch").position;
				Hand.position = new Vector3(SwitchPos.x, SwitchPos.y - 2, -6.1f);
				Hand.gameObject.SetActive(true);
				Hand.localEulerAngles = new Vector3(0,0,-55);
				Hand.parent = HelpInstruction;
				iTween.MoveTo(Hand.gameObject, iTween.Hash("y", Hand.localPosition.y - 0.1f, "time", 0.5f, "easetype", "linear", "looptype", "pingpong" , "ignoretimescale", true, "islocal", true));
				
				
				HelpInstruction.FindChild("txt-message").GetComponent<LocaleText>().SetLocaleTextID("Inst_25_1");
				HelpInstruction.FindChild("txt-message").GetComponent<WrapTextMesh>().desiredWidthOfMesh = 14;
				HelpInstruction.FindChild("txt-message").GetComponent<WrapTextMesh>().Wrap();
			}
			
			/// <summary>
			/// Counter 0 shows HelpDialog-5 and moves to 1. At counter 1 the power hint repeats
			/// while zombies remain, up to five times per instance; for example, a sixth call still
			/// at counter 1 shows nothing.
			/// </summary>
			public void ShowHelpLevel27() {
				if(PlayerPrefs.GetInt("LevelInstruction", 0) == 0) {
					PlayerPrefs.SetInt("LevelInstruction", 1);
					Transform helpdialog = UIManager.UIinstance.SpawnObjectFromResource("Help", "HelpDialog-5").transform;
					helpdialog.parent = transform;
					UIManager.UIinstance.Push(helpdialog.gameObject);
				}
				else if(PlayerPrefs.GetInt("LevelInstruction", 0) == 1 && helpCount < 5 && Constants.no_of_zombies > 0) {
					helpCount++;
					Transform HelpInstruction = UIManager.UIinstance.SpawnObjectFromResource("UIPrefabs", "HelpInstruction").transform;
					HelpInstruction.parent = transform;
					HelpInstruction.position = new Vector3(3.5f, -0.7f ,-6.5f);
					UIManager.UIinstance.Push(HelpInstruction.gameObject);
					HelpInstruction.GetComponent<DialogueManager>().CreateDialogue(Camera.main.orthographicSize,620,75);
					HelpInstruction.FindChild("btn-taptocontinue").gameObject.SetActive(false);
					BoxCollider bc = transform.FindChild("GamePlayHUD/PowerContainer/InGamePowerArrows/HomingMissile/Power-Bg-Box").GetComponent<BoxCollider>();
					bc.center = new Vector3(bc.center.x, bc.center.y, -1);
					Transform Hand = HelpInstruction.FindChild("Hand");
					Hand.gameObject.layer = 17;
					Hand.parent = transform;
					Vector3 choppersPower = transform.FindChild("GamePlayHUD/PowerContainer/InGamePowerArrows/HomingMissile").position;
					Hand.localEulerAngles = new Vector3(0,0,125);
					// The hand sits 1.8 above the HomingMissile button and is rotated 125, so it
					// points down at the button.
					Hand.position = new Vector3(choppersPower.x, choppersPower.y + 1.8f, -6.1f);
					Hand.gameObject.SetActive(true);
					Hand.localScale = Vector3.one;
					Hand.parent = HelpInstruction;
					iTween.MoveTo(Hand.gameObject, iTween.Hash("y", Hand.localPosition.y - 0.1f, "time", 0.5f, "easetype", "linear", "looptype", "pingpong" , "ignoretimescale", true, "islocal", true));
					
					HelpInstruction.FindChild("txt-message").GetComponent<LocaleText>().SetLocaleTextID("Inst_27_2");
					HelpInstruction.FindChild("txt-message").GetComponent<WrapTextMesh>().desiredWidthOfMesh = 20;
					HelpInstruction.FindChild("txt-message").GetComponent<WrapTextMesh>().Wrap();
				}
			}
			
			/// <summary>
			/// Has only a first step, which freezes play. The hand stays under the popup, so its
			/// -145 angle is measured in the popup's space; it starts 2.2 left of InnocentBoy and
			/// bobs 0.2 further left.
			/// </summary>
			public void ShowHelpLevel28() {
				if(PlayerPrefs.GetInt("LevelInstruction", 0) == 0) {
					PlayerPrefs.SetInt("LevelInstruction", 1);
					UIManager.UIinstance.SetTimeScale(0);
					Transform HelpInstruction = UIManager.UIinstance.SpawnObjectFromResource("UIPrefabs", "HelpPowerInstruction").transform;
					HelpInstruction.parent = transform;
					HelpInstruction.position = new Vector3(0,2, -6.5f);
					UIManager.UIinstance.Push(HelpInstruction.gameObject);
					HelpInstruction.GetComponent<DialogueManager>().CreateDialogue(Camera.main.orthographicSize, 820,175);
					Transform Hand = HelpInstruction.FindChild("Hand");
					Vector3 InnocentBoyPos = transform.FindChild("InnocentBoy").position;
					Hand.localEulerAngles = new Vector3(0,0,-145);
					Hand.position = new Vector3(InnocentBoyPos.x - 2.2f, InnocentBoyPos.y  , -6.1f);
					
					Hand.gameObject.SetActive(true);
					iTween.MoveTo(Hand.gameObject, iTween.Hash("x", Hand.localPosition.x - 0.2f, "time", 0.5f, "easetype", "linear", "looptype", "pingpong" , "ignoretimescale", true, "islocal", true));
					HelpInstruction.FindChild("txt-message").GetComponent<LocaleText>().SetLocaleTextID("Inst_28_1");
					HelpInstruction.FindChild("txt-message").GetComponent<WrapTextMesh>().desiredWidthOfMesh = 20;
					HelpInstruction.FindChild("txt-message").GetComponent<WrapTextMesh>().Wrap();
					
					tk2dSprite sprite = HelpInstruction.FindChild("Power").GetComponent<tk2dSprite>();
					sprite.spriteId = sprite.GetSpriteIdByName("angle-mode-image");
					HelpInstruction.FindChild("Power/txt-name").GetComponent<LocaleText>().SetLocaleTextID("txt_innocentboy");
					// The power sprite is drawn at half scale.
					sprite.scale = new Vector3(0.5f,0.5f,0.5f);
				}
			}
			
			
			/// <summary>
			/// Runs only while more than one zombie is left; Start's switch has no case for level
			/// 29. It follows the same pattern as the second level 6 step, but for the Shield
			/// power.
			/// </summary>
			public void ShowHelpLevel29() {
				if(Constants.no_of_zombies > 1) {
					Destroy(transform.FindChild("GamePlayHUD/PowerContainer/InGamePowerArrows/Shield/CoolDownBar").gameObject);
					Transform ShieldHelp = UIManager.UIinstance.SpawnObjectFromResource("UIPrefabs", "HelpPowerInstruction").transform;
					ShieldHelp.parent = transform;
					ShieldHelp.position = new Vector3(3.5f, 0.85f, -6.5f);
					UIManager.UIinstance.Push(ShieldHelp.gameObject);
					ShieldHelp.GetComponent<DialogueManager>().CreateDialogue(Camera.main.orthographicSize, 520,175);
					BoxCollider bc = transform.FindChild("GamePlayHUD/PowerContainer/InGamePowerArrows/Shield/Power-Bg-Box").GetComponent<BoxCollider>();
					bc.center = new Vector3(bc.center.x, bc.center.y, -1);
					ShieldHelp.FindChild("btn-taptocontinue").gameObject.SetActive(false);
					Transform Hand = ShieldHelp.FindChild("Hand");
					Hand.gameObject.layer = 17;
					Hand.parent = transform;
					Vector3 shieldPower = transform.FindChild("GamePlayHUD/PowerContainer/InGamePowerArrows/Shield").position;
					Hand.localEulerAngles = new Vector3(0,0,125);
					// The hand sits 1.5 above the Shield button, rotated 125, and bobs 0.1 down.
					Hand.position = new Vector3(shieldPower.x, shieldPower.y + 1.5f, -6.1f);
					Hand.gameObject.SetActive(true);
					Hand.localScale = Vector3.one;
					Hand.parent = ShieldHelp;
					iTween.MoveTo(Hand.gameObject, iTween.Hash("y", Hand.localPosition.y - 0.1f, "time", 0.5f, "easetype", "linear", "looptype", "pingpong" , "ignoretimescale", true, "islocal", true));
					
					ShieldHelp.FindChild("txt-message").GetComponent<LocaleText>().SetLocaleTextID("Inst_29_1");
					ShieldHelp.FindChild("txt-message").GetComponent<WrapTextMesh>().desiredWidthOfMesh = 12;
					ShieldHelp.FindChild("txt-message").GetComponent<WrapTextMesh>().Wrap();
					// Play is frozen only after the popup and the hand tween are set up.
					// ignoretimescale keeps the hand moving after the freeze.
					UIManager.UIinstance.SetTimeScale(0);
					tk2dSprite sprite = ShieldHelp.FindChild("Power").GetComponent<tk2dSprite>();
					sprite.spriteId = sprite.GetSpriteIdByName("Shield-Big-Enable");
					ShieldHelp.FindChild("Power/txt-name").GetComponent<LocaleText>().SetLocaleTextID("txt_thunder_cloud");
				}
			}
			
			/// <summary>
			/// Shows HelpDialog-7 on every call.
			/// </summary>
			public void ShowHelpLevel30() {
				Transform helpdialog = UIManager.UIinstance.SpawnObjectFromResource("Help", "HelpDialog-7").transform;
				
				helpdialog.parent = transform;
				UIManager.UIinstance.Push(helpdialog.gameObject);
			}
			
			/// <summary>
			/// Freezes play before building the popup. The hand is not reparented, so its 125 local
			/// angle and the bob target are both in the popup's space; it points down from 2.25
			/// above the prisoner.
			/// </summary>
			public void ShowHelpLevel35() {
				UIManager.UIinstance.SetTimeScale(0);
				Transform HelpInstruction = UIManager.UIinstance.SpawnObjectFromResource("UIPrefabs", "HelpInstruction").transform;
				HelpInstruction.parent = transform;
				UIManager.UIinstance.Push(HelpInstruction.gameObject);
				HelpInstruction.GetComponent<DialogueManager>().CreateDialogue(Camera.main.orthographicSize, 700, 75);
				HelpInstruction.position = new Vector3(2, 9, -6.5f);
				Transform Hand = HelpInstruction.FindChild("Hand");
				Vector3 PrisonerPos = transform.FindChild("PrisonerZombieWithoutRagdoll").position;
				Hand.position = new Vector3(PrisonerPos.x, PrisonerPos.y + 2.25f, -6.1f);
				Hand.gameObject.SetActive(true);
				Hand.localEulerAngles = new Vector3(0,0,125);
				iTween.MoveTo(Hand.gameObject, iTween.Hash("y", Hand.localPosition.y - 0.1f, "time", 0.5f, "easetype", "linear", "looptype", "pingpong" , "ignoretimescale", true, "islocal", true));
				HelpInstruction.FindChild("txt-message").GetComponent<LocaleText>().SetLocaleTextID("Inst_35_1");
				HelpInstruction.FindChild("txt-message").GetComponent<WrapTextMesh>().desiredWidthOfMesh = 22;
				HelpInstruction.FindChild("txt-message").GetComponent<WrapTextMesh>().Wrap();
			}
			
			/// <summary>
			/// A text-only popup, placed at (0, 2) after its text is wrapped.
			/// </summary>
			public void ShowHelpLevel37() {
				UIManager.UIinstance.SetTimeScale(0);
				Transform HelpInstruction = UIManager.UIinstance.SpawnObjectFromResource("UIPrefabs", "HelpInstruction").transform;
				HelpInstruction.parent = transform;
				UIManager.UIinstance.Push(HelpInstruction.gameObject);
				HelpInstruction.GetComponent<DialogueManager>().CreateDialogue(Camera.main.orthographicSize, 700, 75);
				
				
				HelpInstruction.FindChild("txt-message").GetComponent<LocaleText>().SetLocaleTextID("Inst_37_1");
				HelpInstruction.FindChild("txt-message").GetComponent<WrapTextMesh>().desiredWidthOfMesh = 18;
				HelpInstruction.FindChild("txt-message").GetComponent<WrapTextMesh>().Wrap();
				HelpInstruction.position = new Vector3(0, 2, -6.5f);
			}
			
			/// <summary>
			/// Shows HelpDialog-4 on every call.
			/// </summary>
			public void ShowHelpLevel40() {
				Transform helpdialog = UIManager.UIinstance.SpawnObjectFromResource("Help", "HelpDialog-4").transform;
				helpdialog.parent = transform;
				UIManager.UIinstance.Push(helpdialog.gameObject);
			}
			/// <summary>
			/// Freezes play and points down at BlastBox from 2 units above it, with the same bob as
			/// the level 35 step.
			/// </summary>
			public void ShowHelpLevel43() {
				UIManager.UIinstance.SetTimeScale(0);
				Transform HelpInstruction = UIManager.UIinstance.SpawnObjectFromResource("UIPrefabs", "HelpInstruction").transform;
				HelpInstruction.parent = transform;
				UIManager.UIinstance.Push(HelpInstruction.gameObject);
				HelpInstruction.GetComponent<DialogueManager>().CreateDialogue(Camera.main.orthographicSize, 550, 75);
				HelpInstruction.position = new Vector3(0, 2 ,-6.5f);
				Transform Hand = HelpInstruction.FindChild("Hand");
				Vector3 BlastBox = transform.FindChild("BlastBox").position;
				Hand.position = new Vector3(BlastBox.x, BlastBox.y + 2.0f, -6.1f);
				Hand.gameObject.SetActive(true);
				Hand.localEulerAngles = new Vector3(0,0,125);
				iTween.MoveTo(Hand.gameObject, iTween.Hash("y", Hand.localPosition.y - 0.1f, "time", 0.5f, "easetype", "linear", "looptype", "pingpong" , "ignoretimescale", true, "islocal", true));
				HelpInstruction.FindChild("txt-message").GetComponent<LocaleText>().SetLocaleTextID("Inst_43_1");
				HelpInstruction.FindChild("txt-message").GetComponent<WrapTextMesh>().desiredWidthOfMesh = 15;
				HelpInstruction.FindChild("txt-message").GetComponent<WrapTextMesh>().Wrap();
			}
			/// <summary>
			/// Places the hand at local (4.5, 0) inside the popup rather than next to a scene
			/// object. No width is set, so Wrap uses the prefab's own value.
			/// </summary>
			public void ShowHelpLevel45() {
				UIManager.UIinstance.SetTimeScale(0);
				Transform HelpInstruction = UIManager.UIinstance.SpawnObjectFromResource("UIPrefabs", "HelpInstruction").transform;
				HelpInstruction.parent = transform;
				HelpInstruction.position = new Vector3(-7, 2,-6.5f);
				UIManager.UIinstance.Push(HelpInstruction.gameObject);
				HelpInstruction.GetComponent<DialogueManager>().CreateDialogue(Camera.main.orthographicSize, 470,75);
				Transform Hand = HelpInstruction.FindChild("Hand");
				Hand.localEulerAngles = new Vector3(0,0,215);
				Hand.localPosition = new Vector3(4.5f, 0,-0.1f);
				Hand.gameObject.SetActive(true);
				iTween.MoveTo(Hand.gameObject, iTween.Hash("x", Hand.localPosition.x + 0.1f, "time", 0.5f, "easetype", "linear", "looptype", "pingpong" , "ignoretimescale", true, "islocal", true));
				HelpInstruction.FindChild("txt-message").GetComponent<LocaleText>().SetLocaleTextID("Inst_45_1");
				HelpInstruction.FindChild("txt-message").GetComponent<WrapTextMesh>().Wrap();
				isFixBowAngle = true;
				// The bow is locked at a world angle of 20 along with isFixBowAngle.
				transform.FindChild("Bow").eulerAngles = new Vector3(0,0,20); 
			}
			/// <summary>
			/// Freezes play and shows the power-style popup with the "unicorn" sprite and its name
			/// label; it has no hand.
			/// </summary>
			public void ShowHelpLevel51() {
				UIManager.UIinstance.SetTimeScale(0);
				Transform ArrowBoostHelp = UIManager.UIinstance.SpawnObjectFromResource("UIPrefabs", "HelpPowerInstruction").transform;
				ArrowBoostHelp.parent = transform;
				UIManager.UIinstance.Push(ArrowBoostHelp.gameObject);
				ArrowBoostHelp.GetComponent<DialogueManager>().CreateDialogue(Camera.main.orthographicSize, 650, 175);
				ArrowBoostHelp.FindChild("txt-message").GetComponent<LocaleText>().SetLocaleTextID("Inst_51_1");
				ArrowBoostHelp.FindChild("txt-message").GetComponent<WrapTextMesh>().desiredWidthOfMesh = 17;
				ArrowBoostHelp.FindChild("txt-message").GetComponent<WrapTextMesh>().Wrap();
				ArrowBoostHelp.position = new Vector3(0, 2, -6.5f);
				tk2dSprite sprite = ArrowBoostHelp.FindChild("Power").GetComponent<tk2dSprite>();
				sprite.spriteId = sprite.GetSpriteIdByName("unicorn");
				ArrowBoostHelp.FindChild("Power/txt-name").GetComponent<LocaleText>().SetLocaleTextID("txt_zombieunicorn");
			}
			/// <summary>
			/// Shows HelpDialog-10 on every call.
			/// </summary>
			public void ShowHelpLevel55() {
				Transform helpdialog = UIManager.UIinstance.SpawnObjectFromResource("Help", "HelpDialog-10").transform;
				helpdialog.parent = transform;
				UIManager.UIinstance.Push(helpdialog.gameObject);
			}
			/// <summary>
			/// A text-only popup that freezes play; its text is wrapped to 20 before the popup is
			/// placed at (0, 2).
			/// </summary>
			public void ShowHelpLevel61() {
				UIManager.UIinstance.SetTimeScale(0);
				Transform HelpInstruction = UIManager.UIinstance.SpawnObjectFromResource("UIPrefabs", "HelpInstruction").transform;
				HelpInstruction.parent = transform;
				UIManager.UIinstance.Push(HelpInstruction.gameObject);
				HelpInstruction.GetComponent<DialogueManager>().CreateDialogue(Camera.main.orthographicSize, 700, 75);
				HelpInstruction.FindChild("txt-message").GetComponent<LocaleText>().SetLocaleTextID("Inst_61_1");
				HelpInstruction.FindChild("txt-message").GetComponent<WrapTextMesh>().desiredWidthOfMesh = 20;
				HelpInstruction.FindChild("txt-message").GetComponent<WrapTextMesh>().Wrap();
				HelpInstruction.position = new Vector3(0, 2, -6.5f);
			}
			
			/// <summary>
			/// Follows the same text-only pattern as level 61, with its own message, a wrap width
			/// of 19 and a dialog width argument of 600.
			/// </summary>
			public void ShowHelpLevel65() {
				UIManager.UIinstance.SetTimeScale(0);
				Transform HelpInstruction = UIManager.UIinstance.SpawnObjectFromResource("UIPrefabs", "HelpInstruction").transform;
				HelpInstruction.parent = transform;
				UIManager.UIinstance.Push(HelpInstruction.gameObject);
				HelpInstruction.GetComponent<DialogueManager>().CreateDialogue(Camera.main.orthographicSize, 600, 75);
				HelpInstruction.FindChild("txt-message").GetComponent<LocaleText>().SetLocaleTextID("Inst_65_1");
				HelpInstruction.FindChild("txt-message").GetComponent<WrapTextMesh>().desiredWidthOfMesh = 19;
				HelpInstruction.FindChild("txt-message").GetComponent<WrapTextMesh>().Wrap();
				HelpInstruction.position = new Vector3(0, 2, -6.5f);
			}
		}
