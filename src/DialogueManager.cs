/*
 * Shows a help dialogue box sized to the current camera zoom. While the box is enabled, it turns
 * off pinch zoom and drag, marks help as showing, and listens for taps and clicks. A tap is
 * raycast to tell apart the continue button, the box itself and the bow; each of these advances
 * the tutorial, and on some levels the help is queued to appear again. On disable, it restores
 * input and time scale, unsubscribes, and runs level-specific cleanup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DialogueManager : MonoBehaviour
{
	public Transform mainPattern;
	public Transform borderPattern;
	
	Transform thisDialogueBox;
	Ray ray;
	RaycastHit hit;
	bool isAnotherHelpCalled;
	Transform gamePlayHUD;
	
	/// <summary>
	/// The zoom the box's layout was designed for; the scale factor is taken relative to this.
	/// </summary>
	float defaultCameraOrthoSize = 5f;
	float currentCameraOrthoSize = 5f;
	float dialogueBoxScaleFactor = 1f;
	
	/*********************************
			Unity Core Function
	**********************************/
	
	void Awake()
	{
		// Cashing of Transform . . . 
		thisDialogueBox = transform;
	}
	
	public void CreateDialogue(float cameraOrthoSize,float width,float height)
	{
		CreateDialogue(cameraOrthoSize, width, height, Vector3.zero);
	}
	
	/// <summary>
	/// Example: ortho size 7.5 gives a factor of 1.5. The factor multiplies the existing
	/// localScale, so repeated calls compound. The tiled fill is inset by 10 in each dimension, and
	/// the border grows by 2.5 in width and 5 in height. gamePlayHUD is looked up here, so
	/// OnDisable on level 5 relies on this call having run first.
	/// </summary>
	public void CreateDialogue(float cameraOrthoSize,float width,float height,Vector3 dialoguePosition)
	{
		currentCameraOrthoSize = cameraOrthoSize;
		dialogueBoxScaleFactor = currentCameraOrthoSize / defaultCameraOrthoSize;
		thisDialogueBox.localScale *= dialogueBoxScaleFactor;
		mainPattern.GetComponent<tk2dTiledSprite>().dimensions = new Vector2(width-10,height-10);
		borderPattern.GetComponent<tk2dSlicedSprite>().dimensions = new Vector2(width+2.5f,height+5);
		gamePlayHUD = transform.root.FindChild("GamePlayHUD");
	}
	
	void OnEnable () 
	{
		HelpManager.isShowingHelp = true;
		Constants.isPinchZoomAvailable = false;
		Constants.isDragAvailable = false;
		// Paired with the removals in OnDisable, so a hidden box stops reacting to taps.
		Gesture.onMouse1DownE += OnShortTapEvent;
		Gesture.onTouchDownE += OnShortTapEvent;
	}
	
	void OnDisable () 
	{
		// Level 5 stops the HUD tweens and resets their scale. Levels 6, 9 and 17 bring the help
		// back, unless TapToContinue already did (isAnotherHelpCalled). Level 45 leaves
		// isFixBowAngle unchanged.
		if(Constants.CURRENT_LEVEL == 5)
		{
			iTween.Stop(gamePlayHUD.FindChild("ArrowContainer/ArrowBag1").gameObject);
			gamePlayHUD.FindChild("ArrowContainer/ArrowBag1").localScale = Vector3.one;
			iTween.Stop(gamePlayHUD.FindChild("ScoreBoard/ScoreBoard").gameObject);
			gamePlayHUD.FindChild("ScoreBoard/ScoreBoard").localScale = Vector3.one;
		}
		else if(Constants.CURRENT_LEVEL == 6 && PlayerPrefs.GetInt("LevelInstruction", 0) == 1 && !isAnotherHelpCalled)
		{
			transform.root.GetComponent<HelpManager>().RecreateHelp(8f,"ShowHelpLevel"+Constants.CURRENT_LEVEL);
		}
		else if(Constants.CURRENT_LEVEL == 9 && !isAnotherHelpCalled)
		{
			if(PlayerPrefs.GetInt("LevelInstruction", 0) == 1 || PlayerPrefs.GetInt("LevelInstruction", 0) == 2)
			{
				transform.root.GetComponent<HelpManager>().RecreateHelp(0.1f,"ShowHelpLevel"+Constants.CURRENT_LEVEL);
			}
		}
		else if(Constants.CURRENT_LEVEL == 17 && PlayerPrefs.GetInt("LevelInstruction", 0) == 1 && !isAnotherHelpCalled)
		{
			transform.root.GetComponent<HelpManager>().RecreateHelp(8f,"ShowHelpLevel"+Constants.CURRENT_LEVEL);
		}
		else if(Constants.CURRENT_LEVEL == 45)
		{
		}
		else
		{
			HelpManager.isFixBowAngle = false;
		}

		HelpManager.isShowingHelp = false;
		Constants.isPinchZoomAvailable = true;
		Constants.isDragAvailable = true;
		UIManager.UIinstance.SetTimeScale (1.0f);
		Gesture.onMouse1DownE -= OnShortTapEvent;
		Gesture.onTouchDownE -= OnShortTapEvent;
	}
	
	void OnShortTapEvent(Vector2 pos)
	{
		ray = Camera.main.ScreenPointToRay(pos);
		
		// Hits are only counted within 10 units of the camera.
		if(Physics.Raycast(ray,out hit,10))
		{
			if(hit.transform.name == "btn-taptocontinue" && UIManager.isTouchAvailable)
			{
				UIManager.UIinstance.DisableButtonTouch(0.25f);
				UIManager.UIinstance.OnBtnClickSound(hit.transform.gameObject, true, true);
				// Touch is blocked for 0.25 s, and the continue action runs 0.3 s later.
				StartCoroutine(TapToContinueAfterDelay(0.3f));
			}
			else if(hit.transform.name == name && Constants.CURRENT_LEVEL == 3)
			{
				NextButtonPressed();
			}
			else if(hit.transform.name == "Bow" && Constants.CURRENT_LEVEL != 1)
			{
				NextButtonPressed();
			}
		}
	}
	
	IEnumerator TapToContinueAfterDelay(float nextTouchDelay)
	{
		// Uses unscaled real time, so the wait still ends when the time scale is 0; WaitForSeconds
		// would never finish in that case.
		float pauseEndTime = Time.realtimeSinceStartup + nextTouchDelay;
		while (Time.realtimeSinceStartup < pauseEndTime)
		{
			yield return 0;
		}
		TapToContinue();
	}
	
	void NextButtonPressed()
	{
		UIManager.UIinstance.OnNextButtonPressed();
	}
	
	// Checking Current level and call alternate method accordingly
	void TapToContinue()
	{
		// Levels 8, 14, 27 and 29 do nothing here. Level 6 advances only when LevelInstruction is
		// 1. Level 9 always advances, and re-shows the help with no delay when LevelInstruction is
		// 1 or 2.
		if(Constants.CURRENT_LEVEL != 6 && Constants.CURRENT_LEVEL != 8 
		   && Constants.CURRENT_LEVEL != 9 && Constants.CURRENT_LEVEL != 14 
		   && Constants.CURRENT_LEVEL != 27 && Constants.CURRENT_LEVEL != 29)
		{
			if(Constants.CURRENT_LEVEL == 17
			  ||(LevelEditor.EditLevel_ID == "17"))
			{
				if(PlayerPrefs.GetInt("LevelInstruction", 0) == 1)
				{
					// Set before the help is recreated, so OnDisable does not recreate it a second
					// time.
					isAnotherHelpCalled = true;
					transform.root.GetComponent<HelpManager>().RecreateHelp(8f,"ShowHelpLevel"+Constants.CURRENT_LEVEL);
				}
			}
			UIManager.UIinstance.OnNextButtonPressed();
		}
		else if(Constants.CURRENT_LEVEL == 6)
		{
			if(PlayerPrefs.GetInt("LevelInstruction", 0) == 1)
			{
				isAnotherHelpCalled = true;
				UIManager.UIinstance.OnNextButtonPressed();
				transform.root.GetComponent<HelpManager>().RecreateHelp(8f,"ShowHelpLevel"+Constants.CURRENT_LEVEL);
			}
		}
		else if(Constants.CURRENT_LEVEL == 9)
		{
			if(PlayerPrefs.GetInt("LevelInstruction", 0) == 1 || PlayerPrefs.GetInt("LevelInstruction", 0) == 2)
			{
				isAnotherHelpCalled = true;
				UIManager.UIinstance.OnNextButtonPressed();
				transform.root.GetComponent<HelpManager>().RecreateHelp(0f,"ShowHelpLevel"+Constants.CURRENT_LEVEL);
			}
			else
			{
				UIManager.UIinstance.OnNextButtonPressed();
			}
		}
	}
}
