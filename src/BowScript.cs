/*
 * Drives one bow in the game scene. Start spawns the chosen character as a child of the bow and
 * caches the bow's limbs, back and ropes, then reads the shared arrow prefabs and counts. In game
 * mode 3 it also rides the bow on the scrolling main camera. Gesture events subscribed in OnEnable
 * feed three handlers. A touch that hits the bow calls OnBowClick, which loads an arrow onto the
 * back, draws the string and aims. A drag calls OnBowDrag, which re-aims and flips the character.
 * Release calls OnReleaseBow, which gives the arrow a velocity from the aim. Static flags in
 * Constants and counters in ReadFullLevel are shared with other bows and the HUD. When arrows run
 * out or the bow leaves the screen, CheckForLevelFail reports failure or completion based on the
 * zombie count.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/*	
	APP NAME : ZOMBIE HUNTER
	DESCRIPTION : This script is attched with bow. It functions :
		1) Flips the biw according to the direction in which bow is being dragged.
		2) rotates the bow to the drag direction.
		3) handles the input from the user and accordingly fires the arrow.
*/

public class BowScript : MonoBehaviour {

	/// <summary>
	/// Built from the touch position in onTouchDownFingerE and cast against colliders to find out
	/// whether the bow itself was pressed.
	/// </summary>
	Ray ray;
	RaycastHit hit;
	/// <summary>
	/// left and right are the bow limbs rotated on pull and release. back holds the loaded arrow,
	/// and the code treats three children under back as meaning an arrow is already loaded.
	/// </summary>
	Transform right, left, back, character, ArrowContainer, GamePlayRootObject;
	/// <summary>
	/// The arrow currently on or leaving this bow. It is set in OnBowClick, launched in
	/// OnReleaseBow, and cleared by another bow's OnTriggerEnter when that bow takes over.
	/// </summary>
	public GameObject Arrow;
	/// <summary>
	/// Per-bow pulled state. Drag and release act only when both this and the global
	/// Constants.isBowClicked are true.
	/// </summary>
	bool isBowClicked;
	/// <summary>
	/// Set after a TrippleShotArrow is released. The next touch down anywhere then calls
	/// FireTrippleShotArrow on that arrow instead of starting a new pull.
	/// </summary>
	public bool isTrippleShotArrow;
	/// <summary>
	/// x and y are the pointer's world offset from the bow, and angle is atan2 of that offset in
	/// degrees (-180 to 180). The bow's z rotation is always set to angle + 90.
	/// </summary>
	float x,y,angle;
	Vector3 mousePosition;
	/// <summary>
	/// Random per-axis offsets added to the aim point while the camera is shaking.
	/// </summary>
	float[] ShakepostionArray;
	/// <summary>
	/// Gates all input. It becomes true at the end of Start's setup, and another bow clears it
	/// during the OnTriggerEnter handover.
	/// </summary>
	public bool isBowActivated;
	
	/// <summary>
	/// Tag of an arrow received through OnTriggerEnter. While it is non-null, a touch in normal
	/// mode may pull even with an empty tag queue. It is reset to null once the loaded arrow is
	/// picked up in OnBowClick.
	/// </summary>
	string arrowName;
	
	/// <summary>
	/// Same list object as ReadFullLevel's. Index use in this script is 0 Bomb, 1 Bounce, 2 Drill,
	/// 3 Normal, 4 Tap, 5 TrippleShot, 6 Laser, 7 Poison and 8 ShapeCutter.
	/// </summary>
	List<Transform> arrowTransforms = new List<Transform>();
	/// <summary>
	/// The bow whose arrow struck this one, remembered so the camera and activation can be handed
	/// between the two.
	/// </summary>
	Transform lastBow;
	/// <summary>
	/// Front hand's local x recorded before any tween. The pull moves it to this value + 0.125 and
	/// release to this value - 0.125.
	/// </summary>
	float characterInitialHandPos;
	/// <summary>
	/// Arrow count at Start. In normal mode the HUD slot to hide is totalArrows -
	/// Constants.total_no_of_arrows. With 5 and 5 that is slot 0, and after the decrement to 4 the
	/// next pull hides slot 1.
	/// </summary>
	public int totalArrows;
	/// <summary>
	/// Tracks whether the character is currently mirrored. SetCharacterZpos inverts depths on every
	/// call, so it is only called when this flag actually changes.
	/// </summary>
	bool  isAngleChanged;
	Transform charFrontHand;
	/// <summary>
	/// speed is read from the bow's y euler angle in mode 3 and handed to the background camera.
	/// scrollTime is the camera's vertical scroll duration.
	/// </summary>
	float speed, scrollTime;
	/// <summary>
	/// Read from the bow's x euler angle in Start. It selects which arrow type
	/// CreateNewArrowFromAngelUnicorn adds.
	/// </summary>
	int unicornArrow;
	/// <summary>
	/// Replaced by the finger that pressed the bow, so drags and releases from any other finger are
	/// ignored.
	/// </summary>
	int fingerTouchId = 100;
	
	public AudioClip a_bowstretch;
	public AudioClip a_bowthriller1;

	public AudioClip a_bowthriller2;
	public AudioClip a_arrowrelease1;
	public AudioClip a_arrowrelease2;

	public AudioClip a_bowfalldown;
	
	/// <summary>
	/// Cached segment count so TrajectorySimulation.UpdateSegment is only called when switching
	/// between 8 and 48, except for Tap and Laser arrows.
	/// </summary>
	int trajectorySegmentCount;


	/// <summary>
	/// Swapped between the "rope-1" sprite at rest and the "rope-2" sprite while drawn, with
	/// matching positions.
	/// </summary>
	tk2dSprite rope1,rope2;

