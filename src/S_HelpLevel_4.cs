using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class s_HelpLevel_4 : MonoBehaviour {
	
	private Transform Arrow;
	private Transform bowBack;
	
	public Transform Zombie; 
	
	private void OnEnable() {
		Constants.isPinchZoomAvailable = false;
		Constants.isDragAvailable = false;
		Camera.main.audio.Pause();
		
		HelpManager.isPictureHelp = true;
		HelpManager.isShowingHelp = true;
		Gesture.onTouchDownE += OnShortTapEvent;
		Gesture.onMouse1DownE += OnShortTapEvent;
		
		if(Constants.MUSIC_STATUS == 0){
			audio.Play();
		}
	}
	
	/// <summary>
	/// Reverses OnEnable: pinch and drag back on, audio resumed when MUSIC_STATUS is 0, flags
	/// cleared, handlers removed, trajectory depth back to -5.1.
	/// </summary>
	void OnDisable() {
		Constants.isPinchZoomAvailable = true;
		Constants.isDragAvailable = true;
		
		if(Constants.MUSIC_STATUS == 0){
			Camera.main.audio.Play();
		}
		
		HelpManager.isPictureHelp = false;
		HelpManager.isShowingHelp = false;
		Gesture.onTouchDownE -= OnShortTapEvent;
		Gesture.onMouse1DownE -= OnShortTapEvent;
		TrajectorySimulation.trajectoryZpos= -5.1f;
	}
	
	/// <summary>
	/// Only a raycast hit within 20 units on btn-helpok closes the help, 0.2 s after the click
	/// sound.
	/// </summary>
	private void OnShortTapEvent(Vector2 pos) {
		Ray ray = UIManager.UIinstance.UICamera.ScreenPointToRay(pos);
		RaycastHit hit;
		if (Physics.Raycast(ray, out hit, 20.0f)) {
			if (hit.transform.name == "btn-helpok") {
				UIManager.UIinstance.OnBtnClickSound(hit.transform.gameObject, true, true);				
				Invoke("Close_Tap", 0.2f);
			}
		}
	}
	
	void Close_Tap() {
		UIManager.UIinstance.OnCloseButtonPressed();
	}
	
	// Use this for initialization
	void Start () {
		bowBack = transform.FindChild("Bow").FindChild("Back");
		Arrow = bowBack.FindChild("Arrow");
		
		transform.FindChild("Text").GetChild(0).GetComponent<LocaleText>().SetLocaleTextID("Inst_40_1");
		transform.FindChild("Text").GetChild(0).GetComponent<WrapTextMesh>().Wrap();
		
		string tapArrowText = LocaleManager.instance.GetLocaleString("txt_arrow_rocket")+" "+LocaleManager.instance.GetLocaleString("txt_arrow");
		transform.FindChild("Arrow").FindChild("txt-instruction").GetComponent<LocaleText>().SetLocaleString(tapArrowText,"txt_arrow_rocket");
		
		StartCoroutine("OnBowClick");
		
		TrajectorySimulation.trajectoryZpos= -8.01f;        
		// Trajectory settings for this screen: tag TapArrow and 20 passed to UpdateSegment.
		TrajectorySimulation.ArrowTag = "TapArrow";
		transform.FindChild("Bow").FindChild("TrajectoryLine").GetComponent<TrajectorySimulation>().UpdateSegment(20);
		Invoke("EnableBntOk",3.0f);
	}
	private void EnableBntOk() {
		transform.FindChild("btn-helpok").gameObject.SetActive(true);
	}
	/// <summary>
	/// One cycle's waits total about 6.51 s (1 + 0.51 + 1 + 0.001 + 3 + 1).
	/// </summary>
	private IEnumerator OnBowClick (){
		Zombie.gameObject.SetActive(true);						
		
		bowBack.parent.eulerAngles = new Vector3(0.0f, 0.0f, 270.0f);		
		Arrow.eulerAngles = Vector3.zero;
		Arrow.gameObject.SetActive(true);
		Arrow.eulerAngles = bowBack.eulerAngles;
		Arrow.parent = bowBack;
		Arrow.localPosition = new Vector3(0.0f, 1.0f, 0.0f);
		
		// Aims by turning 17.5 degrees in one second, from 270 to 287.5.
		iTween.RotateTo(bowBack.parent.gameObject, iTween.Hash("z", bowBack.parent.eulerAngles.z + 17.5, "time", 1.0f, "easetype", "linear"));
		yield return new WaitForSeconds(1.0f);
		
		iTween.MoveTo(bowBack.gameObject, iTween.Hash("y", -0.4f, "time", 0.5f, "easetype", "linear", "islocal", true));		
		yield return new WaitForSeconds(0.51f);
		
		iTween.MoveTo(bowBack.gameObject, iTween.Hash("y", -0.25f, "time", 0.5f, "easetype", "linear", "islocal", true));
		
		float diffX = Arrow.position.x-bowBack.position.x;
		float diffY = Arrow.position.y-bowBack.position.y;
		float Angle = Mathf.Atan2(diffY,diffX);
		
		Arrow.rigidbody.isKinematic = false;
		Arrow.parent = transform;
		Arrow.localPosition = new Vector3(Arrow.localPosition.x, Arrow.localPosition.y, -0.05f);
		// Both axes use 35*0.2 = 7, so angle 0 gives (7, 0, 0).
		Arrow.rigidbody.velocity = new Vector3(Mathf.Cos(Angle) * 35 * 0.2f,Mathf.Sin(Angle) * 35 * 0.2f,0);
		
		yield return new WaitForSeconds(1.0f);
		
		Transform dieParticle = InstantiatePoolObject.SpawnPoolObject("ZombieDieParticle");
		dieParticle.gameObject.AddComponent<AutoDestroyScript>().DestoryGameObject(2.0f, null);		
		dieParticle.position = new Vector3(Zombie.position.x-0.1f, Zombie.position.y,Zombie.position.z);
		ChangeLayer(dieParticle);
		
		Transform zombie = InstantiatePoolObject.SpawnPoolObject("HelpScreenZombie");
		zombie.parent = this.transform;
		zombie.position = Zombie.position;
		Zombie.gameObject.SetActive(false);
		
		// The near-zero wait defers pinning to a later frame than the body's spawn.
		yield return new WaitForSeconds(0.001f);
		
		Arrow.rigidbody.isKinematic = true;
		Arrow.parent = zombie;
		// The arrow is frozen into the body at local (-1, -0.6, 0.02).
		Arrow.transform.localPosition = new Vector3(-1.0f, -0.6f, 0.02f);
		
		yield return new WaitForSeconds(3.0f);
		
		// Moved back under the bow back first, because destroying the body would destroy the arrow
		// with it.
		Arrow.parent = bowBack;
		
		Destroy(zombie.gameObject);
		Arrow.gameObject.SetActive(false);
		Arrow.rigidbody.isKinematic = true;
		
		yield return new WaitForSeconds(1.0f);
		
		// Restarts from the top, which resets the bow to 270 degrees and reloads the arrow.
		StopCoroutine("OnBowClick");
		StartCoroutine("OnBowClick");
	}
	
	/// <summary>
	/// Sets layer 17 on the object and its direct children only.
	/// </summary>
	private void ChangeLayer(Transform t) {
		t.gameObject.layer = 17;
		
		foreach(Transform child in t) {
			child.gameObject.layer = 17;
		}
	}
}
