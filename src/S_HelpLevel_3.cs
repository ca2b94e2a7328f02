using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class s_HelpLevel_3 : MonoBehaviour {
	
	private Transform Arrow;
	private Transform bowBack;
	
	public Transform Zombie1; 
	public Transform Zombie2; 	
	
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
	/// Restores pinch and drag, resumes the camera's audio when MUSIC_STATUS is 0, clears the help
	/// flags and returns the trajectory depth from -8.01 to -5.1.
	/// </summary>
	void OnDisable() {
		Constants.isPinchZoomAvailable = true;
		Constants.isDragAvailable = true;
		
		if(Constants.MUSIC_STATUS == 0){
			Camera.main.audio.Play();
		}
		
		HelpManager.isPictureHelp = false;
		HelpManager.isShowingHelp = false;
		TrajectorySimulation.trajectoryZpos= -5.1f;
		Gesture.onTouchDownE -= OnShortTapEvent;
		Gesture.onMouse1DownE -= OnShortTapEvent;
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
		
		transform.FindChild("Text").GetChild(0).GetComponent<LocaleText>().SetLocaleTextID("Inst_20_1");
		transform.FindChild("Text").GetChild(0).GetComponent<WrapTextMesh>().Wrap();
		string laserArrowText = LocaleManager.instance.GetLocaleString("txt_arrow_laser")+" "+LocaleManager.instance.GetLocaleString("txt_arrow");
		transform.FindChild("Arrow").FindChild("txt-instruction").GetComponent<LocaleText>().SetLocaleString(laserArrowText,"txt_arrow_laser");
		
		TrajectorySimulation.trajectoryZpos = -8.01f;
		// Switches the trajectory settings for this screen: tag LaserArrow, and 18 passed to
		// UpdateSegment below.
		TrajectorySimulation.ArrowTag = "LaserArrow";		
		
		Transform Terrain = transform.FindChild("Obstacles/Shape");
		Terrain.GetComponent<Ferr2DT_PathTerrain>().RecreatePath();
		transform.FindChild("Bow").FindChild("TrajectoryLine").GetComponent<TrajectorySimulation>().UpdateSegment(18);
		
		// Started by name so the string StopCoroutine at the end of OnBowClick matches it.
		StartCoroutine("OnBowClick");
		Invoke("EnableBntOk",3.0f);
	}
	
	private void EnableBntOk() {
		transform.FindChild("btn-helpok").gameObject.SetActive(true);
	}
	
	/// <summary>
	/// The bow is never rotated here, so the arrow copies whatever rotation the bow back already
	/// has in the scene. One cycle's waits total 5.51 s (1 + 0.51 + 0.3 + 0.7 + 2 + 1).
	/// </summary>
	private IEnumerator OnBowClick () {   
		Zombie1.gameObject.SetActive(true);
		Zombie2.gameObject.SetActive(true);
		
		Arrow.eulerAngles = Vector3.zero;
		Arrow.gameObject.SetActive(true);
		Arrow.eulerAngles = bowBack.eulerAngles;
		Arrow.parent = bowBack;
		Arrow.localPosition = new Vector3(0.0f, 1.0f, 0.0f);
		
		yield return new WaitForSeconds(1.0f);
		
		// The 0.51 s wait outlasts the 0.5 s draw, so the pull ends before release.
		iTween.MoveTo(bowBack.gameObject, iTween.Hash("y", -0.4f, "time", 0.5f, "easetype", "linear", "islocal", true));		
		yield return new WaitForSeconds(0.51f);
		
		iTween.MoveTo(bowBack.gameObject, iTween.Hash("y", -0.25f, "time", 0.5f, "easetype", "linear", "islocal", true));	
		
		
		float diffX = Arrow.position.x-bowBack.position.x;
		float diffY = Arrow.position.y-bowBack.position.y;
		float Angle = Mathf.Atan2(diffY,diffX);
		
		Arrow.rigidbody.isKinematic = false;
		Arrow.parent = transform;
		// After reparenting to this screen, the arrow is moved to z -0.05.
		Arrow.localPosition = new Vector3(Arrow.localPosition.x, Arrow.localPosition.y, -0.05f);
		// Both axes use 35*0.2 = 7, so speed is always 7; an angle of π/4 gives about (4.95, 4.95,
		// 0).
		Arrow.rigidbody.velocity = new Vector3(Mathf.Cos(Angle) * 35 * 0.2f,Mathf.Sin(Angle) * 35 * 0.2f,0);
		
		yield return new WaitForSeconds(0.3f);
		
		Transform dieParticle = InstantiatePoolObject.SpawnPoolObject("ZombieDieParticle");
		dieParticle.gameObject.AddComponent<AutoDestroyScript>().DestoryGameObject(2.0f, null);
		dieParticle.position = new Vector3(Zombie1.position.x-0.1f, Zombie1.position.y,Zombie1.position.z);
		ChangeLayer(dieParticle);
		
		Transform zombie1 = InstantiatePoolObject.SpawnPoolObject("HelpScreenZombie");
		zombie1.parent = this.transform;
		zombie1.position = Zombie1.position;
		
		Zombie1.gameObject.SetActive(false);
		
		// The second zombie falls 0.7 s after the first, 1.0 s after release.
		yield return new WaitForSeconds(0.7f);
		
		dieParticle = InstantiatePoolObject.SpawnPoolObject("ZombieDieParticle");
		dieParticle.gameObject.AddComponent<AutoDestroyScript>().DestoryGameObject(2.0f, null);
		dieParticle.position = new Vector3(Zombie2.position.x-0.1f, Zombie2.position.y,Zombie2.position.z);
		ChangeLayer(dieParticle);
		
		Transform zombie2 = InstantiatePoolObject.SpawnPoolObject("HelpScreenZombie");
		zombie2.parent = this.transform;
		zombie2.position = Zombie2.position;
		
		Zombie2.gameObject.SetActive(false);				
		
		yield return new WaitForSeconds(2.0f);
		
		// Bodies are removed after 2 s. The arrow was never pinned, so it is just hidden and
		// frozen until the next cycle reloads it.
		Destroy(zombie1.gameObject);
		Destroy(zombie2.gameObject);
		
		Arrow.gameObject.SetActive(false);
		Arrow.rigidbody.isKinematic = true;
		
		yield return new WaitForSeconds(1.0f);
		
		// Restarts the sequence from the top; it matches because Start launched it by this name.
		StopCoroutine("OnBowClick");
		StartCoroutine("OnBowClick");
	}
	
	/// <summary>
	/// Sets layer 17 on the object and its direct children only; grandchildren keep theirs.
	/// </summary>
	private void ChangeLayer(Transform t) {
		t.gameObject.layer = 17;
		
		foreach(Transform child in t) {
			child.gameObject.layer = 17;
		}
	}
}