	/// <summary>
	/// Runs as a coroutine so it can wait before the later setup and, in mode 3, before the camera
	/// scroll starts.
	/// </summary>
	IEnumerator Start()
	{
		PlayerPrefs.SetInt("isFirstArrowFired", 1);

		//Initialization
		right = transform.FindChild("RightHand");
		left = transform.FindChild("LeftHand");
		back = transform.FindChild("Back");

		//Attaching Character With Bow
		if(Constants.CurrentCharacter == "DJ")
		{
			character = UIManager.UIinstance.SpawnObjectFromResource("Prefabs", "Character-DJ").transform;	
		}
		else if(Constants.CurrentCharacter == "Rugby")
		{
			character = UIManager.UIinstance.SpawnObjectFromResource("Prefabs", "Character-Rugby").transform;	
		}
		else if(Constants.CurrentCharacter == "Pot")
		{
			character = UIManager.UIinstance.SpawnObjectFromResource("Prefabs", "Character-Pot").transform;	
		}
		else {
			character = UIManager.UIinstance.SpawnObjectFromResource("Prefabs", "Character-Granny").transform;	
		}

		character.parent = transform;


		// A z rotation above 180 means the bow faces left. The character is then mirrored on y and
		// its part depths inverted, and isAngleChanged is set so later flips stay in step.
		if(transform.eulerAngles.z > 180)
		{
			character.localEulerAngles = new Vector3(0, 180, -90);
			character.localPosition = new Vector3(0.05f, -0.9f, 0);

			isAngleChanged = true;
			SetCharacterZpos();
		}
		else
		{
			character.localEulerAngles = new Vector3(0, 0, 270);
			character.localPosition = new Vector3(-0.05f, -0.9f, 0);
		}
		charFrontHand = character.FindChild("FrontHand");
		// Captured before any tween so the pull and release offsets stay relative to the rest
		// pose.
		characterInitialHandPos = charFrontHand.localPosition.x;
		rope1 = transform.FindChild("Rope-1").GetComponent<tk2dSprite>();
		rope2 = transform.FindChild("Rope-2").GetComponent<tk2dSprite>();

		ShakepostionArray = new float[]{-3,-2.5f,2.5f,3};
		ArrowContainer = GameObject.Find("ArrowContainer").transform;

		// Everything below, including reading arrowTransforms from ReadFullLevel, runs only after
		// this yield rather than in the same frame as the spawn above.
		yield return new WaitForSeconds(0f);

		// Assigns a reference to ReadFullLevel's list, so later changes there are seen here.
		arrowTransforms = transform.root.GetComponent<ReadFullLevel>().arrowTransforms;
		totalArrows = Constants.total_no_of_arrows;
		
	
			// Mode 3 scrolls the camera up 16 units per screen beyond the first, with time equal
			// to distance. For 3 screens that is y 32 over 32 s. At the end SendBowOutOfScreen
			// runs on this bow.
			if (Constants.GameMode == 3)
			{
			// If bow moving mode is active inside top n bottom screen.
			
				speed = transform.eulerAngles.y;
				GamePlayRootObject = transform.root;
				yield return new WaitForSeconds(0.5f);
				
				scrollTime = 16 * (GamePlayCameraScript.totalScreen - 1);
				iTween.MoveTo(Camera.main.gameObject, iTween.Hash("y", 16 * (GamePlayCameraScript.totalScreen -1), 
						"time", scrollTime, "easetype", "linear", "oncomplete","SendBowOutOfScreen",
						"oncompletetarget",gameObject));

			
				GameObject.Find("BackgroundCamera").GetComponent<BackgroundCameraScript>().StartTopBottomModeAnimation(speed);
				// Bow is reparented under the camera and the camera under the level root, so the
				// bow moves with the scroll.
				Transform rootObject = transform.root;
				transform.parent = Camera.main.transform;
				Camera.main.transform.parent = rootObject;
			
			
				isBowActivated = true;
			}
			else
			{
				GamePlayRootObject = transform.root;
				isBowActivated = true;
			}
			// Rounds the x angle into an arrow selector. For example, an x of 3.0 gives
			// unicornArrow 3, a Drill arrow.
			if(transform.eulerAngles.x > 0.9f )
			{
				unicornArrow = Mathf.FloorToInt(Mathf.Round(transform.eulerAngles.x));
			}
			
			transform.root.FindChild("GamePlayHUD").GetComponent<GamePlayHUD>().Bow = transform; // Get Reference Of This Bow In Controller..
			
			// Cached from the trajectory line so the checks in OnBowClick can skip redundant
			// UpdateSegment calls.
			trajectorySegmentCount = transform.FindChild("TrajectoryLine").GetComponent<TrajectorySimulation>().segmentCount;
			
			// Levels 1 to 7 always get the long 48-segment trajectory guide.
			if(Constants.CURRENT_LEVEL <= 7)
			{
				Constants.isTrajectoryPowerActive = true;
				transform.FindChild("TrajectoryLine").GetComponent<TrajectorySimulation>().UpdateSegment(48);
			}
	}
	
	/// <summary>
	/// Called by iTween when the mode 3 scroll finishes, or from EnableBow. It detaches the bow and
	/// camera from each other, then floats the bow up 15 units over 15 s. CheckForLevelFail is then
	/// called on this object, because iTween's default complete target is the tweened object.
	/// </summary>
	public void SendBowOutOfScreen()
	{
		transform.parent = transform.root;
		Camera.main.transform.parent = null;
		iTween.MoveTo(gameObject, iTween.Hash("y", transform.position.y + 15,"time" , 15f , "easetype" , "linear", "oncomplete" , "CheckForLevelFail"));

		GameObject.Find("BackgroundCamera").GetComponent<BackgroundCameraScript>().StopTopBottomModeAnimation();
	}
	
	/// <summary>
	/// Only counts as leaving when the bow is above y 10, that is, after it has floated upward.
	/// </summary>
	void OnBecameInvisible()
	{	
		if(transform.position.y > 10)
		{		
			CheckForLevelFail();
		}	
	}

	
	// Bow moved out of the Screen...Call Level Failed..!
	
	void CheckForLevelFail()
	{
		// Zombies still alive means failure after a 2 s delay. Otherwise the level completes after
		// 2 s. Outside mode 3, any tween still running on the bow is stopped first.
		if(Constants.no_of_zombies > 0 )
		{
			if(Constants.GameMode == 3)
			{
			}
			else
			{
				if(GetComponent<iTween>()){
					iTween.Stop(gameObject);
				}
			}
			transform.root.GetComponent<GamePlayCameraScript>().CallLevelFailedWithDelay(2,null, false);
		}
		else
		{
			transform.root.GetComponent<GamePlayCameraScript>().CallLevelCompletedWithDelay(2);
		}
	}
	
	/// <summary>
	/// Mouse and touch events go to the same three handlers. They are removed in OnDisable, so a
	/// bow hidden by DisableBow receives no input.
	/// </summary>
	void OnEnable()
	{		
		Gesture.onMouse1DownFingerE += onTouchDownFingerE;
		Gesture.onMouse1UpFingerE += onTouchUpFingerE;
		Gesture.onMouseFingerE += onTouchFingerE; 
		
		
		Gesture.onTouchDownFingerE += onTouchDownFingerE;
		Gesture.onTouchUpFingerE += onTouchUpFingerE;
		Gesture.onTouchFingerE += onTouchFingerE; 			
	}
	
	void OnDisable()
	{		
		Gesture.onMouse1DownFingerE -= onTouchDownFingerE;
		Gesture.onMouse1UpFingerE -= onTouchUpFingerE;
		Gesture.onMouseFingerE -= onTouchFingerE; 
		
		Gesture.onTouchDownFingerE -= onTouchDownFingerE;
		Gesture.onTouchUpFingerE -= onTouchUpFingerE;
		Gesture.onTouchFingerE -= onTouchFingerE; 
		
	}
	
