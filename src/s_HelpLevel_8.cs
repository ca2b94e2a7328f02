/*
 * Runs a looping help screen in which a bow rides a moving zombie ship and fires an exploding
 * arrow at three zombies. It toggles the same input, audio and help flags on enable and disable.
 * On disable it also calls StartLevel on the scene object named ZombieShip and returns
 * TrajectorySimulation.trajectoryZpos to -5.1. OnBowClick does not restart itself. Instead, the
 * ship's move tween calls RepeatHelp when it completes, and that starts the next cycle. The OK
 * button appears 3 seconds after Start.
 */
using UnityEngine;
using System.Collections;

public class s_HelpLevel_8: MonoBehaviour {
	
	private Transform Arrow;
	private Transform bowBack;
	
	Vector3 oldPos;
	Vector3 newPos;
	
	public Transform Zombie1;
	public Transform Zombie2;
	public Transform Zombie3;
	
	private Transform ZombieShip;

	private void OnEnable()
	{
		Constants.isPinchZoomAvailable = false;
		Constants.isDragAvailable = false;
	
		Camera.main.audio.Pause();
	
		HelpManager.isPictureHelp = true;
		HelpManager.isShowingHelp = true;
	
		Gesture.onTouchDownE += OnShortTapEvent;
		Gesture.onMouse1DownE += OnShortTapEvent;
	
		if ( Constants.MUSIC_STATUS == 0) {
			audio.Play();
		}
	}

	private void OnDisable()
	{
		Constants.isPinchZoomAvailable = true;
		Constants.isDragAvailable = true;
		
		if ( Constants.MUSIC_STATUS == 0) {
			Camera.main.audio.Play();
		}
		
		HelpManager.isPictureHelp = false;
		HelpManager.isShowingHelp = false;
	
		// GameObject.Find searches the whole scene by name, so an active object called ZombieShip
		// must exist when this component is disabled.
		GameObject.Find("ZombieShip").GetComponent<ZombieShipScript>().StartLevel();
		
		Gesture.onTouchDownE -= OnShortTapEvent;
		Gesture.onMouse1DownE -= OnShortTapEvent;
		
		TrajectorySimulation.trajectoryZpos = -5.1f;
	}
	
	private void OnShortTapEvent(Vector2 pos){
		Ray ray = UIManager.UIinstance.UICamera.ScreenPointToRay(pos);
		RaycastHit hit;
		
		if(Physics.Raycast(ray,out hit,20))
		{
			if(hit.transform.name == "btn-helpok")
			{
				UIManager.UIinstance.OnBtnClickSound(hit.transform.gameObject,true,true);
				Invoke("Close_Tap",0.2f);
			}
		}
	}
	
	private void Close_Tap()
	{
		UIManager.UIinstance.OnCloseButtonPressed();
	}

	
	private void Start()
	{
		bowBack = 			transform.FindChild("Bow").FindChild("Back");
		Arrow = 			bowBack.FindChild("Arrow");
		
		transform.FindChild("Text").GetChild(0).GetComponent<LocaleText>().SetLocaleTextID("Inst_17_1");
		transform.FindChild("Text").GetChild(0).GetComponent<WrapTextMesh>().Wrap();
		ZombieShip = transform.FindChild("ZombieShip");
		
		TrajectorySimulation.trajectoryZpos = -8.01f;
		StartCoroutine("OnBowClick");
		Invoke("EnableBntOk",3);
	}
	
	private void EnableBntOk()
	{
		transform.FindChild("btn-helpok").gameObject.SetActive(true);
	}
	
