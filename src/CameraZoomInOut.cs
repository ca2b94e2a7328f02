/*
 * Drives the main camera's orthographic zoom and panning from Gesture events, plus an intro
 * coroutine that plays the opening sound and zooms the camera out at level start. Start records a
 * home position and a base limit from the aspect ratio and maximum zoom. SetDragLimit turns the
 * current size into pan bounds stored in Constants, and onDraggingE reads those bounds. The intro,
 * pinch and drag paths share the flags isPinchZoomAvailable, isDragAvailable and isBowClicked and
 * the size in Constants.CameraCurrentSize. Start must run before SetDragLimit or
 * MoveCameraToCenter, since both read cameraInitialPos and startingLimit.
 */
using UnityEngine;
using System.Collections;

public class CameraZoomInOut : MonoBehaviour {
	
	private Vector2 currentDistance;
	private Vector2 previousDistance;
	private float delta;
	private Vector3 cameraPosition;
	private Vector3 cameraInitialPos;
	private Camera LayOutCamera;
	
	private Vector3 currentPosition;
	public  Vector3 dragOrigin;
	
	private float startingLimit;
	private float xPosDiff, yPosDiff;
	private Transform bgBottomPart;
	float speed = 2000;
	
	// Use this for initialization
	void Start () {
		// The home position depends on the stored size: 7 gives y 1.5 and 8 gives y 2. For any
		// other size cameraInitialPos stays the zero vector.
		if(Constants.CameraCurrentSize == 7)
		{
			cameraInitialPos = new Vector3(0,1.5f, Camera.main.transform.position.z);
		}
		else if (Constants.CameraCurrentSize == 8)
		{
			cameraInitialPos = new Vector3(0,2, Camera.main.transform.position.z);
		}

		// The aspect ratio, width over height.
		float aspectRatio = (((float)Screen.width / Screen.height));
		// An orthographic size is half the view height, so this is the half-width of the view at
		// full zoom-out. With aspect 1.5 and CameraMaxZoom 10, startingLimit is 15.
		startingLimit = (aspectRatio*Constants.CameraMaxZoom);
	}
	
	/// <summary>
	/// Locks input, plays the intro sound and, unless the level is 39, zooms out. In modes other
	/// than DAILYOBBY and EDITOR, the zoom loop runs while the background sound is scheduled
	/// separately by Invoke. In those two modes the coroutine waits for the sound instead. At the
	/// end it re-enables input and adds HelpManager.
	/// </summary>
	public IEnumerator LevelStartAnimation()
	{
		UIManager.UIinstance.DisableButtonTouch(0.3f);
		Constants.isPinchZoomAvailable = false;
		Constants.isDragAvailable = false;
		Constants.isBowClicked = true;
		if(Constants.CURRENT_LEVEL != 39)
		{ 
			if(Constants.GameMode!=(int)Constants.GAMEMODE.DAILYOBBY && Constants.GameMode!=(int)Constants.GAMEMODE.EDITOR)
			{
				if(Constants.MUSIC_STATUS==0)
				{
					AudioClip startingSfx = (AudioClip)Resources.Load("Sounds/GamePlay/zombietalk");
					audio.loop = false;
					audio.PlayOneShot(startingSfx);
					Invoke("StartBgSound", startingSfx.length);
				}
				else
				{
					audio.clip = UIManager.UIinstance.a_GamePlayBg;
				}
				while(Camera.main.orthographicSize < Constants.CameraMaxZoom)
				{
					MoveCameraToCenter();
					SetDragLimit();
					// Mathf.Lerp clamps t to 1, and deltaTime*2000 exceeds 1 at normal frame times
					// (0.016*2000 = 32), so each pass adds the full 0.2. The loop can therefore
					// stop up to 0.2 past CameraMaxZoom.
					transform.camera.orthographicSize = Mathf.Lerp(transform.camera.orthographicSize , transform.camera.orthographicSize + 0.2f, Time.deltaTime * speed);
					yield return new WaitForSeconds(0.05f);
				}
				Constants.CameraCurrentSize = Camera.main.orthographicSize;
			}
			else
			{
				if(Constants.MUSIC_STATUS==0)
				{
					AudioClip startingSfx = (AudioClip)Resources.Load("Sounds/GamePlay/zombietalk");
					audio.loop = false;
					audio.PlayOneShot(startingSfx);
					yield return new WaitForSeconds(startingSfx.length);
					StartBgSound();
				}
				else
				{
					audio.clip = UIManager.UIinstance.a_GamePlayBg;
				}
			}
		}

		UIManager.isTouchAvailable = true;
		Transform gamePlayRootObject = GameObject.Find("GamePlayRootObject").transform;
		gamePlayRootObject.gameObject.AddComponent<HelpManager>();
		if(Constants.GameMode!=(int)Constants.GAMEMODE.DAILYOBBY)
		{
			gamePlayRootObject.FindChild ("GamePlayHUD").GetComponent<GamePlayHUD>().isPowerTouchAvailable = true;
		}
		Constants.isBowClicked = false;
		Constants.isPinchZoomAvailable  = true;
		Constants.isDragAvailable = true;
		if(Constants.GameMode != (int)Constants.GAMEMODE.NORMAL)
		{
			// Removing this component also runs OnDisable, so outside NORMAL mode the pinch and
			// drag handlers stop after the intro.
			GameObject.Destroy(this);
		}
	}
	