	/// <summary>
	/// Drag updates the aim only for the finger that started this pull, and not while help has
	/// fixed the bow angle.
	/// </summary>
	void onTouchFingerE (Vector2 pos, int fingerId) 
	{	
		if(Constants.isBowClicked && isBowClicked && isBowActivated && !HelpManager.isFixBowAngle && fingerTouchId == fingerId)
		{
			OnBowDrag();
		}
	}
	/// <summary>
	/// Release does not check HelpManager.isFixBowAngle, so a fixed-angle pull can still be fired.
	/// </summary>
	void onTouchUpFingerE (Vector2 pos, int fingerId) 
	{	
		if(Constants.isBowClicked && isBowClicked  && isBowActivated && fingerTouchId == fingerId)
		{
			fingerTouchId = fingerId;
			OnReleaseBow();
		}
	}
	/// <summary>
	/// Handles two cases. A pending triple shot fires its extra arrows on a touch anywhere.
	/// Otherwise a new pull needs all of these: a ray hit within 10 units on a collider with the
	/// bow's own name, no picture help, no other bow already pulled, an active bow and an unpaused
	/// timescale.
	/// </summary>
	void onTouchDownFingerE (Vector2 pos, int fingerId) 
	{
		ray = Camera.main.ScreenPointToRay(new Vector3(pos.x, pos.y, 0));
		
		if(isTrippleShotArrow && Arrow != null)
		{
		// Trigger major arrow from shot arrow...
			isTrippleShotArrow = false;
			Arrow.GetComponent<ArrowScript>().FireTrippleShotArrow();
			
			if(Constants.CURRENT_LEVEL == 3)
			{
				PlayerPrefs.SetInt("LevelInstruction", 2);
			}
		}
		else if(Physics.Raycast(ray,out hit,10) && hit.transform.name == transform.name  && !HelpManager.isPictureHelp && !Constants.isBowClicked &&
		 isBowActivated  && Time.timeScale == 1f  )
		{
			fingerTouchId = fingerId;
			// Normal mode needs an arrow source: a queued tag, an arrow received from another bow,
			// or one already on the back. It pulls through OnBowClick's default arguments.
			if(Constants.ArrowTags.Count > 0 || arrowName != null || back.childCount == 3)
			{
				if(Constants.GameMode == (int)Constants.GAMEMODE.NORMAL)
				{
					OnBowClick();
				}
			}
			// In other modes the selected type in ReadFullLevel.CurrentArrow decides the counter
			// and prefab. A type whose count is 0 does nothing, so the touch does not pull.
			if(Constants.GameMode != (int)Constants.GAMEMODE.NORMAL)
			{
			if(ReadFullLevel.CurrentArrow.Equals("NormalArrow"))
			{
					// Count is taken only if no arrow is loaded yet. For example, 3 Normal arrows
					// with FreeArrowLoaded 0 becomes 2, the HUD label reads "2", and OnBowClick
					// receives 2. With FreeArrowLoaded set, the label is skipped and the count is
					// lowered again.
					if(ReadFullLevel.normalArrowCnt > 0)
					{//if shown arrow is in container, not in bow's back, then onclick decrement count...
						if(back.childCount < 3 )
						{
							ReadFullLevel.normalArrowCnt--;	
						}
						//////////////////////// unlimited arrow
						if(PlayerPrefs.GetInt("FreeArrowLoaded", 0) == 0)
						{
							ArrowContainer.GetChild(ReadFullLevel.selectedArrowIndex).FindChild("Count").GetComponent<TextMesh>().text = ReadFullLevel.normalArrowCnt.ToString();
						}
						else
						{
							ReadFullLevel.normalArrowCnt--;
						}
						OnBowClick(arrowTransforms[3], ReadFullLevel.normalArrowCnt);
										
					}
			}
			else if(ReadFullLevel.CurrentArrow.Equals("TrippleShotArrow"))
			{	
					// Same steps as the Normal branch, using the triple-shot counter and prefab
					// index 5.
					if(ReadFullLevel.trippleshotArrowCnt > 0)
					{//if shown arrow is in container, not in bow's back, then onclick decrement count...
						if(back.childCount < 3 )
						{
							ReadFullLevel.trippleshotArrowCnt--;
						}
						//////////////////////// unlimited arrow
						if(PlayerPrefs.GetInt("FreeArrowLoaded", 0) == 0)
						{
							
							ArrowContainer.GetChild(ReadFullLevel.selectedArrowIndex).FindChild("Count").GetComponent<TextMesh>().text = ReadFullLevel.trippleshotArrowCnt.ToString();
						}
						else
						{
							ReadFullLevel.trippleshotArrowCnt--;
						}
						OnBowClick(arrowTransforms[5], ReadFullLevel.trippleshotArrowCnt);
										
					}
			}
			else if(ReadFullLevel.CurrentArrow.Equals("TapArrow"))
			{	
					// Same steps using the tap counter and prefab index 4.
					if(ReadFullLevel.tapArrowCnt > 0)
					{//if shown arrow is in container, not in bow's back, then onclick decrement count...
						if(back.childCount < 3 )
						{
							ReadFullLevel.tapArrowCnt--;
						}
						//////////////////////// unlimited arrow
						if(PlayerPrefs.GetInt("FreeArrowLoaded", 0) == 0)
						{
							ArrowContainer.GetChild(ReadFullLevel.selectedArrowIndex).FindChild("Count").GetComponent<TextMesh>().text = ReadFullLevel.tapArrowCnt.ToString();
						}
						else
						{
							ReadFullLevel.tapArrowCnt--;
						}
						OnBowClick(arrowTransforms[4], ReadFullLevel.tapArrowCnt);
										
					}
			}
			else if(ReadFullLevel.CurrentArrow.Equals("DrillArrow"))
			{	
					// Same steps using the drill counter and prefab index 2.
					if(ReadFullLevel.drillArrowCnt > 0)
					{//if shown arrow is in container, not in bow's back, then onclick decrement count...
						if(back.childCount < 3 )
						{
							ReadFullLevel.drillArrowCnt--;
						}
						//////////////////////// unlimited arrow
						if(PlayerPrefs.GetInt("FreeArrowLoaded", 0) == 0)
						{
							ArrowContainer.GetChild(ReadFullLevel.selectedArrowIndex).FindChild("Count").GetComponent<TextMesh>().text = ReadFullLevel.drillArrowCnt.ToString();
						}
						else
						{
							ReadFullLevel.drillArrowCnt--;
						}
						OnBowClick(arrowTransforms[2], ReadFullLevel.drillArrowCnt);
										
					}
			}
			else if(ReadFullLevel.CurrentArrow.Equals("BounceArrow"))
			{	
					// Same steps using the bounce counter and prefab index 1.
					if(ReadFullLevel.bounceArrowCnt > 0)
					{//if shown arrow is in container, not in bow's back, then onclick decrement count...
						if(back.childCount < 3 )
						{
							ReadFullLevel.bounceArrowCnt--;
						}
						//////////////////////// unlimited arrow
						if(PlayerPrefs.GetInt("FreeArrowLoaded", 0) == 0)
						{
							ArrowContainer.GetChild(ReadFullLevel.selectedArrowIndex).FindChild("Count").GetComponent<TextMesh>().text = ReadFullLevel.bounceArrowCnt.ToString();
						}
						else
						{
							ReadFullLevel.bounceArrowCnt--;
						}
						OnBowClick(arrowTransforms[1], ReadFullLevel.bounceArrowCnt);
										
					}
			}
			else if(ReadFullLevel.CurrentArrow.Equals("BombArrow"))
			{	
					// Same steps using the bomb counter and prefab index 0.
					if(ReadFullLevel.bombArrowCnt > 0)
					{//if shown arrow is in container, not in bow's back, then onclick decrement count...
						if(back.childCount < 3 )
						{
							ReadFullLevel.bombArrowCnt--;
						}
						//////////////////////// unlimited arrow
						if(PlayerPrefs.GetInt("FreeArrowLoaded", 0) == 0)
						{
							ArrowContainer.GetChild(ReadFullLevel.selectedArrowIndex).FindChild("Count").GetComponent<TextMesh>().text = ReadFullLevel.bombArrowCnt.ToString();
						}
						else
						{
							ReadFullLevel.bombArrowCnt--;
						}
						OnBowClick(arrowTransforms[0], ReadFullLevel.bombArrowCnt);
										
					}
			}
			
			else if(ReadFullLevel.CurrentArrow.Equals("LaserArrow"))
			{
					// Same steps using the laser counter and prefab index 6.
					if(ReadFullLevel.laserArrowCnt > 0)
					{//if shown arrow is in container, not in bow's back, then onclick decrement count...
						if(back.childCount < 3 )
						{
							ReadFullLevel.laserArrowCnt--;	
						}
						//////////////////////// unlimited arrow
						if(PlayerPrefs.GetInt("FreeArrowLoaded", 0) == 0)
						{
							ArrowContainer.GetChild(ReadFullLevel.selectedArrowIndex).FindChild("Count").GetComponent<TextMesh>().text = ReadFullLevel.laserArrowCnt.ToString();
						}
						else
						{
							ReadFullLevel.laserArrowCnt--;
						}
						OnBowClick(arrowTransforms[6], ReadFullLevel.laserArrowCnt);
										
					}
			}
			
			else if(ReadFullLevel.CurrentArrow.Equals("PoisonArrow"))
			{
					// Same steps using the poison counter and prefab index 7.
					if(ReadFullLevel.poisonArrowCnt > 0)
					{//if shown arrow is in container, not in bow's back, then onclick decrement count...
						if(back.childCount < 3 )
						{
							ReadFullLevel.poisonArrowCnt--;	
						}
						//////////////////////// unlimited arrow
						if(PlayerPrefs.GetInt("FreeArrowLoaded", 0) == 0)
						{
							ArrowContainer.GetChild(ReadFullLevel.selectedArrowIndex).FindChild("Count").GetComponent<TextMesh>().text = ReadFullLevel.poisonArrowCnt.ToString();
						}
						else
						{
							ReadFullLevel.poisonArrowCnt--;
						}
						OnBowClick(arrowTransforms[7], ReadFullLevel.poisonArrowCnt);
										
					}
			}
			else if(ReadFullLevel.CurrentArrow.Equals("ShapeCutterArrow"))
			{
					// Same steps using the shape cutter counter and prefab index 8.
					if(ReadFullLevel.shapeCutterArrowCnt > 0)
					{//if shown arrow is in container, not in bow's back, then onclick decrement count...
						if(back.childCount < 3 )
						{
							ReadFullLevel.shapeCutterArrowCnt--;	
						}
						//////////////////////// unlimited arrow
						if(PlayerPrefs.GetInt("FreeArrowLoaded", 0) == 0)
						{
							ArrowContainer.GetChild(ReadFullLevel.selectedArrowIndex).FindChild("Count").GetComponent<TextMesh>().text = ReadFullLevel.shapeCutterArrowCnt.ToString();
						}
						else
						{
							ReadFullLevel.shapeCutterArrowCnt--;
						}
						OnBowClick(arrowTransforms[8], ReadFullLevel.shapeCutterArrowCnt);
										
					}
			}
			
			}
			
		}
	}
	/// <summary>
	/// Scans the first five HUD slots in order and reads the tag of each slot's first child. The
	/// first type that still has arrows becomes ReadFullLevel.CurrentArrow, the HUD highlight
	/// moves, and a one-second particle appears at the bow. If no type has arrows left,
	/// CurrentArrow is left unchanged. The container must have at least five slots, each with a
	/// child.
	/// </summary>
	void CheckForNextArrow()
	{
		bool isNextArrowFound = false;
		for(int i = 0; i < 5; i ++)
		{
		string tag = ArrowContainer.GetChild(i).GetChild(0).tag; // get tag ..
			switch(tag)
			{
			case "NormalArrow":
				if(ReadFullLevel.normalArrowCnt  > 0 )
				{
					ReadFullLevel.CurrentArrow = "NormalArrow";
					isNextArrowFound = true;
				}
				break;
				
			case "TrippleShotArrow":
				if(ReadFullLevel.trippleshotArrowCnt > 0)
				{
					ReadFullLevel.CurrentArrow = "TrippleShotArrow";
					isNextArrowFound = true;
				}
				break;
				
			case "TapArrow":
				if(ReadFullLevel.tapArrowCnt  > 0 )
				{
					ReadFullLevel.CurrentArrow = "TapArrow";
					isNextArrowFound = true;
				}
				break;
				
			case "DrillArrow":
				if(ReadFullLevel.drillArrowCnt > 0)
				{
					ReadFullLevel.CurrentArrow = "DrillArrow";
					isNextArrowFound = true;
				}
				break;
			
			case "BounceArrow":
				if(ReadFullLevel.bounceArrowCnt  > 0 )
				{
					ReadFullLevel.CurrentArrow = "BounceArrow";
					isNextArrowFound = true;
				}
				break;
				
			case "BombArrow":
				if(ReadFullLevel.bombArrowCnt > 0)
				{
					ReadFullLevel.CurrentArrow = "BombArrow";
					isNextArrowFound = true;
				}
				break;
			
			case "LaserArrow":
				if(ReadFullLevel.laserArrowCnt > 0)
				{
					ReadFullLevel.CurrentArrow = "LaserArrow";
					isNextArrowFound = true;
				}
				break;
				
			case "PoisonArrow":
				if(ReadFullLevel.poisonArrowCnt > 0)
				{
					ReadFullLevel.CurrentArrow = "PoisonArrow";
					isNextArrowFound = true;
				}
				break;
				
			case "ShapeCutterArrow":
				if(ReadFullLevel.shapeCutterArrowCnt > 0)
				{
					ReadFullLevel.CurrentArrow = "ShapeCutterArrow";
					isNextArrowFound = true;
				}
				break;
			}
			if(isNextArrowFound)
			{
				ArrowContainer.parent.GetComponent<ArrowTap>().ChangeSelectedArrowPosition();
		Transform arrowChange = InstantiatePoolObject.SpawnPoolObject("ArrowChangeParticle");
		arrowChange.gameObject.AddComponent<AutoDestroyScript>().DestoryGameObject(1.0f);
		arrowChange.parent = transform.root;
		arrowChange.position = new Vector3(transform.position.x, transform.position.y, -5.1f);
				break;
		}
		}

		
	}
	
