/*
 * Runs a looping picture-help demo in which a bow fires an arrow at a sliding angel unicorn while
 * the game's zoom, drag and camera music are held off. OnEnable sets the shared Constants and
 * HelpManager flags and hooks taps, and OnDisable restores them and moves the real angel unicorn.
 * Start caches the bow parts, sets the texts and launches OnBowClick, which repeats about every
 * eight seconds. ArrowRotation keeps the flying arrow facing its path. CreateParticle runs when
 * the unicorn tween ends and swaps the unicorn for a burst and extraArrow.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class s_HelpLevel_10 : MonoBehaviour {
	
	/// <summary>
	/// Child transforms cached in Start before OnBowClick first runs, then shared by OnBowClick,
	/// ArrowRotation and CreateParticle.
	/// </summary>
	private Transform Arrow,bowBack,AngelUnicorn;
	/// <summary>
	/// The last two sampled arrow positions, flattened to z 0, from which ArrowRotation works out
	/// the flight direction.
	/// </summary>
	private Vector3 oldPos,newPos;
	
	public Transform extraArrow;
    public s_HelpLevel_10()
    {
    }
    void OnEnable () 
	{
		Constants.isPinchZoomAvailable = false;
		Constants.isDragAvailable = false;
		Camera.main.audio.Pause();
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
		// Undoes the -8.01 trajectory depth that Start sets while the help is up.
		TrajectorySimulation.trajectoryZpos = -5.1f;
		
		// Needs an active UnicornScript in the scene, because the result is used without a null
		// check.
		UnicornScript unicornScript = (UnicornScript)FindObjectOfType(typeof(UnicornScript));
		unicornScript.MoveAngelUnicorn();
	}
	
	    void OnShortTapEvent( Vector2 pos )
	{
		Ray ray = UIManager.UIinstance.UICamera.ScreenPointToRay(pos);
		RaycastHit hit;
		// The ray runs from the UI camera through the tap point and is capped at 20 units; the OK
		// button can be hit only after EnableBntOk activates it, three seconds after Start.
		if ( Physics.Raycast( ray , out hit , 20 ) )
		{
			if(hit.transform.name == "btn-helpok")
			{
				UIManager.UIinstance.OnBtnClickSound(hit.transform.gameObject,true,true);
				// The click sound is triggered now, and the close follows 0.2 s later through
				// Close_Tap.
				Invoke ("Close_Tap",0.2f);
			}
		}
	}
	
	void Close_Tap()
	{
		UIManager.UIinstance.OnCloseButtonPressed();
	}
	void Start () 
	{
		bowBack = transform.FindChild("Bow").FindChild("Back");
		Arrow = bowBack.FindChild("Arrow");
		transform.FindChild("Text").GetChild(0).GetComponent<LocaleText>().SetLocaleTextID("Inst_55_1");
		transform.FindChild("Arrow").FindChild("txt-instruction").GetComponent<LocaleText>().SetLocaleTextID("txt_angelunicorn");
		AngelUnicorn = transform.FindChild("AngelUnicorn");
		TrajectorySimulation.trajectoryZpos = -8.01f;
		StartCoroutine("OnBowClick");
		
		Invoke("EnableBntOk",3);
	}
	
	void EnableBntOk()
	{
		transform.FindChild("btn-helpok").gameObject.SetActive(true);
	}
	
	IEnumerator OnBowClick()
	{
		extraArrow.gameObject.SetActive(false);
		AngelUnicorn.gameObject.SetActive(true);
		// Each loop puts the unicorn back at local x 10, and the tween below slides it to 3.5.
		AngelUnicorn.localPosition = new Vector3(10,1.85f,-0.02f);
		bowBack.parent.localEulerAngles = new Vector3(0,0,270);
		Arrow.gameObject.SetActive(true);
		// The arrow is re-seated in the bow because the previous shot moved it to the help root
		// and CreateParticle hid it.
		Arrow.eulerAngles = bowBack.eulerAngles;
		Arrow.parent = bowBack;
		Arrow.localPosition = new Vector3(0,1,0);
		
		// The tween starts after 1 s and lasts 3.5 s, so CreateParticle runs about 4.5 s into each
		// loop, whatever the arrow is doing.
		iTween.MoveTo(AngelUnicorn.gameObject,iTween.Hash("x",3.5f,"time",3.5f,"easetype","linear","islocal",true,"delay",1f,
     		"oncompletetarget",gameObject,"oncomplete","CreateParticle"));
		
		yield return new WaitForSeconds(2.5f);
		// At 2.5 s the bow swings from 270 to 295 degrees over 1 s. At 3.5 s the string pulls back
		// to y -0.4, then returns to -0.25.
		iTween.RotateTo(bowBack.parent.gameObject,iTween.Hash("z",bowBack.parent.eulerAngles.z + 25,"time",1f,"easetype","linear"));
     	yield return new WaitForSeconds(1);
		
		iTween.MoveTo(bowBack.gameObject,iTween.Hash("y",-0.4f,"time",0.5f,"easetype","linear","islocal",true));
        yield return new WaitForSeconds(0.51f);
        iTween.MoveTo(bowBack.gameObject,iTween.Hash("y",-0.25f,"time",0.5f,"easetype","linear","islocal",true));
		
        Arrow.rigidbody.isKinematic = false;
       
		// The launch angle is the direction from the bow back to the arrow, which is the way the
		// rotated bow points.
		float diffX = Arrow.position.x - bowBack.position.x;
        float diffY = Arrow.position.y - bowBack.position.y;
        float Angle = Mathf.Atan2((diffY), (diffX));
        Arrow.rigidbody.isKinematic = false;
        Arrow.parent = transform;
        Arrow.localPosition = new Vector3(Arrow.localPosition.x, Arrow.localPosition.y, -0.05f);
        // Horizontal speed is scaled by 12 and vertical speed by 14. For example, 90 degrees gives
        // (0, 14, 0) and 0 degrees gives (12, 0, 0).
        Arrow.rigidbody.velocity = new Vector3(Mathf.Cos(Angle) * 30 * 0.4f, Mathf.Sin(Angle) * 35 * 0.4f, 0);
        // Both samples start equal, so the first ArrowRotation step sees no motion and keeps the
        // current rotation.
        newPos = Arrow.position;
        oldPos = newPos;
        StartCoroutine("ArrowRotation");
        yield return new WaitForSeconds(4);
        // After 4 more seconds the demo starts over from its setup, about 8 s per cycle.
        StopCoroutine("OnBowClick");
        StartCoroutine("OnBowClick");
         
	}
	
	IEnumerator ArrowRotation()
	{   
	    // Runs every 0.01 s until the arrow is deactivated, which CreateParticle does on impact.
	    while(true)
	    {
	         if(Arrow.gameObject.activeInHierarchy)
		    {
		    	oldPos = new Vector3(newPos.x,newPos.y,0);
		        newPos = new Vector3(Arrow.position.x,Arrow.position.y,0);
		        // This is the flight direction in degrees. Subtracting 90 turns the arrow's local
		        // up axis onto it, so rising straight up gives 90 and a z rotation of 0.
		        float angle = Mathf.Atan2(newPos.y - oldPos.y,newPos.x - oldPos.x) * Mathf.Rad2Deg;
		        // A zero angle, as when the arrow has not moved since the last sample, leaves the
		        // previous rotation in place.
		        if(angle != 0)
		        {
		            Arrow.rigidbody.rotation = Quaternion.Euler(new Vector3(0,0,angle - 90));
		        }
		    }
		    else
		    {
		    	break;
		    }
		    yield return new WaitForSeconds(0.01f);
	    }
	}

	IEnumerator CreateParticle()
	{
		Transform destroyEffect = InstantiatePoolObject.SpawnPoolObject("AngelUnicornDestroy");
		destroyEffect.parent = transform;
		destroyEffect.position = AngelUnicorn.position;
		// Layer 17 goes on the effect and its direct children only; grandchildren keep their
		// layer.
		destroyEffect.gameObject.layer = 17;
		foreach(Transform t in destroyEffect)
			t.gameObject.layer = 17;

		AngelUnicorn.gameObject.SetActive(false);
		// The arrow is frozen before it is hidden so physics stops moving it, and hiding it ends
		// ArrowRotation's loop.
		Arrow.rigidbody.isKinematic = true;
		Arrow.gameObject.SetActive(false);
		yield return new WaitForSeconds(0.3f);
		// extraArrow appears at the burst 0.3 s after impact and stays until the next OnBowClick
		// hides it; the effect is destroyed 2 s later.
		extraArrow.position = destroyEffect.position;
		extraArrow.gameObject.SetActive(true);
		yield return new WaitForSeconds(2f);
		Destroy(destroyEffect.gameObject);
	}
}