	/// <summary>
	/// Swaps in the gameplay background clip and plays it only when MUSIC_STATUS is 0. The clip is
	/// set to loop either way.
	/// </summary>
	void StartBgSound()
	{
		audio.clip = UIManager.UIinstance.a_GamePlayBg;
		if(Constants.MUSIC_STATUS==0)
		{
			audio.Play();
		}
		audio.loop = true;
	}
	
	public void MoveCameraToCenter()
	{
		// The step size grows as the view nears full zoom-out. With max 10 and size 8, the divisor
		// is (10-7.75)*4 = 9, so the camera moves a ninth of the way home. At size 10 the divisor
		// is 1, which snaps it home.
		float moveCenter = (Constants.CameraMaxZoom - (Camera.main.orthographicSize - 0.25f))*4;
		transform.position = new Vector3(transform.position.x + ((cameraInitialPos.x - transform.position.x)/moveCenter)
		                                                       ,transform.position.y + ((cameraInitialPos.y - transform.position.y)/moveCenter), transform.position.z);
		
	}
	
	/// <summary>
	/// Pan range is how much wider the fully zoomed-out view is than the current one, so it shrinks
	/// toward zero as the size nears the maximum. With aspect 1.5, startingLimit 15 and size 6, x
	/// is 15-8.625 = 6.375. The upper y is home+6.375 and the lower y, using size+0.25, is
	/// home-5.625.
	/// </summary>
	public void SetDragLimit()
	{
		float aspectRatio = (((float)Screen.width / Screen.height));
		Constants.xDragLimit = aspectRatio*(Constants.CameraCurrentSize - 0.25f);
		
		Constants.xDragLimit = startingLimit - Constants.xDragLimit;
		Constants.yUpperDragLimit = aspectRatio*(Constants.CameraCurrentSize - 0.25f);
		Constants.yUpperDragLimit = cameraInitialPos.y + (startingLimit - Constants.yUpperDragLimit);
		
		Constants.yLowerDragLimit = aspectRatio*(Constants.CameraCurrentSize + 0.25f);
		Constants.yLowerDragLimit = cameraInitialPos.y - (startingLimit - Constants.yLowerDragLimit);
	}
	
	
	void OnEnable()
	{
		// Drag positions are converted through this camera, not the main camera.
		LayOutCamera= GameObject.Find("LayOutCamera").camera;
		Gesture.onMouse1DownE += new Gesture.Mouse1DownHandler(onTouchDownE);
		Gesture.onTouchDownE += new Gesture.TouchDownHandler(onTouchDownE);
		Gesture.onDraggingE += new Gesture.DraggingHandler(onDraggingE);
		Gesture.onDraggingStartE += new Gesture.DraggingStartHandler(onDraggingStartE);
		Gesture.onPinchE += new Gesture.PinchHandler(onPinchE);
		Gesture.onPinchEndE += new Gesture.PinchEndHandler (onPinchEndE);
	}

	
	void OnDisable()
	{
		// Removal matches by target and method, so these new delegates detach the ones added in
		// OnEnable.
		Gesture.onMouse1DownE -= new Gesture.Mouse1DownHandler(onTouchDownE);
		Gesture.onTouchDownE -= new Gesture.TouchDownHandler(onTouchDownE);
		Gesture.onDraggingE -= new Gesture.DraggingHandler(onDraggingE);
		Gesture.onDraggingStartE -= new Gesture.DraggingStartHandler(onDraggingStartE);
		Gesture.onPinchE -= new Gesture.PinchHandler(onPinchE);
		Gesture.onPinchEndE -= new Gesture.PinchEndHandler (onPinchEndE);
	}
	

	
	/// <summary>
	/// Re-anchoring at the lifted finger stops the next drag from jumping by the distance covered
	/// during the pinch.
	/// </summary>
	void onPinchEndE (Vector3 pos)
	{
		dragOrigin= LayOutCamera.ScreenToWorldPoint(new Vector3(pos.x, pos.y, 0));
	}
	