		/// <summary>
		/// Starts a pull. Normal mode ignores arrowtransform and takes its prefab from
		/// Constants.ArrowTags. Other modes pass the prefab and the remaining count of that type.
		/// It also disables camera drag and pinch, which SetAllowDrag turns back on 0.05 s later.
		/// </summary>
		public void OnBowClick(Transform arrowtransform = null, int arrowCount = 0) // Occurs When Bow Is Clicked..
		{
		StartCoroutine(PlayClickSound(1));
		isBowClicked = true;	
		Constants.isBowClicked = true;
		Constants.isDragAvailable = false;
		Constants.isPinchZoomAvailable = false;

		// Rotate and Move bow hands for click animation...
		iTween.RotateTo(left.gameObject,iTween.Hash("z",90,"time",0.1f,"easetype","linear","islocal",true));
		iTween.RotateTo(right.gameObject,iTween.Hash("z",270,"time",0.1f,"easetype","linear","islocal",true));
		iTween.MoveTo(charFrontHand.gameObject,iTween.Hash("x",characterInitialHandPos + 0.125f,"time",0.1f,"easetype","linear","islocal",true));
		iTween.MoveTo(back.gameObject,iTween.Hash("y",-0.85f,"time",0.1f,"easetype","linear","islocal",true));
		
		// Both ropes look up "rope-2" through rope1's sprite collection, so the two ropes must
		// share one collection.
		rope1.spriteId = rope1.GetSpriteIdByName("rope-2");
		rope1.transform.localPosition = new Vector3(-0.5f, -0.4f, -0.02f);
		rope2.spriteId = rope1.GetSpriteIdByName("rope-2");
		rope2.transform.localPosition = new Vector3(0.5f, -0.4f, -0.02f);
		// Get distance between the mouse position and the world position of the bow GamePlayObject...
		mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);

