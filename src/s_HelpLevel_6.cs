/*
 * Runs a looping help screen that fires a poison arrow at three zombies. Enabling blocks
 * pinch-zoom and drag, pauses the main camera's audio, marks help as showing and listens for taps.
 * Disabling undoes this, clears Constants.isBowClicked and returns
 * TrajectorySimulation.trajectoryZpos from Start's -8.01 to -5.1. Start localises the texts,
 * rebuilds the obstacle path and starts OnBowClick, which restarts itself after each cycle.
 * ArrowRotation runs during each shot to turn the arrow along its flight.
 */
using UnityEngine;
using System.Collections;

public class s_HelpLevel_6: MonoBehaviour {
	
	private Transform Arrow;
	private Transform bowBack;
	
	public Transform Zombie1;
	public Transform Zombie2;
	public Transform Zombie3;

	/// <summary>
	/// These hold the last two sampled arrow positions, flattened to z = 0. OnBowClick seeds both
	/// with the launch point before ArrowRotation starts, so the first heading is measured from
	/// there.
	/// </summary>
	Vector3 oldPos;
	Vector3 newPos;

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
		Constants.isBowClicked = false;
		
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
		transform.root.FindChild("Bow/TrajectoryLine").GetComponent<TrajectorySimulation>().UpdateSegment(8);
	
		bowBack = 			transform.FindChild("Bow").FindChild("Back");
		Arrow = 			bowBack.FindChild("Arrow");
		
		transform.FindChild("Text").GetChild(0).GetComponent<LocaleText>().SetLocaleTextID("Inst_20_2");
		string arrowName = LocaleManager.instance.GetLocaleString("txt_arrow_poison") + " " + LocaleManager.instance.GetLocaleString("txt_arrow");
		transform.FindChild("Arrow").FindChild("txt-instruction").GetComponent<LocaleText>().SetLocaleString(arrowName, "txt_arrow_poison");
		
		Transform BridgeShape =  transform.FindChild("Obstacles/Shape");
		BridgeShape.GetComponent<Ferr2DT_PathTerrain>().RecreatePath();
		
		TrajectorySimulation.trajectoryZpos = -8.01f;
		StartCoroutine("OnBowClick");
		Invoke("EnableBntOk",3);
	}
	
	private void EnableBntOk()
	{
		transform.FindChild("btn-helpok").gameObject.SetActive(true);
	}
	
	/// <summary>
	/// One cycle lasts about 6.91 s: 1 s to aim, 0.51 s to pull, 0.4 s of flight, 1 s of smoke
	/// before the zombies are swapped, and 4 s before cleanup.
	/// </summary>
	private IEnumerator OnBowClick()
	{
		Zombie1.gameObject.SetActive(true);
		Zombie2.gameObject.SetActive(true);
		Zombie3.gameObject.SetActive(true);
		
		bowBack.parent.eulerAngles = new Vector3(0,0,-75);
		Arrow.eulerAngles = bowBack.eulerAngles;
		Arrow.gameObject.SetActive(true);
		// Reattaching the arrow to Back each cycle undoes the move to this object's transform at
		// launch.
		Arrow.parent = bowBack;
		Arrow.localPosition = new Vector3(0,1,0);
		
		yield return new WaitForSeconds(1);
		
		// Pulls Back down to local y -0.4, then releases it to -0.25. The 0.51 s wait lets the
		// first 0.5 s tween finish before the second one starts.
		iTween.MoveTo(bowBack.gameObject,iTween.Hash("y",-0.4f,"time",0.5f,"easetype","linear","islocal",true));
		yield return new WaitForSeconds(0.51f);
		iTween.MoveTo(bowBack.gameObject,iTween.Hash("y",-0.25f,"time",0.5f,"easetype","linear","islocal",true));
		
		Arrow.rigidbody.isKinematic = false;
		
		float diffX = Arrow.position.x - bowBack.position.x;
		float diffY = Arrow.position.y - bowBack.position.y;
		// The arrow sits at local (0,1,0) under Back, so this angle follows Back's local up axis
		// in world space.
		float Angle = Mathf.Atan2(diffY, diffX);
		
		Arrow.rigidbody.isKinematic = false;
		Arrow.parent = transform;
		
		Arrow.localPosition = new Vector3(Arrow.localPosition.x,Arrow.localPosition.y,-0.05f);

		// The cosine is scaled by 12 and the sine by 14. An angle of 0 gives (12, 0) and 90° gives
		// (0, 14), so steeper shots leave faster.
		Arrow.rigidbody.velocity = new Vector3(Mathf.Cos(Angle)*30*0.4f,Mathf.Sin(Angle)*35*0.4f,0);
		
		
		newPos = Arrow.position;
		oldPos = newPos;
		StartCoroutine("ArrowRotation");
		
		yield return new WaitForSeconds(0.4f);
		
		// After 0.4 s the arrow is frozen where it is. The smoke follows on this fixed timer, not
		// on a hit detected in this method.
		Arrow.rigidbody.isKinematic = true;
		StopCoroutine("ArrowRotation");
		
		Transform poisonSmoke = InstantiatePoolObject.SpawnPoolObject("PoisonSmoke");
		
		if (Constants.SOUND_STATUS == 0) {
			poisonSmoke.audio.Play();
		}
		
		poisonSmoke.position = new Vector3(Arrow.position.x+0.5f,
			Arrow.position.y,
			Arrow.position.z);
		
		poisonSmoke.parent = transform;
		// Layer 17 goes only on the smoke and its direct children, not on deeper descendants.
		poisonSmoke.gameObject.layer = 17;
		foreach (Transform t in poisonSmoke) {
			t.gameObject.layer = 17;
		}

		yield return new WaitForSeconds(1);
		
		
		
		// Each placeholder is replaced by a pooled zombie at its position and hidden until the
		// next cycle reactivates it.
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
		
		yield return new WaitForSeconds(4);
		
		Destroy(poisonSmoke.gameObject);
		Destroy(zombie1.gameObject);
		Destroy(zombie2.gameObject);
		Destroy(zombie3.gameObject);
	
		StopCoroutine("OnBowClick");
		
		StartCoroutine("OnBowClick");
	}
	
	/// <summary>
	/// Every 0.01 s this turns the arrow to face its latest displacement. For example, moving
	/// up-right at 45° gives angle 45 and rotation -45, so the arrow's local up axis points along
	/// the path. The loop ends when the arrow is inactive in the hierarchy or when OnBowClick stops
	/// it.
	/// </summary>
	private IEnumerator ArrowRotation()
	{
		while(true)
		{
			if(Arrow.gameObject.activeInHierarchy)
			{
				oldPos = new Vector3(newPos.x,newPos.y,0);
				newPos = new Vector3(Arrow.position.x,Arrow.position.y,0);
				float angle = Mathf.Atan2(newPos.y-oldPos.y,newPos.x-oldPos.x)*Mathf.Rad2Deg;
								
				// Atan2 gives 0 both when the arrow has not moved and when it moves exactly
				// rightward. In either case the previous rotation is kept.
				if(angle != 0)
				{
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
	
	private void ChangeLayer(Transform t)
	{
		t.gameObject.layer = 17;
		
		foreach(Transform child in t)
		{
			child.gameObject.layer = 17;
		}
	}
}