	/// <summary>
	/// Each call resets the ship to local x -8.5 and puts the bow back on this object at (-3.75,
	/// -0.3, -0.1), so every cycle starts from the same layout.
	/// </summary>
	private IEnumerator OnBowClick()
	{
		ZombieShip.localPosition = new Vector3(-8.5f,1.7f,-0.02f);
	
		Zombie1.gameObject.SetActive(true);
		Zombie2.gameObject.SetActive(true);
		Zombie3.gameObject.SetActive(true);

		bowBack.parent.parent = transform;
		bowBack.parent.localPosition = new Vector3(-3.75f,-0.3f,-0.1f);
		Arrow.eulerAngles = bowBack.eulerAngles;
		Arrow.gameObject.SetActive(true);
		Arrow.parent = bowBack;
		Arrow.localPosition = new Vector3(0,1,0);
		
		// The ship covers 17 units in 10 s after a 1 s delay, which is 1.7 units per second. The
		// tween completes at 11 s and calls RepeatHelp, about 1.77 s after this coroutine's own
		// 9.23 s of waits end.
		iTween.MoveTo(ZombieShip.gameObject,
			iTween.Hash("x",8.5f,"time",10f,"easetype","linear","islocal",true,"delay",1f,
				"oncompletetarget", gameObject, "oncomplete", "RepeatHelp"));
							
		yield return new WaitForSeconds(4.5f);
		
		// By now the ship has moved for 3.5 s, about 5.95 units, to local x ≈ -2.55. Parenting the
		// bow to the ship makes it ride along for the shot.
		bowBack.parent.parent = ZombieShip;
		
		yield return new WaitForSeconds(1);
		
		iTween.MoveTo(bowBack.gameObject,iTween.Hash("y",-0.4f,"time",0.5f,"easetype","linear","islocal",true));
		yield return new WaitForSeconds(0.51f);
			
		iTween.MoveTo(bowBack.gameObject,iTween.Hash("y",-0.25f,"time",0.5f,"easetype","linear","islocal",true));
		
		Arrow.rigidbody.isKinematic = false;

		float diffX = Arrow.position.x - bowBack.position.x;
		float diffY = Arrow.position.y - bowBack.position.y;
		float Angle = Mathf.Atan2(diffY, diffX);
		
		Arrow.rigidbody.isKinematic = false;
		Arrow.parent = transform;
		
		Arrow.localPosition = new Vector3(Arrow.localPosition.x,Arrow.localPosition.y,-0.05f);

		Arrow.rigidbody.velocity = new Vector3(Mathf.Cos(Angle)*30*0.4f,Mathf.Sin(Angle)*35*0.4f,0);
		
		
		
		newPos = Arrow.position;
		oldPos = newPos;
		StartCoroutine("ArrowRotation");
		// The zombies are swapped 0.22 s after launch on a fixed timer, not by a hit detected in
		// this method.
		yield return new WaitForSeconds(0.22f);
		
		Transform zombie1 = InstantiatePoolObject.SpawnPoolObject("HelpScreenZombie");
		zombie1.parent = transform;
		zombie1.position = Zombie1.position;
		Zombie1.gameObject.SetActive(false);
		
		Transform zombie2 = InstantiatePoolObject.SpawnPoolObject("HelpScreenZombie");
		zombie2.parent = transform;
		zombie2.position = Zombie2.position;
		Zombie2.gameObject.SetActive(false);
		
		Transform zombie3 = InstantiatePoolObject.SpawnPoolObject("HelpScreenZombie");
		zombie3.parent = transform;
		zombie3.position = Zombie3.position;
		Zombie3.gameObject.SetActive(false);
		
		
		
		// The arrow is hidden, which also ends ArrowRotation's loop. An explosion is spawned with
		// layer 17 on itself and its direct children, and it removes itself after 2 s.
		Arrow.gameObject.SetActive(false);
		Transform arrowBlast = InstantiatePoolObject.SpawnPoolObject("ArrowDetonator");
		arrowBlast.gameObject.layer = 17;
		foreach (Transform t in arrowBlast) {
			t.gameObject.layer = 17;
		}
		arrowBlast.parent = transform;
		
		// The arrow and the blast are both children of this object, so copying localPosition puts
		// the blast where the arrow was.
		arrowBlast.localPosition = Arrow.localPosition;
		arrowBlast.gameObject.AddComponent<AutoDestroyScript>().DestoryGameObject(2f, null);
		
		Arrow.rigidbody.isKinematic = true;
		
		StopCoroutine("ArrowRotation");
		
		yield return new WaitForSeconds(3);
		
		Arrow.parent = bowBack;
		
		
		Destroy(zombie1.gameObject);
		Destroy(zombie2.gameObject);
		Destroy(zombie3.gameObject);
	}
	
	private IEnumerator ArrowRotation()
	{
		while(true)
		{
			if(Arrow.gameObject.activeInHierarchy)
			{
				oldPos = new Vector3(newPos.x,newPos.y,0);
				newPos = new Vector3(Arrow.position.x,Arrow.position.y,0);
				float angle = Mathf.Atan2(newPos.y-oldPos.y,newPos.x-oldPos.x)*Mathf.Rad2Deg;
				
				if(angle != 0)
				{
					// Subtracting 90 turns the arrow's local up axis onto its direction of travel.
					// Moving straight down gives angle -90 and rotation -180.
					Arrow.rigidbody.rotation = Quaternion.Euler(new Vector3(0,0,angle-90));
				}
			}
			else
			{
				break;
			}
			
			yield return new WaitForSeconds(0.01f);
		}
	}
	
	private void RepeatHelp(){
		StartCoroutine("OnBowClick");
	}
}