		// Aim is taken from Input.mousePosition in world space, not from the gesture position
		// passed to the touch handler.
		x = mousePosition.x -  transform.position.x;
		y = mousePosition.y -  transform.position.y;

		// Finally, calculate the angle , overlay it on at z axis of the mouse to find the direction of the arrow...
		angle = Mathf.Atan2(y,x) * Mathf.Rad2Deg;

		// On level 1 the angle is forced to -165 unless help step 2 is active and the pointer
		// already lies between -170 and -160.
		if(Constants.CURRENT_LEVEL == 1)	
		{
			if (Mathf.Round(angle) >= -170 && Mathf.Round(angle) <= -160 && PlayerPrefs.GetInt("LevelInstruction",0) == 2)
			{
			}
			else
			{	
				angle = -165;
			}
		}

		/// Arrow SpawnningL
		if(Constants.GameMode == (int)Constants.GAMEMODE.NORMAL)
		{
			// For HardCore Mode, arrow will be directly seleceted from c onstants.ArrowTags list
			if(back.childCount < 3) // To Make Sure that at a time only one arrow is there at bow back.
			{
				// Consumes the head of the tag queue, then hides the HUD slot of the arrow just
				// used before lowering the shared count. With totalArrows 5 and 5 remaining, slot
				// 0 is hidden and the count becomes 4.
				Arrow = InstantiatePoolObject.SpawnPoolObject(Constants.ArrowTags[0].tag).gameObject; // As always arrow will be first arrow in arrow tags.
				Arrow.SetActive(true);
				Arrow.collider.enabled = false;
				Arrow.transform.eulerAngles = back.eulerAngles;
				Arrow.transform.parent = back;
				Arrow.transform.localPosition = new Vector3(0 , 1 , 0);
				Constants.ArrowTags.RemoveAt(0);
				ArrowContainer.GetChild(totalArrows - Constants.total_no_of_arrows).GetChild(0).gameObject.SetActive(false);
				Constants.total_no_of_arrows--; // After arrow releasing reinitialized at OnReleaseBow()
			}
			else // If Arrow Count is greater than 2 ( one child always be archor ).
			{
				// An arrow is already loaded, so it is reused. The loaded arrow is the back's
				// child whose name lacks "Side".
				foreach(Transform arrow in back)
				{
					if(!arrow.name.Contains("Side"))
					{
						Arrow = arrow.gameObject;
						Arrow.collider.enabled = false;
						arrowName = null;
					}
				}
			}
			
		}
		else if(Constants.GameMode != (int)Constants.GAMEMODE.NORMAL)
		{
			if(back.childCount < 3) // To Make Sure that at a time only one arrow is there at bow back.
			{
				// The per-type counter was already handled in onTouchDownFingerE. Here only the
				// shared total is lowered, and only when a fresh arrow is spawned.
				Constants.total_no_of_arrows--; 
				Arrow = GamePlayRootObject.GetComponent<InstantiatePoolObject>().SpawnObjectFromPool(arrowtransform).gameObject;
				Arrow.SetActive(true);
				Arrow.collider.enabled = false;
				Arrow.transform.eulerAngles = back.eulerAngles;
				Arrow.transform.parent = back;
				Arrow.transform.localPosition = new Vector3(0 , 1 , 0);
				// After arrow releasing , reinitialized at OnReleaseBow()
			}
			else // If Arrow Count is greater than 2 ( one child always be archor ).
			{
				foreach(Transform arrow in back)
				{
					if(!arrow.name.Contains("Side"))
					{
						Arrow = arrow.gameObject;
						Arrow.collider.enabled = false;
						arrowName = null;
					}
				}
			}
		}

		// Once the selected type is used up by this pull, the next available type is chosen ahead
		// of the next touch.
		if(Constants.GameMode != (int)Constants.GAMEMODE.NORMAL && arrowCount <= 0)
		{
			CheckForNextArrow();
		}


		// Finally, Trajectory Assignment...
		TrajectorySimulation.ArrowTag = Arrow.tag;
		// Tap and Laser arrows always get the 48-segment line. Other arrows get 48 only while the
		// trajectory power is active and 8 otherwise.
		if(Arrow.tag == "TapArrow" || Arrow.tag == "LaserArrow")
		{
			trajectorySegmentCount = 48;
			transform.FindChild("TrajectoryLine").GetComponent<TrajectorySimulation>().UpdateSegment(trajectorySegmentCount);
		}
		else 
		{
			if(!Constants.isTrajectoryPowerActive)
			{
				if(trajectorySegmentCount != 8)
				{
					trajectorySegmentCount = 8;
					transform.FindChild("TrajectoryLine").GetComponent<TrajectorySimulation>().UpdateSegment(trajectorySegmentCount);
				}
			}
			else
			{
				if(trajectorySegmentCount != 48)
				{
					trajectorySegmentCount = 48;
					transform.FindChild("TrajectoryLine").GetComponent<TrajectorySimulation>().UpdateSegment(trajectorySegmentCount);
				}
			}
		}
		
		// Bow z is angle + 90, normalised to 0–360. A pointer straight left (angle 180) gives 270,
		// so the character is mirrored. A pointer straight right (angle 0) gives 90, so it is not.
		// The -165 default gives 285, so it is mirrored.
		if(!HelpManager.isFixBowAngle)
		{
			transform.rotation = Quaternion.Euler(new Vector3(0,0,angle+ 90));

			if(transform.eulerAngles.z > 180)
			{
				character.rotation = Quaternion.Euler(new Vector3(0,180,180 - angle));
				character.localPosition = new Vector3(0.05f , -0.9f , 0);
				if(!isAngleChanged)
				{
					isAngleChanged = true;
					SetCharacterZpos();
				}
			}
			else
			{
				character.rotation = Quaternion.Euler(new Vector3(0,0,angle));
				character.localPosition = new Vector3(-0.05f , -0.9f , 0);
				if(isAngleChanged)
				{
					isAngleChanged = false;
					SetCharacterZpos();
				}
			}
		}
		
		// Started by name. It re-enables camera drag and pinch after 0.05 s, even while the bow is
		// still drawn.
		StartCoroutine("SetAllowDrag");


		// The eye follows the new arrow only while its door is closed.
		if(!EyeScript.isDoorOpen)
		{
			EyeScript.followingArrow = Arrow.transform;
		}


