/*
 * Decides how a shot ends, then builds the level result screens. StartCalculation waits 1 s, sets
 * a 10 s CheckForLevelFail fallback and collects non-kinematic MovableObjects. Each second
 * CheckVelocity stops bodies that stall or crawl, and IsZeroVelocity checks whether all have
 * stopped. The outcome goes to CallLevelCompletedWithDelay or CallLevelFailedWithDelay, which
 * share the isDelayFunctionCalled latch; the fail path may open a rescue screen instead.
 * LevelCompleted and LevelFailed clear the scene, set the Constants flags and spawn a pooled
 * result screen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class GamePlayCameraScript : MonoBehaviour {

	private List<Transform> listOfChildObjects = new List<Transform>();
	private Vector3 diffOfCameraArrow;
	public static bool isFocusBowCalled = false;
	public static bool isCameraAnimationRunning = false;
	public static bool isShakeCameraPosition = false;
	private Vector3 currentPosition;
	public AudioClip[] a_zombiescoreboard;
	public static int totalScreen = 1;

	/// <summary>
	/// Lets only the first result request start a result coroutine; a rescue screen or the level 9
	/// help clears it so another can follow.
	/// </summary>
	public bool isDelayFunctionCalled = false;
	public static bool isCheckingVelocity = false;
	private List<GameObject> listOfGameObjectsWithVelocity;
	private string failMsgForRescue = string.Empty;

	private bool isLevel9HelpCalled = false;

	void Start ()
	{
		Application.targetFrameRate = 60;
		listOfGameObjectsWithVelocity = new List<GameObject>();
	}

	/// <summary>
	/// Resets the shared statics so a re-enabled camera starts with no check running and a rescue
	/// count of 0.
	/// </summary>
	void OnEnable()
	{
		Constants.total_video_rescue_count = 0;
		isShakeCameraPosition = false;
		isFocusBowCalled = false;
		isCameraAnimationRunning = false;
		isCheckingVelocity = false;
	}

	public void StartCalculation()
	{
		// Once a level is resolved, no new velocity check starts.
		if(!Constants.isLevelCompleted && !Constants.isLevelFailed)
			StartCoroutine("FindGameObjectsWithVelocity");
	}

	private void CheckForLevelFail()
	{
		// Stops every sampling coroutine before choosing the outcome: fail at once if zombies
		// remain, otherwise complete.
		StopAllCoroutinesForVelocity();
		
		if(Constants.no_of_zombies > 0)
			CallLevelFailedWithDelay(0.0f);
		else
			CallLevelCompletedWithDelay(0f);
	}

	public IEnumerator FindGameObjectsWithVelocity()
	{
		isCheckingVelocity = true;
		listOfGameObjectsWithVelocity.Clear();

		// The 1 s wait gives bodies hit by the shot time to pick up velocity before they are
		// sampled.
		yield return new WaitForSeconds(1.0f);

		// If the bodies never settle, the level resolves after 10 s; CallLevelFailedWithDelay
		// cancels this Invoke.
		Invoke("CheckForLevelFail", 10.0f);
		
		foreach(MovableObjects movable in (MovableObjects[]) FindObjectsOfType(typeof(MovableObjects)))
		{
			// Each MovableObjects needs a rigidbody and a parent; bodies under a parent named with
			// "Dynamic" are ignored.
			if(!movable.rigidbody.isKinematic && !movable.transform.parent.name.Contains("Dynamic"))
			{
				listOfGameObjectsWithVelocity.Add(movable.gameObject);
				// Keys use the list index, so the third body uses "PreVelocity2" and "Cnt2".
				// Velocities are compared as text, so a change too small for the text to show
				// counts as no change.
				PlayerPrefs.SetString("PreVelocity"+listOfGameObjectsWithVelocity.IndexOf(movable.gameObject), movable.rigidbody.velocity.ToString());
				PlayerPrefs.SetInt("Cnt"+listOfGameObjectsWithVelocity.IndexOf(movable.gameObject), 0);
			}
		}
		// Started by name so that StopAllCoroutinesForVelocity can stop it.
		StartCoroutine("CheckVelocity");
	}
	
	private IEnumerator CheckVelocity()
	{
		if(listOfGameObjectsWithVelocity.Count > 0)
		{
			PlayerPrefs.SetInt("FunctionCheckVelocity", 1);
			while(true)
			{
				int repeatCount = 0;
				foreach(GameObject t in listOfGameObjectsWithVelocity)
				{
					if(t == null)
						continue;
					repeatCount = PlayerPrefs.GetInt("Cnt"+listOfGameObjectsWithVelocity.IndexOf(t), 0);
					// Trace: a body with the same velocity text for three seconds in a row counts
					// 1, 2, 3 and is set to zero on the third.
					if(t.rigidbody.velocity.ToString() == PlayerPrefs.GetString("PreVelocity"+listOfGameObjectsWithVelocity.IndexOf(t)) && repeatCount <= 3)
					{
						repeatCount++;
						PlayerPrefs.SetInt("Cnt"+listOfGameObjectsWithVelocity.IndexOf(t), repeatCount);
						if(repeatCount == 3)
							t.rigidbody.velocity = Vector3.zero;
						// An unchanged body keeps its previous velocity; the later bodies are still
						// checked that second.
						continue;
					}
					else
					{
						// A changed body slower than about 0.28 (squared 0.08) is stopped at once;
						// a faster one has its count reset.
						if(t.rigidbody.velocity.sqrMagnitude < 0.08f)
						{
							t.rigidbody.velocity = Vector3.zero;
						}
						else
						{
							repeatCount = 0;
							PlayerPrefs.SetInt("Cnt"+listOfGameObjectsWithVelocity.IndexOf(t), repeatCount);
						}
					}
					// Saves the current velocity, possibly just zeroed, for next second's
					// comparison.
					PlayerPrefs.SetString("PreVelocity"+listOfGameObjectsWithVelocity.IndexOf(t), t.rigidbody.velocity.ToString());
				}
				yield return new WaitForSeconds(1.0f);
				// A new pass starts every second; because a pass waits 0.2 s per body, passes
				// overlap when there are more than five bodies.
				StartCoroutine("IsZeroVelocity");
			}
		}
		else
		{
			// With nothing moving, the level resolves by zombie count after 1 s, unless it is
			// already resolved.
			yield return new WaitForSeconds(1.0f);

			if(!Constants.isLevelFailed && !Constants.isLevelCompleted)
			{				
				if(Constants.no_of_zombies > 0)
				{
					CallLevelFailedWithDelay(1.0f, null, false);
				}
				else
					CallLevelCompletedWithDelay(0f);
			}
		}
	}

	private IEnumerator IsZeroVelocity()
	{
       	int stoppedCount = 0;
		foreach(GameObject t in listOfGameObjectsWithVelocity)
		{
			if(t != null)
			{
				if(t.rigidbody.velocity == Vector3.zero)
				{
					stoppedCount++;
				}
			}
			// A body counted as stopped may start moving again during these waits.
			yield return new WaitForSeconds(0.2f);
		}

		// Destroyed (null) entries are never counted, so while any remain this test fails and the
		// 10 s fallback decides.
		if(stoppedCount == listOfGameObjectsWithVelocity.Count)
		{
			PlayerPrefs.SetInt("FunctionCheckVelocity", 0);
			
			StopAllCoroutinesForVelocity();
			
			// With no zombies left the level completes; otherwise it fails after 1 s unless
			// already completed.
			if(Constants.no_of_zombies <= 0 && !Constants.isLevelFailed)
				CallLevelCompletedWithDelay(0f);
			else
			{
				if(!Constants.isLevelCompleted)
					CallLevelFailedWithDelay(1.0f);
			}
		}
	}

	public void StopAllCoroutinesForVelocity()
	{
		isCheckingVelocity = false;
		StopCoroutine("FindGameObjectsWithVelocity");
		StopCoroutine("CheckVelocity");
		StopCoroutine("IsZeroVelocity");
		listOfGameObjectsWithVelocity.Clear();
	}

	public void CallLevelCompletedWithDelay(float time = 2.0f)
	{
		if(!isDelayFunctionCalled)
		{
			Constants.isBowClicked = true;
			isDelayFunctionCalled = true;

			// Started from an IEnumerator rather than by name, so stopping coroutines by name
			// doesn't cancel it.
			StartCoroutine(LevelCompleted(time));
		}
	}

	public IEnumerator LevelCompleted(float time, string completemsg = null)
	{
		yield return new WaitForSeconds(time);

		if(!Constants.isLevelFailed && !Constants.isLevelCompleted)
		{
			// The first completion of level 9 shows character help instead and clears the latch,
			// so the next completion goes through.
			if(Constants.CURRENT_LEVEL != 9 || isLevel9HelpCalled)
			{
				StopAllCoroutinesForVelocity();

				Constants.isPlayingGame = false;

				Constants.isLevelCompleted = true;
				
				listOfChildObjects.Clear();

				// The children are copied to a list first because they are detached and destroyed
				// inside the loop. Main Camera is detached and kept, with its children destroyed;
				// the pool manager is left alone.
				foreach(Transform child in GameObject.Find("GamePlayRootObject").transform.Cast<Transform>().ToList())
				{
					if(child.name == "Main Camera")
					{
						child.parent = null;
						foreach(Transform ScreenButton in child)
						{
							DestroyObject(ScreenButton.gameObject);
						}
					}
					else if(child.name != "0_PoolManager_0")
						DestroyObject(child.gameObject);
				}

				if(Constants.GameMode == 4)
				{
					Constants.LevelScore += 1000;
					completemsg = "lc_txt_msg_2";
				}

				switch(Constants.CurrentCharacter)
				{
				case "Rugby":
					Constants.LevelScore += 1250;
					break;
				case "DJ":
					Constants.LevelScore += 1500;
					break;
				
				case "Pot":
					Constants.LevelScore += 2000;
					break;
				
				case "Granny":
					Constants.LevelScore += 750;
					break;
				}
				// Example: Granny with 2 arrows left adds 750 + 5000 = 5750.
				Constants.LevelScore += Constants.total_no_of_arrows * 2500;

				// Get the Screen completed UI
				GameObject screen = InstantiatePoolObject.SpawnPoolObject("LevelComplete").gameObject;
				screen.transform.parent = transform;

				UIManager.UIinstance.OnNextButtonPressed(screen);
				screen.name = "LevelComplete";

				if(Constants.GameMode != 4)
				{
					// The resource path is built from the character name, e.g.
					// "LevelCompleteCharacters/DJAnimation".
					Transform newCharacter = UIManager.UIinstance.SpawnObjectFromResource("UIPrefabs", "LevelCompleteCharacters/"+Constants.CurrentCharacter+"Animation").transform;
					newCharacter.parent = screen.transform.FindChild("ZombieAnimation");
				}
				else
				{
					Transform newCharacter = UIManager.UIinstance.SpawnObjectFromResource("UIPrefabs", "LevelCompleteCharacters/InnocentBoyAnimation").transform;
					newCharacter.parent = screen.transform.FindChild("ZombieAnimation");
				}

				if(Constants.SOUND_STATUS == 0)
				{
					screen.audio.Play();
				}

				if(completemsg != null)
				{
					screen.transform.FindChild("txt-completemsg").GetComponent<LocaleText>().SetLocaleTextID(completemsg);
				}
				else
				{
					screen.transform.FindChild("txt-completemsg").GetComponent<LocaleText>().SetLocaleTextID("lc_txt_msg_1");
				}
			}
			else
			{
				isLevel9HelpCalled = true;
				isDelayFunctionCalled = false;
				// This branch clears this object's own children, not those of GamePlayRootObject.
				foreach(Transform child in transform.Cast<Transform>().ToList())
				{
					if(child.name == "Main Camera")
					{
						child.parent = null;
						foreach(Transform ScreenButton in child)
						{
							DestroyObject(ScreenButton.gameObject);
						}
					}
					else if(child.name != "0_PoolManager_0")
						DestroyObject(child.gameObject);
					
				}

				transform.root.GetComponent<HelpManager>().ShowCharacterHelp("CharactersInfoPopup");
			}
		}
	}
	
	public void CallLevelFailedWithDelay(float time = 2.0f, string failmsg = null, bool isRescueCalledBefore = false)
	{
		// The fallback timer is cancelled on every call, even when a result is already pending.
		CancelInvoke("CheckForLevelFail");
		if(!isDelayFunctionCalled)
		{
			LevelFailScoreBoardAnimation();

			Constants.isBowClicked = true;
			isDelayFunctionCalled = true;

			// In mode 5, on the first call: no arrows left with zombies alive opens the arrow
			// rescue, keeping the message in failMsgForRescue; 2 or more arrows with at most 5
			// zombies opens the general rescue; anything else fails. The latch is cleared first so
			// the rescue can report again. In other modes, running out of arrows opens the arrow
			// rescue unless the message is one of the two named ones.
			if(Constants.no_of_zombies > 0 || Constants.total_no_of_arrows < 0)
			{
				if(!isRescueCalledBefore && Constants.GameMode == 5)
				{
					isDelayFunctionCalled = false;

					if(Constants.total_no_of_arrows <= 0 && Constants.no_of_zombies > 0)
					{
						failMsgForRescue = failmsg;
						ArrowRescueScreen(failmsg);
					}
					else if(Constants.total_no_of_arrows >= 2 && Constants.no_of_zombies <= 5)
					{
						Debug.LogError(ReadFullLevel.RemainZombies +  " : " + Constants.LevelTotalZombies + " : " +Constants.no_of_zombies);
						CallRescueScreen();
					}
					else
						StartCoroutine(LevelFailed(time, failmsg));
				}
				else
				{
					if(!isRescueCalledBefore && Constants.total_no_of_arrows <= 0 && failmsg != "You've Killed Innocent Boy" && failmsg != "Zombie Unicorn Flew Away")
					{
						ArrowRescueScreen(failmsg);
					}
					else
					{
						StartCoroutine(LevelFailed(time, failmsg));
					}
				}
			}
			else
			{
				if(!isRescueCalledBefore && Constants.total_no_of_arrows <= 0 && failmsg != "You've Killed Innocent Boy" && failmsg != "Zombie Unicorn Flew Away")
				{
					ArrowRescueScreen(failmsg);
				}
				else
				{
					StartCoroutine(LevelFailed(time, failmsg));
				}
			}
		}
	}
	
	public IEnumerator LevelFailed(float time, string failmsg = null)
	{
		// The state is checked again after the wait, so a win inside the delay stops the fail
		// screen.
		if(!Constants.isLevelFailed && !Constants.isLevelCompleted)
		{
			yield return new WaitForSeconds(time);
			if(Constants.isLevelFailed || Constants.isLevelCompleted)
				yield break;
			
			StopAllCoroutinesForVelocity();

			Constants.isLevelFailed = true;

			Constants.isPlayingGame = false;

			listOfChildObjects.Clear();

			// Clears this object's children, keeping Main Camera detached and the pool manager in
			// place.
			foreach(Transform child in transform.Cast<Transform>().ToList())
			{
				if(child.name == "Main Camera")
				{
					child.parent = null;
					foreach(Transform ScreenButton in child)
					{
						DestroyObject(ScreenButton.gameObject);
					}
				}
				else if(child.name != "0_PoolManager_0")
					DestroyObject(child.gameObject);
				
			}

			// Get the Screen failed UI
			GameObject screen = InstantiatePoolObject.SpawnPoolObject("LevelFail").gameObject;
			screen.transform.parent = transform;
			screen.name = "LevelFail";

			// The first match wins: mode 2, mode 5, innocent boy in mode 4, "Unicorn",
			// "Zeppeline", then the default. Each branch swaps the message for a locale id; a null
			// message in mode 1 gives the zombie animation and "lf_txt_msg_1".
			if(Constants.GameMode == 2)
			{
				Transform failAnimation = UIManager.UIinstance.SpawnObjectFromResource("UIPrefabs", "LevelFailShipAnimation").transform;
				failAnimation.name = "LevelFailAnimation";
				failAnimation.parent = screen.transform;
				failmsg = "lf_txt_msg_1";
			}
			else if(Constants.GameMode == 5)
			{
				Transform failAnimation = UIManager.UIinstance.SpawnObjectFromResource("UIPrefabs", "LevelFailBalloonAnimation").transform;
				failAnimation.name = "LevelFailAnimation";
				failAnimation.parent = screen.transform;
				failmsg = "lf_txt_msg_2";
			}
			else if(Constants.GameMode == 4 && failmsg == "You've Killed Innocent Boy")
			{
				Transform failAnimation = UIManager.UIinstance.SpawnObjectFromResource("UIPrefabs", "LevelFailInnocentBoy").transform;
				failAnimation.name = "LevelFailAnimation";
				failAnimation.parent = screen.transform;
				failmsg = "lf_txt_msg_4";
			}
			else if(failmsg != null && failmsg.Contains("Unicorn"))
			{
				Transform failAnimation = UIManager.UIinstance.SpawnObjectFromResource("UIPrefabs", "LevelFailZombieUnicornAnimation").transform;
				failAnimation.name = "LevelFailAnimation";
				failAnimation.parent = screen.transform;
				failmsg = "lf_txt_msg_3";
			}
			else if(failmsg != null && failmsg.Contains("Zeppeline"))
			{
				Transform failAnimation = UIManager.UIinstance.SpawnObjectFromResource("UIPrefabs", "LevelFailZeppelineAnimation").transform;
				failAnimation.name = "LevelFailAnimation";
				failAnimation.parent = screen.transform;
				failmsg = "lf_txt_msg_5";
			}
			else
			{
				Transform failAnimation = UIManager.UIinstance.SpawnObjectFromResource("UIPrefabs", "LevelFailZombieAnimation").transform;
				failAnimation.name = "LevelFailAnimation";
				failAnimation.parent = screen.transform;
				if(failmsg != null && failmsg.Contains("Zombies Killed"))
				{
					failmsg = "lf_txt_msg_6";
				}
				else if(failmsg != null && failmsg == "You've Killed Innocent Boy")
				{
					failmsg = "lf_txt_msg_4";
				}
				else
				{
					failmsg = "lf_txt_msg_1";
				}
			}
			// Every branch above assigns an id, so the text is always set.
			if(failmsg != null)
			{
				screen.transform.FindChild("txt-failmsg").GetComponent<LocaleText>().SetLocaleTextID(failmsg);
			}
			// The camera's music stops whatever the sound setting.
			Camera.main.audio.Stop();
			if(Constants.SOUND_STATUS == 0)
			{
				screen.audio.Play();
			}
			UIManager.UIinstance.OnNextButtonPressed(screen);
		}
	}

	public void ArrowRescueScreen(string msg)
	{
		Transform rescueScreen =  UIManager.UIinstance.SpawnObjectFromResource("UIPrefabs", "RescueScreen-Arrow").transform;
		rescueScreen.parent = transform;
		UIManager.UIinstance.Push(rescueScreen.gameObject);
		// Mode 5 passes the message stored when the rescue was chosen.
		if(Constants.GameMode == 5)
			rescueScreen.GetComponent<s_ArrowRescueScreen>().failMsg = failMsgForRescue;
		else
			rescueScreen.GetComponent<s_ArrowRescueScreen>().failMsg = msg;
	}

	public void CallRescueScreen()
	{
		Transform rescueScreen =  UIManager.UIinstance.SpawnObjectFromResource("UIPrefabs", "RescueScreen").transform;
		rescueScreen.parent = transform;
		UIManager.UIinstance.Push(rescueScreen.gameObject);
	}

	private void LevelFailScoreBoardAnimation()
	{
		if(ReadFullLevel.scoreBoard != null)
		{
			if(ReadFullLevel.scoreBoard.FindChild("icon-zombie"))
			{
				tk2dSprite zombieIcon = ReadFullLevel.scoreBoard.FindChild("icon-zombie").GetComponent<tk2dSprite>();
				zombieIcon.spriteId = zombieIcon.GetSpriteIdByName("hade-2");
				if(Constants.SOUND_STATUS == 0)
				{
					// The integer range gives 0 to 3, so a_zombiescoreboard needs at least four
					// clips.
					int rand = Random.Range(0, 4);
					ReadFullLevel.scoreBoard.audio.PlayOneShot(a_zombiescoreboard[rand]);
				}
			}
		}
	}
	
	void OnDestroy()
	{
	}
}