	void onPinchE(float val)
	{
		if(Constants.isPinchZoomAvailable && !Constants.isBowClicked)
		{
			// A positive value makes the view larger; zero does nothing. SetDragLimit runs before
			// CameraCurrentSize is updated, so the limits reflect the size before this step.
			if(val > 0)
			{
				if(Camera.main.orthographicSize < Constants.CameraMaxZoom)
				{
					SetDragLimit();
					Camera.main.orthographicSize = Mathf.Lerp(Camera.main.orthographicSize , Camera.main.orthographicSize + 0.25f, Time.deltaTime*speed);
					
					Constants.CameraCurrentSize = Camera.main.orthographicSize;
					// Only zooming out pulls the camera back toward home.
					MoveCameraToCenter();
				}
			}
			else if(val < 0)
			{
				if(Camera.main.orthographicSize > Constants.CameraMinZoom)
				{
					SetDragLimit();
					Camera.main.orthographicSize = Mathf.Lerp(Camera.main.orthographicSize , Camera.main.orthographicSize - 0.25f, Time.deltaTime*speed);
					Constants.CameraCurrentSize = Camera.main.orthographicSize;
				}
			}
		}
	}
	
	void onDraggingStartE (DragInfo dragInfo)
	{
		if(!Constants.isBowClicked && Constants.isDragAvailable)
		{
			dragOrigin= LayOutCamera.ScreenToWorldPoint(new Vector3(dragInfo.pos.x, dragInfo.pos.y, 0));
		}
	}
	
	void onDraggingE (DragInfo dragInfo)
	{
		// Drag works only in NORMAL mode and below full zoom. Each axis is tested on its own, and
		// a move that would cross a bound is dropped rather than clamped.
		if(Constants.GameMode == (int)Constants.GAMEMODE.NORMAL && (Camera.main.orthographicSize < Constants.CameraMaxZoom) && Constants.isDragAvailable && !Constants.isBowClicked)
		{
			currentPosition = LayOutCamera.ScreenToWorldPoint(new Vector3(dragInfo.pos.x, dragInfo.pos.y, 0));
			xPosDiff = dragOrigin.x - currentPosition.x;
			if(transform.position.x + xPosDiff < Constants.xDragLimit)
			{
				if(transform.position.x + xPosDiff > -Constants.xDragLimit)
				{
					transform.position = new Vector3(transform.position.x + xPosDiff, transform.position.y, transform.position.z);
				}
			}
			yPosDiff = dragOrigin.y - currentPosition.y;
			if(transform.position.y + yPosDiff < Constants.yUpperDragLimit)
			{
				if(transform.position.y + yPosDiff > Constants.yLowerDragLimit)
				{
					transform.position = new Vector3(transform.position.x, transform.position.y + yPosDiff, transform.position.z);
				}
			}
			// Resetting the origin each event makes every difference incremental rather than
			// cumulative from the drag start.
			dragOrigin = currentPosition;
		}
	}
	
	void onTouchDownE (Vector2 pos)
	{
		dragOrigin= LayOutCamera.ScreenToWorldPoint( new Vector3(pos.x, pos.y, 0));
	}
}