		// Cleared so a triple-shot flag left over from an earlier shot cannot divert the next
		// touch.
		isTrippleShotArrow = false;
	}

	/// <summary>
	/// Fires the arrow that OnBowClick loaded. It uses the last aim point stored in mousePosition
	/// by the click or drag.
	/// </summary>
	void OnReleaseBow()
	{ 
	
		PlayerPrefs.SetInt("FreeArrowLoaded", 0);
		// Stops the thriller loop by name, which works because PlayClickSound starts it by name.
		StopCoroutine("RepeatThrillerSound");
		StartCoroutine(PlayClickSound(2));
			PlayerPrefs.SetInt("isFirstArrowFired", 1);
			Constants.totalArrowFired++;
				// set last arrow particle

			if(Constants.total_no_of_arrows == 2 && Constants.GameMode != (int)Constants.GAMEMODE.NORMAL)
			{
				foreach(Transform child in ArrowContainer)
				{
					if( child.childCount > 0 && ReadFullLevel.CurrentArrow == child.GetChild(0).tag )
					{
						Transform lastArrowParticle = InstantiatePoolObject.SpawnPoolObject("LastArrowParticle");
						if(Constants.SOUND_STATUS == 0) lastArrowParticle.audio.Play();
						lastArrowParticle.parent = child.GetChild(0).parent.transform;
						lastArrowParticle.localPosition = new Vector3(0.2f,0,-0.1f);
						
					}
				}
			}
			
			// Clearing both flags here lets any bow accept a new pull.
			isBowClicked = false;
			Constants.isBowClicked = false;
			
			if(Constants.GameMode == (int)Constants.GAMEMODE.NORMAL)
			{
				Camera.main.GetComponent<CameraZoomInOut>().dragOrigin = Input.mousePosition;
			}
			
			// Reverses the pull tweens: limbs go to 45 and 315, the hand goes to its rest x -
			// 0.125, and the back goes to y -0.25.
			iTween.RotateTo(left.gameObject,iTween.Hash("z",45,"time",0.1f,"easetype","linear","islocal",true));
			iTween.RotateTo(right.gameObject,iTween.Hash("z",315,"time",0.1f,"easetype","linear","islocal",true));
			iTween.MoveTo(charFrontHand.gameObject,iTween.Hash("x",characterInitialHandPos - 0.125f,"time",0.1f,"easetype","linear","islocal",true));
			iTween.MoveTo(back.gameObject,iTween.Hash("y",-0.25f,"time",0.1f,"easetype","linear","islocal",true));
			
			rope1.spriteId = rope1.GetSpriteIdByName("rope-1");
			rope1.transform.localPosition = new Vector3(-0.45f, 0.05f, -0.02f);
			rope2.spriteId = rope1.GetSpriteIdByName("rope-1");
			rope2.transform.localPosition = new Vector3(0.45f, 0.05f, -0.02f);
			
			// With a fixed help angle or on level 1, the aim point becomes the bow back itself.
			// The launch direction then comes from the arrow's position relative to the back.
			if(HelpManager.isFixBowAngle || Constants.CURRENT_LEVEL == 1)
			{
				HelpManager.isFixBowAngle = false;
				mousePosition = back.position;
			}
			/// Shoot The Arrow...
			float distance_x, distance_y;
			// Direction runs from the aim point to the arrow, opposite to the pointer, so pulling
			// behind the bow sends the arrow forward. Shake adds one of ±2.5 or ±3 to each axis at
			// random.
			if(GamePlayCameraScript.isShakeCameraPosition)
			{
				distance_x = Arrow.transform.position.x - ( mousePosition.x  + ShakepostionArray[Random.Range(0, ShakepostionArray.Length)]);
				distance_y = Arrow.transform.position.y -  ( mousePosition.y   + ShakepostionArray[Random.Range(0, ShakepostionArray.Length)]);
			}
			else
			{
				distance_x = Arrow.transform.position.x - mousePosition.x;
				distance_y = Arrow.transform.position.y -  mousePosition.y;
			}
			// Speed is 35 × 0.4 = 14 on y. On x it is 14 for Tap and Laser arrows and 30 × 0.4 =
			// 12 for others. For example, a pointer straight left of a normal arrow gives angle 0
			// and velocity (12, 0). A pointer straight below it gives (0, 14).
			float AngleRad = Mathf.Atan2(distance_y,distance_x);
			float directionY = 35 * Mathf.Sin(AngleRad);
			float directionX;
			
			if(Arrow.tag == "TapArrow" || Arrow.tag == "LaserArrow")
			{
				directionX = 35 * Mathf.Cos(AngleRad);
				Arrow.rigidbody.isKinematic = false;
				Arrow.rigidbody.velocity = new Vector3(directionX *0.4f , directionY*0.4f , 0);
				Arrow.GetComponent<ArrowScript>().FireTapArrow();
			}
			else 
			{
				directionX = 30 * Mathf.Cos(AngleRad);
				Arrow.rigidbody.isKinematic = false;
				Arrow.rigidbody.velocity = new Vector3(directionX *0.4f , directionY*0.4f , 0);
				
				
				/// Trigger first arrow which is special case arrow...
				Arrow.GetComponent<ArrowScript>().FireArrow();
				// Sets the pending flag so the next touch anywhere fires the two extra arrows. It
				// also triggers the level 3 help and, in mode 4, the daily challenge counter.
				if(Arrow.tag == "TrippleShotArrow") // It ll fire next 2 arrows also...
				{
					isTrippleShotArrow = true;
					if(Constants.CURRENT_LEVEL == 3)
					{
						PlayerPrefs.SetInt("LevelInstruction",1);
						transform.root.GetComponent<HelpManager>().RecreateHelp(0.4f, "ShowHelpLevel3");
					}
					
					if(Constants.GameMode == 4)
	{
				DailyChallanges_Manager.UpdateDailyChallengeObjectCounter(36, 1);//shoot X number of tripple shot arrows
	}
				}
				else if(Arrow.tag == "NormalArrow")
				{
					DailyChallanges_Manager.UpdateDailyChallengeObjectCounter(45, 1);//shoot X number of Normal arrows
				}
			}
			
			// On level 20 with four arrows left, a laser shot sets the global pulled flag again,
			// which blocks new pulls, and schedules the level 20 help after 2 s.
			if(Constants.CURRENT_LEVEL == 20 && Constants.total_no_of_arrows == 4)
			{
				if(Arrow.tag == "LaserArrow" )
				{
					Constants.isBowClicked = true;
					transform.root.GetComponent<HelpManager>().RecreateHelp(2f, "ShowHelpLevel20");
				}
			}
	
			// When the count runs out, a stored free arrow whose name contains "Arrow" is loaded
			// instead. Otherwise non-normal modes check for failure after 2.5 s, and normal mode
			// marks the arrow as the last one.
			if(Constants.total_no_of_arrows <= 0 )
			{
				
				if(PlayerPrefs.GetString("FreeArrow", string.Empty) != string.Empty && PlayerPrefs.GetString("FreeArrow", string.Empty).Contains("Arrow")) // Unlimited arrow
				{
					//Load Free Arrow
					if(Arrow != null && Arrow.GetComponent<ArrowScript>())
					{
						Arrow.GetComponent<ArrowScript>().isLastArrow = false;
					}
					ArrowContainer.parent.GetComponent<GamePlayHUD>().LoadFreeArrow();
					Transform arrowChange = InstantiatePoolObject.SpawnPoolObject("ArrowChangeParticle");
					arrowChange.gameObject.AddComponent<AutoDestroyScript>().DestoryGameObject(1.0f);
					arrowChange.parent = transform.root;
					arrowChange.position = new Vector3(transform.position.x, transform.position.y, -5.1f);

				}
				else if(Constants.GameMode != (int)Constants.GAMEMODE.NORMAL)
				{
					Invoke("CheckForLevelFail",2.5f);
				}
				else
				{
					Arrow.GetComponent<ArrowScript>().isLastArrow = true;
				}
			}
	}

	/// <summary>
	/// Re-aims the bow at the pointer every drag event. On level 1, help steps 2 and 3 only animate
	/// the guide line while the angle sits in the target band (-170 to -160, or -150 to -138). Step
	/// 2 rotates the bow only inside its band.
	/// </summary>
	void OnBowDrag() // Rotate Bow On Drag...
	{
		mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		if(Constants.CURRENT_LEVEL != 1)
		{
			x = mousePosition.x -  transform.position.x;
			y = mousePosition.y -  transform.position.y;
			angle = Mathf.Atan2(y,x) * Mathf.Rad2Deg;
			transform.rotation = Quaternion.Euler(new Vector3(0,0,angle+ 90));
		}
		else
		{
			/// Help At Level  ( 1 - 2 ) :
			if(PlayerPrefs.GetInt("LevelInstruction", 0) == 2 && HelpManager.isShowingHelp)
			{
				x = mousePosition.x -  transform.position.x;
				y = mousePosition.y -  transform.position.y;
				angle = Mathf.Atan2(y,x) * Mathf.Rad2Deg;
				
				if(Mathf.Round(angle) >= -170 && Mathf.Round(angle) <= -160)
				{
					character.rotation = Quaternion.Euler(new Vector3(0,180,180 - angle));
					transform.rotation = Quaternion.Euler(new Vector3(0,0,angle+ 90));
					transform.root.GetComponent<HelpManager>().helpTrajectoryLine.GetComponent<TrajectorySimulation>().Level1Animate(true);
				}
				else
				{
					transform.root.GetComponent<HelpManager>().helpTrajectoryLine.GetComponent<TrajectorySimulation>().Level1Animate(false);
				}
			}
			else if(PlayerPrefs.GetInt("LevelInstruction", 0) == 3 && HelpManager.isShowingHelp)
			{
				x = mousePosition.x -  transform.position.x;
				y = mousePosition.y -  transform.position.y;
				angle = Mathf.Atan2(y,x) * Mathf.Rad2Deg;
				transform.rotation = Quaternion.Euler(new Vector3(0,0,angle+ 90));
				
				if(Mathf.Round(angle) >= -150 && Mathf.Round(angle) <= -138 )
				{
					transform.root.GetComponent<HelpManager>().helpTrajectoryLine.GetComponent<TrajectorySimulation>().Level1Animate(true);
				}
				else
				{
					transform.root.GetComponent<HelpManager>().helpTrajectoryLine.GetComponent<TrajectorySimulation>().Level1Animate(false);
				}
			}
			else
			{
				x = mousePosition.x -  transform.position.x;
				y = mousePosition.y -  transform.position.y;
				angle = Mathf.Atan2(y,x) * Mathf.Rad2Deg;
				transform.rotation = Quaternion.Euler(new Vector3(0,0,angle+ 90));
			}

		}
		

		//Flipping Bow
		if(transform.eulerAngles.z > 180)
		{
			character.localEulerAngles = new Vector3(0, 180, 270);
			character.localPosition = new Vector3(0.05f , -0.9f , 0);
			if(!isAngleChanged)
			{
				isAngleChanged = true;
				SetCharacterZpos();
			}
		}
		else
		{
			character.localEulerAngles = new Vector3(0, 0, 270);
			character.localPosition = new Vector3(-0.05f , -0.9f , 0);
			if(isAngleChanged)
			{
				isAngleChanged = false;
				SetCharacterZpos();
			}
		}
		
	}
	
	/// <summary>
	/// Negates the local z of every character part, so two calls restore the original depths. The
	/// front hand's running tween is stopped first because that tween also writes the hand's local
	/// position.
	/// </summary>
	void SetCharacterZpos()
	{
		Vector3 charPos;
		foreach(Transform child in character)
		{
			charPos = child.localPosition;
			if(child.name !=  "FrontHand")
			{
				
				child.localPosition = new Vector3(charPos.x, charPos.y, charPos.z * -1);
			}
			else
			{
				iTween.Stop(child.gameObject);
				child.localPosition = new Vector3(charPos.x, charPos.y, charPos.z * -1);
			}

		}
	}

	public void DisableBow()
	{
		gameObject.SetActive(false);
	}
	
	/// <summary>
	/// The bow must have a parent. In mode 3, if it is still on the camera and the camera has no
	/// active tween, the scroll has ended, so the bow is sent off screen at once.
	/// </summary>
	public void EnableBow()
	{
		gameObject.SetActive(true);
		if(transform.parent.name == "Main Camera" && Constants.GameMode == 3 && !transform.parent.GetComponent<iTween>())
		{
			SendBowOutOfScreen();
			
		}
	}

	IEnumerator SetAllowDrag()
	{
		yield return new WaitForSeconds(0.05f);
		Constants.isDragAvailable = true;
		Constants.isPinchZoomAvailable = true;
	}

	/// <summary>
	/// Handover: an inactive bow struck by an arrow tip takes over from the bow that shot it. The
	/// camera pans toward this bow's side, the old bow is deactivated and its Arrow cleared, and
	/// the shared count rises by one. A new arrow of the same type is loaded onto this back. Types
	/// not listed get the Normal prefab.
	/// </summary>
	void OnTriggerEnter(Collider c)
	{
		if(!isBowActivated && c.transform.name.Contains("ArrowTip"))
		{
			// Inside the planet mode...
			// If enabled screen moving inside planet mode..then fire next bow as per bow position..

				lastBow = c.transform.parent.GetComponent<ArrowScript>().ParentBow;
				// The shooter is left of this bow, so the camera moves to +xDragLimit. Otherwise
				// it moves to -xDragLimit.
				if(lastBow.position.x - transform.position.x < 0)
				{
					iTween.MoveTo(Camera.main.gameObject,iTween.Hash("x" ,Constants.xDragLimit,  "time", 0.75f, "easetype" , "linear" ));
				}
				else
				{
					iTween.MoveTo(Camera.main.gameObject,iTween.Hash("x" ,-Constants.xDragLimit,  "time", 0.75f, "easetype" , "linear"));
				}

			
			lastBow.GetComponent<BowScript>().isBowActivated = false;
			lastBow.GetComponent<BowScript>().Arrow = null;
			Constants.total_no_of_arrows++;
			arrowName = c.transform.parent.tag;
			Transform newArrow;
			switch(arrowName)
			{
			case "BombArrow" : newArrow = GamePlayRootObject.GetComponent<InstantiatePoolObject>().SpawnObjectFromPool(GamePlayRootObject.GetComponent<ReadFullLevel>().arrowTransforms[0]);
				break;
			case "BounceArrow" : newArrow = GamePlayRootObject.GetComponent<InstantiatePoolObject>().SpawnObjectFromPool(GamePlayRootObject.GetComponent<ReadFullLevel>().arrowTransforms[1]);
				break;
			case "DrillArrow" : newArrow = GamePlayRootObject.GetComponent<InstantiatePoolObject>().SpawnObjectFromPool(GamePlayRootObject.GetComponent<ReadFullLevel>().arrowTransforms[2]);
				break;	
			case "TapArrow" : newArrow = GamePlayRootObject.GetComponent<InstantiatePoolObject>().SpawnObjectFromPool(GamePlayRootObject.GetComponent<ReadFullLevel>().arrowTransforms[4]);
				break;	
			case "TrippleShotArrow" : newArrow = GamePlayRootObject.GetComponent<InstantiatePoolObject>().SpawnObjectFromPool(GamePlayRootObject.GetComponent<ReadFullLevel>().arrowTransforms[5]);
				break;	
			default : newArrow = GamePlayRootObject.GetComponent<InstantiatePoolObject>().SpawnObjectFromPool(GamePlayRootObject.GetComponent<ReadFullLevel>().arrowTransforms[3]);
				break;
			}
			
			// The arrow that struck is destroyed and replaced by a fresh pooled arrow with its
			// collider off, positioned like a pulled arrow at local (0, 1, 0).
			Object.Destroy(c.transform.parent.gameObject);	
			
			
			newArrow.collider.enabled = false;
			newArrow.eulerAngles = back.eulerAngles;
			newArrow.parent = back;
			newArrow.localPosition = new Vector3(0 , 1 , 0);
			
			isBowActivated = true;
			
		}
	}
	
	/// <summary>
	/// Returns control to lastBow. It uses the opposite sign test from OnTriggerEnter, so the
	/// camera pans toward lastBow's side.
	/// </summary>
	void ChangeBow()
	{
		isBowActivated = false;
		lastBow.GetComponent<BowScript>().isBowActivated = true;
		if(lastBow.position.x - transform.position.x > 0)
		{
		iTween.MoveTo(Camera.main.gameObject,iTween.Hash("x" ,Constants.xDragLimit  ,"time" ,0.75f, "easetype" , "linear"));
		}
		else
		{
			iTween.MoveTo(Camera.main.gameObject,iTween.Hash("x" ,-Constants.xDragLimit  ,"time" ,0.75f, "easetype" , "linear"));
		}
	}

	/// <summary>
	/// Adds one arrow chosen by unicornArrow: 1 Bomb, 2 Bounce, 3 Drill, 4 Tap, 5 TrippleShot,
	/// anything else Normal. It appends the prefab to the tag queue and reveals HUD slot
	/// totalArrows with the matching "-Small-1" sprite. Both totals rise by one, so the next call
	/// fills the following slot.
	/// </summary>
	public void CreateNewArrowFromAngelUnicorn()
	{
		if(Arrow != null && Arrow.GetComponent<ArrowScript>())
		{
			Arrow.GetComponent<ArrowScript>().isLastArrow = false;
		}
		
		transform.root.GetComponent<GamePlayCameraScript>().StopAllCoroutinesForVelocity();
		
		string tag;
		switch(unicornArrow)
		{
		case 1 : tag = arrowTransforms[0].tag;
		Constants.ArrowTags.Add(arrowTransforms[0]); 
		break;
		case 2 : tag = arrowTransforms[1].tag; 
		Constants.ArrowTags.Add(arrowTransforms[1]);
		break;
		case 3 : tag = arrowTransforms[2].tag;
		Constants.ArrowTags.Add(arrowTransforms[2]);
		break;
		case 4 : tag = arrowTransforms[4].tag;
		Constants.ArrowTags.Add(arrowTransforms[4]);
		break;
		case 5 : tag = arrowTransforms[5].tag;
		Constants.ArrowTags.Add(arrowTransforms[5]);
		break;
		default : tag = arrowTransforms[3].tag;
		Constants.ArrowTags.Add(arrowTransforms[3]);
		break;
		}
		// Requires a HUD slot at index totalArrows.
		ArrowContainer.GetChild(totalArrows).gameObject.SetActive(true);
		Transform endPart = ArrowContainer.FindChild("EndPart"); // Find End Part and Attach Next Arrow
		// Briefly parenting EndPart to the new slot lets the local offset be applied relative to
		// that slot. Reparenting it back keeps the resulting world position.
		endPart.parent = ArrowContainer.GetChild(totalArrows);
		endPart.localPosition = new Vector3(0.625f , -0.075f , 0);
		endPart.parent = ArrowContainer; // Reparent End Part
		
		tk2dSprite slotSprite = ArrowContainer.GetChild(totalArrows).GetChild(0).GetComponent<tk2dSprite>();
		
		ArrowContainer.GetChild(totalArrows).GetChild(0).gameObject.SetActive(true); 
		slotSprite.spriteId = slotSprite.GetSpriteIdByName(tag + "-Small-1");
		Constants.total_no_of_arrows++;
		totalArrows++;
	}
	/// <summary>
	/// Plays nothing unless SOUND_STATUS is 0. Code 1 is the stretch, which then chains to the
	/// thriller loop. Code 2 is a random release clip plus the arrow's own sound half a clip later,
	/// except for Drill and ShapeCutter arrows. Codes 3 and 4 each play one thriller clip and start
	/// the alternation.
	/// </summary>
	IEnumerator PlayClickSound(int Sound)
	{
		if(Constants.SOUND_STATUS == 0)
		{
			audio.Stop();
		if(Sound == 1)
		{
			audio.clip = a_bowstretch;
			audio.Play();
			yield return new WaitForSeconds(audio.clip.length);
			// If release has already replaced the stretch clip, the thriller loop is not started.
			if(audio.clip == a_bowstretch)
			{
				StartCoroutine(PlayClickSound(3));
			}
		}
		else if(Sound == 2)
		{
			if(Random.Range(0.0f, 1.0f) > 0.5f)
			{
				audio.clip = a_arrowrelease1;
			}
			else
			{
				audio.clip = a_arrowrelease2;
			}
			audio.Play();
			yield return new WaitForSeconds(audio.clip.length/2);
			if(Arrow && Arrow.tag != "DrillArrow" && Arrow.tag != "ShapeCutterArrow" )
			{
				Arrow.audio.Play();
			}
		}
		else if(Sound == 3)
		{
			audio.clip = a_bowthriller1;
			audio.Play();
			// Started by name so OnReleaseBow can stop it with StopCoroutine.
			StartCoroutine("RepeatThrillerSound", true);
		}
		else if(Sound == 4)
		{
			audio.clip = a_bowthriller2;
			audio.Play();
			StartCoroutine("RepeatThrillerSound", false);
		}
		}
	}

	
	/// <summary>
	/// Switches between the two thriller clips every 4.5 s and stops only when OnReleaseBow stops
	/// it by name. Each switch starts a new copy of this loop, and this copy ends.
	/// </summary>
	IEnumerator RepeatThrillerSound(bool isPlayingSound1)
	{
		while(true)
		{
			yield return new WaitForSeconds(4.5f);
			if(isPlayingSound1)
			{
				isPlayingSound1  = false;
				StartCoroutine(PlayClickSound(4));
			}
			else
			{
				isPlayingSound1  = true;
				StartCoroutine(PlayClickSound(3));
			}
			yield break;
		}
	}
}
