/*
 * Drives the layered background for a level. In normal mode, dragging pans bg-1, bg-2 and the
 * floor's bg-Bottom at different rates, kept within limits. Pinching changes the camera's
 * orthographic size, and each step recomputes those limits. Other modes use coroutines for
 * scripted scrolling: a vertical descent, or a horizontal scroll that adds mirrored clones of both
 * layers. Random zombie clips also play at intervals while a game is running. Gesture events are
 * subscribed only while the component is enabled.
 */
using UnityEngine;
using System.Collections;

public class BackgroundCameraScript : MonoBehaviour {	
	Transform bg1,bg2;
	float speed = 2000.0f;
	Vector3 dragOrigin;

	Vector3 currentPosition;
	float xPosDiff;
	float yPosDiff;
	float xDragLimit;
	float yDragLimit;
	float startingLimit;   
	float bowSpeed;
    Transform bgBottom;

	/// <summary>
	/// Filled in Start from Resources "Sounds/GamePlay/zombiefunny-1" through "-4".
	/// </summary>
	AudioClip[] a_zombiefunnysounds = new AudioClip[4];
	
	void Start () {
		Transform ParentBg = transform.FindChild("Backgrounds").GetChild(0);
		bg1 = ParentBg.FindChild("bg-1");
		bg2 = ParentBg.FindChild("bg-2");

		float aspectRatio = (float)Screen.width/Screen.height;
		// For a 16:9 screen, startingLimit = 1.778 * 5 ≈ 8.89. Both drag limits are still 0 here,
		// so each starts equal to startingLimit until the first pinch step.
		startingLimit = aspectRatio * 5;
		xDragLimit = startingLimit - xDragLimit;
		yDragLimit = startingLimit - yDragLimit; 

        bgBottom = transform.FindChild("Backgrounds").GetChild(0).FindChild("Floor").FindChild("bg-Bottom");

        // Mode 5 keeps only bg-Bottom visible among the floor's children.
        if(Constants.GameMode == 5)
        {
            foreach (Transform child in transform.FindChild("Backgrounds").GetChild(0).FindChild("Floor"))
            {
                if (child.name != "bg-Bottom")
                {
                    child.gameObject.SetActive(false);
                }
            }
        }


		for(int i=0;i<4;i++)
		{
			a_zombiefunnysounds[i] = (AudioClip)Resources.Load("Sounds/GamePlay/zombiefunny-"+(i+1));
		}
		// Mode 4 never starts the zombie sound loop.
		if(Constants.GameMode != 4) {
			StartCoroutine(PlayZombieSounds());
		}

	}
	
	void OnEnable() {		
		Gesture.onDraggingE += onDraggingE;
		Gesture.onDraggingStartE += onDraggingStartE;
		Gesture.onPinchE += onPinchE;
		Gesture.onPinchEndE += onPinchEndE;		
	}
	
	void OnDisable() {		
		Gesture.onDraggingE -= onDraggingE;
		Gesture.onDraggingStartE -= onDraggingStartE;
		Gesture.onPinchE -= onPinchE;
		Gesture.onPinchEndE -= onPinchEndE;		
	}
	
	/// <summary>
	/// Panning room grows as the view zooms in. At 16:9 with size 4.05: 1.778 * 4 ≈ 7.11, and (8.89
	/// - 7.11) * 1.5 ≈ 2.67. At size 5.05 the limit is 0, so no panning is allowed. The x and y
	/// limits use the same formula.
	/// </summary>
	void SetDragLimit(){
		float aspectRatio = (float)Screen.width/Screen.height;
		xDragLimit = aspectRatio * (camera.orthographicSize - 0.05f); 
		xDragLimit = (startingLimit - xDragLimit)* 1.5f;
		yDragLimit = aspectRatio * (camera.orthographicSize - 0.05f); 
		yDragLimit = (startingLimit - yDragLimit)* 1.5f;		
	}
	void MoveCameraToCenter(){		
		// Pulls each layer 1/Z of the way toward the origin per pinch step. At size 4.05, Z = 12,
		// so each step covers a twelfth of the distance. bgBottom moves only on x.
		float Z = (5 - (camera.orthographicSize - 0.05f)) * 12;//12 is a constant that divides camera movement implies speed
		bg1.position = new Vector3(bg1.position.x + ((0-bg1.position.x)/Z),bg1.position.y + ((0-bg1.position.y)/Z),bg1.position.z);
		bg2.position = new Vector3(bg2.position.x + ((0-bg2.position.x)/Z),bg2.position.y + ((0-bg2.position.y)/Z),bg2.position.z);
        bgBottom.position = new Vector3(bgBottom.position.x + ((0 - bgBottom.position.x) / Z), bgBottom.position.y, bgBottom.position.z);
	}	
	
