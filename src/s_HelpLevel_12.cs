/*
 * Hosts a picture-help screen that drives two child demos, a blast arrow and a shape-cutter arrow,
 * and ends the level when the help closes. Level completion runs from Close_Tap when OK is tapped,
 * or from OnDisable otherwise. isOkClicked keeps OnDisable from repeating the call that Close_Tap
 * makes.
 */
using UnityEngine;
public class s_HelpLevel_12 : MonoBehaviour {
	
	public GameObject BlastArrowHelp,ShapeCutterArrowHelp;
	private bool isOkClicked;
    void OnEnable () 
	{
		Constants.isPinchZoomAvailable = false;
		Constants.isDragAvailable = false;
		HelpManager.isPictureHelp = true;
		HelpManager.isShowingHelp = true;
		Gesture.onTouchDownE += OnShortTapEvent;
	    Gesture.onMouse1DownE += OnShortTapEvent;
		
		if(Constants.MUSIC_STATUS == 0)
			audio.Play();
    }

	void OnDisable () 
	{
		Constants.isPinchZoomAvailable = true;
		Constants.isDragAvailable = true;
		if(Constants.MUSIC_STATUS == 0)
			Camera.main.audio.Play();
		HelpManager.isPictureHelp = false;
		HelpManager.isShowingHelp = false;
		Gesture.onTouchDownE -= OnShortTapEvent;
		Gesture.onMouse1DownE -= OnShortTapEvent;
		
		// Returns the trajectory depth to -5 when the help goes away.
		TrajectorySimulation.trajectoryZpos = -5f;
		if(!isOkClicked)
		{
			transform.root.GetComponent<GamePlayCameraScript>().CallLevelCompletedWithDelay(0);
		}
	}
	
	void Start () 
	{   
	    // Only the blast demo starts here; the shape-cutter demo starts only through the public
	    // StartShapeCutterHelp.
	    StartBlastArrowHelp();
		HelpManager.isShowingHelp = true;
		Invoke("EnableBntOk",3);
	}
	
	void EnableBntOk()
	{
		transform.FindChild("btn-helpok").gameObject.SetActive(true);
	}
	
	public void StartBlastArrowHelp()
	{
		BlastArrowHelp.GetComponent<s_BombArrowHelp>().StartBowClick();
	}
	
	public void StartShapeCutterHelp()
	{
		ShapeCutterArrowHelp.GetComponent<s_ShapeCutterArrowHelp>().StartBowClick();
	}
	
	    void OnShortTapEvent( Vector2 pos )
	{
		Ray ray = UIManager.UIinstance.UICamera.ScreenPointToRay(pos);
		RaycastHit hit;
		if ( Physics.Raycast( ray , out hit , 20 ) )
		{
			if(hit.transform.name == "btn-helpok")
			{
				isOkClicked = true;
				UIManager.UIinstance.OnBtnClickSound(hit.transform.gameObject,true,true);
				Invoke ("Close_Tap",0.2f);
			}
		}
	}
	
	void Close_Tap()
	{
		UIManager.UIinstance.OnCloseButtonPressed();
		// Completion is requested with zero delay right after the close, as OnDisable does when OK
		// was not tapped.
		transform.root.GetComponent<GamePlayCameraScript>().CallLevelCompletedWithDelay(0);
	}
}