	/// <summary>
	/// Re-anchors the drag at the point where the pinch ended, so the next drag delta starts from
	/// there.
	/// </summary>
	void onPinchEndE(Vector3 pos) {
		if(Constants.GameMode == (int)Constants.GAMEMODE.NORMAL)
			dragOrigin = camera.ScreenToWorldPoint(new Vector3(pos.x,pos.y,0));
	}
	
	void onPinchE(float val) {
		if(Constants.GameMode == (int)Constants.GAMEMODE.NORMAL && Constants.isPinchZoomAvailable && !Constants.isBowClicked)
		{
			// A positive value zooms out (a larger size) and recenters first. A negative value
			// zooms in. Lerp clamps t at 1, so whenever deltaTime * 2000 ≥ 1 each event adds or
			// removes exactly 0.05.
			if(val >0)
			{
				if(Camera.main.orthographicSize <Constants.CameraMaxZoom){
					MoveCameraToCenter();
					SetDragLimit();
					camera.orthographicSize = Mathf.Lerp(camera.orthographicSize, camera.orthographicSize+0.05f, Time.deltaTime * speed);
				}
			}
			if(val <0)
			{		
				if(Camera.main.orthographicSize>Constants.CameraMinZoom){
					SetDragLimit();
					camera.orthographicSize = Mathf.Lerp(camera.orthographicSize, camera.orthographicSize-0.05f, Time.deltaTime * speed);
				}
			}		
			
		}		
	}
	
	void onDraggingStartE(DragInfo dragInfo) {
		if(Constants.GameMode == (int)Constants.GAMEMODE.NORMAL && !Constants.isBowClicked && Constants.isDragAvailable)
		dragOrigin = camera.ScreenToWorldPoint(new Vector3(dragInfo.pos.x,dragInfo.pos.y,0));
	}
		
	void onDraggingE(DragInfo dragInfo) {
		if(Constants.GameMode == (int)Constants.GAMEMODE.NORMAL && Camera.main.orthographicSize <Constants.CameraMaxZoom && Constants.isDragAvailable && !Constants.isBowClicked){			
			currentPosition = camera.ScreenToWorldPoint(new Vector3(dragInfo.pos.x,dragInfo.pos.y,0));
			// Example: the finger moves 0.4 world units right. Then (origin - current) / 4 = -0.1,
			// and the sign flip makes it +0.1. bg1 moves 0.1, bg2 moves 0.025 and bgBottom moves
			// 1.0. The x step is dropped if bg1 would leave (-xDragLimit, xDragLimit). The y delta
			// is halved and moves only bg1 and bg2.
			xPosDiff = (dragOrigin.x - currentPosition.x)/4.0f;
			yPosDiff = (currentPosition.y - dragOrigin.y)/2.0f;
			xPosDiff = xPosDiff*-1;
			if(bg1.position.x + xPosDiff <xDragLimit)
			{
				if(bg1.position.x + xPosDiff >-xDragLimit)
				{					
					bg1.position = new Vector3(bg1.position.x + xPosDiff, bg1.position.y,bg1.position.z);
					bg2.position = new Vector3(bg2.position.x + (xPosDiff*0.25f), bg2.position.y,bg2.position.z);					
                    bgBottom.position = new Vector3(bgBottom.position.x + (xPosDiff*10.0f), bgBottom.position.y, bgBottom.position.z);
				}
			}
			
			if(bg1.position.y + yPosDiff <yDragLimit)
			{
				if(bg1.position.y + yPosDiff >-yDragLimit)
				{
					bg1.position = new Vector3(bg1.position.x, bg1.position.y + yPosDiff,bg1.position.z);
					bg2.position = new Vector3(bg2.position.x, bg2.position.y + (yPosDiff*0.25f),bg2.position.z);
				}
			}
			// Re-anchoring each event makes every call apply only the movement since the previous
			// event.
			dragOrigin = currentPosition;
		}
	}	
	
	
	public void StartTopBottomModeAnimation(float bspeed)
	{
		bowSpeed = bspeed;
		StartCoroutine("TopBottomModeAnimation");
	}
	
	/// <summary>
	/// After 1 s the speed is multiplied by 1.5. bg1 then steps down by 0.01 * speed and bg2 by
	/// half that, until bg2 reaches y ≤ -9.5 or the level completes or fails. The layers are looked
	/// up lazily in case Start has not run.
	/// </summary>
	IEnumerator TopBottomModeAnimation()
	{
		yield return new WaitForSeconds(1f);
		bowSpeed = bowSpeed*1.5f;
		if(bg1==null || bg2==null)
		{
			Transform ParentBg = transform.FindChild("Backgrounds").GetChild(0);
			bg1 = ParentBg.FindChild("bg-1");
			bg2 = ParentBg.FindChild("bg-2");
		}
		while(bg2.position.y>-9.5f)
		{
			if(!Constants.isLevelCompleted && !Constants.isLevelFailed)			
			{
				bg1.position = new Vector3(bg1.position.x, bg1.position.y-0.01f*bowSpeed,bg1.position.z);
				bg2.position = new Vector3(bg2.position.x, bg2.position.y-0.01f*bowSpeed/2,bg2.position.z);
			}
			else
				break;
			yield return new WaitForSeconds(0.01f);
		}
	}
	
	public void StopTopBottomModeAnimation()
	{
		StopCoroutine("CreateClouds");
		StopCoroutine("TopBottomModeAnimation");
	}
	
	/// <summary>
	/// A false direction flag negates the speed, and the shared subtraction in ShipModeAnimation
	/// then moves the layers the other way.
	/// </summary>
	public void StartShipModeAnimation(float bspeed,bool isLeftToRight)
	{
		bowSpeed = bspeed;
		if(!isLeftToRight)
			bowSpeed *=-1;
		
		if(bg1==null || bg2==null)
		{
			Transform ParentBg = transform.FindChild("Backgrounds").GetChild(0);
			bg1 = ParentBg.FindChild("bg-1");
			bg2 = ParentBg.FindChild("bg-2");
		}
		
		CreateBgClone(bg1,isLeftToRight);
		CreateBgClone(bg2,isLeftToRight);
				
		StartCoroutine("ShipModeAnimation");
	}
	
	/// <summary>
	/// The copy is rotated 180° about y and parented to the layer at ±17.75 local x. It sits on the
	/// side that scrolls into view: with a positive speed, x decreases, so the copy at +17.75 comes
	/// in.
	/// </summary>
	void CreateBgClone(Transform parentBg,bool isLeftToRight)
	{		
		GameObject go = (GameObject)Instantiate(parentBg.gameObject);
		go.transform.eulerAngles = new Vector3(0,180,0);
		go.transform.parent = parentBg.transform;
		
		if(!isLeftToRight)
			go.transform.localPosition = new Vector3(-17.75f,0,0);
		else
			go.transform.localPosition = new Vector3(17.75f,0,0);
	}
	
	/// <summary>
	/// The speed is tripled once. Per step bg1 moves 0.1 * dt * speed / 1.5 and bg2 moves a third
	/// of that amount divided by two, so bg2 travels at half bg1's rate. The loop ends only on
	/// level end or StopShipModeAnimation.
	/// </summary>
	IEnumerator ShipModeAnimation()
	{
		bowSpeed *= 3;
		while (true) {
			if(!Constants.isLevelCompleted && !Constants.isLevelFailed)
			{
				bg1.position = new Vector3(bg1.position.x - (0.1f * Time.deltaTime * bowSpeed/1.5f), bg1.position.y, bg1.position.z);
				bg2.position = new Vector3(bg2.position.x - (0.1f * Time.deltaTime * bowSpeed/3), bg2.position.y, bg2.position.z);
				yield return new WaitForSeconds(0.01f);
			}
			else
				break;
		}
	}
	
	public void StopShipModeAnimation()
	{
		StopCoroutine("ShipModeAnimation");
	}
	
	/// <summary>
	/// After 4 s, while playing with sound on and zombies present, a random clip plays. The next
	/// clip waits for the clip's length plus 6 or 7 s, because the integer Range excludes 8.
	/// Otherwise the checks repeat every frame.
	/// </summary>
	IEnumerator PlayZombieSounds()
	{
		yield return new WaitForSeconds(4);
		while(true)
		{
			if(Constants.isPlayingGame && Constants.SOUND_STATUS==0 && (Constants.no_of_zombies>0))
			{
				audio.clip = a_zombiefunnysounds[UnityEngine.Random.Range(0,a_zombiefunnysounds.Length)];
				audio.Play();				
				yield return new WaitForSeconds(audio.clip.length + UnityEngine.Random.Range(6,8));
			}
			else
				yield return null;
		}
	}
}
