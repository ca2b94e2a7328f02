using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class s_HelpLevel_2 : MonoBehaviour {
	
	private Transform Arrow;
	private Transform bowBack;
	private Transform trippleShotArrowsParent;
	private tk2dSpriteAnimator handAnimation;
	
	public Transform Zombie1; 
	public Transform Zombie2; 	
	
	/// <summary>
	/// Three local spots for the hand, one picked at random each cycle; the tween only uses x and
	/// y.
	/// </summary>
	private Vector3[] handPos = new Vector3[3] { new Vector3(2.4f, 1.6f, -0.01f), new Vector3(-0.65f, 2.4f, -0.01f),
		                                         new Vector3(3.45f, 0.4f, -0.01f) };
	
	/// <summary>
	/// Each enable blocks pinch and drag, marks a picture help as showing, pauses the main camera's
	/// audio and, when MUSIC_STATUS is 0, plays this object's own audio.
	/// </summary>
	private void OnEnable() {
		Constants.isPinchZoomAvailable = false;
		Constants.isDragAvailable = false;
		HelpManager.isPictureHelp = true;
		Camera.main.audio.Pause();	
		HelpManager.isShowingHelp = true;
		// OnDisable removes both handlers; these static events would otherwise still call into a
		// disabled screen.
		Gesture.onTouchDownE += OnShortTapEvent;
		Gesture.onMouse1DownE += OnShortTapEvent;
		
		if(Constants.MUSIC_STATUS == 0){
			audio.Play();
		}
	}
	
	void OnDisable() {
		// On level 12, zombie spawning on the root's BalloonModeScript is started from here, when
		// this help closes.
		if(Constants.CURRENT_LEVEL == 12){
			transform.root.GetComponent<BalloonModeScript>().StartCreateZombie();
		}
		
		if(Constants.MUSIC_STATUS == 0){
			Camera.main.audio.Play();
		}
		
		HelpManager.isPictureHelp = false;
		HelpManager.isShowingHelp = false;
		Gesture.onTouchDownE -= OnShortTapEvent;
		Gesture.onMouse1DownE -= OnShortTapEvent;
		
		// Marks the instruction as seen and returns the trajectory depth from the -8.01 set in
		// Start to -5.1.
		PlayerPrefs.SetInt ("LevelInstruction", 1);
		TrajectorySimulation.trajectoryZpos= -5.1f;    
	}
	
	/// <summary>
	/// Raycasts up to 20 units from the UI camera through the tap. Only a hit on btn-helpok counts,
	/// and that object stays inactive for the first three seconds. Closing follows the click sound
	/// by 0.2 s.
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
		handAnimation = transform.FindChild("Hand").GetComponent<tk2dSpriteAnimator>();
		handAnimation.gameObject.SetActive(true);
		
		Arrow = bowBack.FindChild("Arrow");		
		trippleShotArrowsParent = transform.FindChild("TrippleShotArrows");
		
		transform.FindChild("Text").GetChild(0).GetComponent<LocaleText>().SetLocaleTextID("Inst_3_1");
		string tripleShotArrowText = LocaleManager.instance.GetLocaleString("txt_arrow_tripleshot")+" "+LocaleManager.instance.GetLocaleString("txt_arrow");
		transform.FindChild("Arrow").FindChild("txt-instruction").GetComponent<LocaleText>().SetLocaleString(tripleShotArrowText,"txt_arrow_tripleshot");
		
		TrajectorySimulation.trajectoryZpos= -8.01f; 
		
		// Started by name so the string StopCoroutine at the end of OnBowClick matches it.
		StartCoroutine("OnBowClick");
		Invoke("EnableBntOk",3.0f);
	}
	
	private void EnableBntOk() {
		transform.FindChild("btn-helpok").gameObject.SetActive(true);
	}
	
	/// <summary>
	/// One cycle's waits total 8.71 s (1 + 0.51 + 0.3 + 1 + 0.5 + 0.4 + 3 + 2).
	/// </summary>
	private IEnumerator OnBowClick() {
		Zombie1.gameObject.SetActive(true);
		Zombie2.gameObject.SetActive(true);
		
		handAnimation.transform.localPosition = new Vector3(0.5f, -0.5f, -0.3f);
		
		// Each cycle resets the bow to 270 degrees and reloads the arrow at the back's local (0,
		// 1, 0), undoing the last cycle.
		bowBack.parent.eulerAngles = new Vector3(0.0f, 0.0f, 270.0f);		
		Arrow.eulerAngles = Vector3.zero;
		Arrow.gameObject.SetActive(true);
		Arrow.eulerAngles = bowBack.eulerAngles;
		Arrow.parent = bowBack;
		Arrow.localPosition = new Vector3(0.0f, 1.0f, 0.0f);
		
		// Aims by turning 22.5 degrees in one second, from 270 to 292.5.
		iTween.RotateTo(bowBack.parent.gameObject, iTween.Hash("z", bowBack.parent.eulerAngles.z + 22.5, "time", 1.0f, "easetype", "linear"));
		yield return new WaitForSeconds(1.0f);
		
		// The 0.51 s wait outlasts the 0.5 s draw, so the pull ends before release.
		iTween.MoveTo(bowBack.gameObject, iTween.Hash("y", -0.4f, "time", 0.5f, "easetype", "linear", "islocal", true));		
		yield return new WaitForSeconds(0.51f);
		
		iTween.MoveTo(bowBack.gameObject, iTween.Hash("y", -0.25f, "time", 0.5f, "easetype", "linear", "islocal", true));		
		float diffX = Arrow.position.x-bowBack.position.x;
		float diffY = Arrow.position.y-bowBack.position.y;
		// The launch angle, in radians, runs from the bow back to the arrow.
		float Angle = Mathf.Atan2(diffY,diffX);
		
		Arrow.rigidbody.isKinematic = false;
		Arrow.parent = transform;
		// Scales are 30*0.4 = 12 on x and 35*0.4 = 14 on y, so angle 0 gives (12, 0, 0) and π/2
		// gives (0, 14, 0).
		Arrow.rigidbody.velocity = new Vector3(Mathf.Cos(Angle) * 30 * 0.4f,Mathf.Sin(Angle) * 35 * 0.4f,0);
		
		StartCoroutine("ArrowRotation",Arrow);
		yield return new WaitForSeconds(0.3f);
		
		// The velocity after 0.3 s of flight becomes the base for the split arrows, then the arrow
		// is frozen as kinematic.
		Vector3 velocity = Arrow.rigidbody.velocity;
		
		StopCoroutine("ArrowRotation");
		Arrow.rigidbody.isKinematic = true;
		
		// Integer Random.Range excludes the upper bound, so the index is 0, 1 or 2.
		Vector3 pos = handPos[Random.Range(0,handPos.Length)];
		iTween.MoveTo(handAnimation.gameObject, iTween.Hash("x", pos.x, "y", pos.y, "time", 1.0f, "easetype", "linear", "islocal", true));
		yield return new WaitForSeconds(1.0f);
		
		handAnimation.Play();				
		yield return new WaitForSeconds(0.5f);
		
		Arrow.gameObject.SetActive(false);
		foreach(Transform arrow in trippleShotArrowsParent) {
			arrow.gameObject.SetActive(true);
			arrow.rigidbody.isKinematic = false;
			arrow.localPosition = new Vector3(Arrow.localPosition.x, Arrow.localPosition.y, -0.05f);
			arrow.eulerAngles = Arrow.eulerAngles;
			
			// With a base of (12, 5), Arrow-1 gets (12, 7.5), Arrow-2 (12, 5) and any other child
			// (12, 2.5).
			if(arrow.name == "Arrow-1") {
				arrow.rigidbody.velocity = new Vector3(velocity.x, velocity.y+2.5f,0);				
			}
			else if(arrow.name == "Arrow-2") {
				arrow.rigidbody.velocity = new Vector3(velocity.x, velocity.y,0);
				
			}
			else { 
				arrow.rigidbody.velocity = new Vector3(velocity.x, velocity.y-2.5f,0);				
			}	
			
			// Started by IEnumerator rather than by name, so each loop ends only when its arrow is
			// deactivated.
			StartCoroutine(ArrowRotation(arrow));
		}
		
		yield return new WaitForSeconds(0.4f);
		
		Transform dieParticle = InstantiatePoolObject.SpawnPoolObject("ZombieDieParticle");
		dieParticle.gameObject.AddComponent<AutoDestroyScript>().DestoryGameObject(2.0f, null);
		dieParticle.position = new Vector3(Zombie1.position.x-0.1f, Zombie1.position.y,Zombie1.position.z);
		ChangeLayer(dieParticle);
		
		Transform zombieRagdoll1 = InstantiatePoolObject.SpawnPoolObject("HelpScreenZombie");
		zombieRagdoll1.parent = this.transform;
		zombieRagdoll1.position = Zombie1.position;
		
		// Arrow-1 is pinned into the first body and Arrow-3 into the second; Arrow-2 flies on
		// until the reset.
		trippleShotArrowsParent.FindChild("Arrow-1").rigidbody.isKinematic = true;
		trippleShotArrowsParent.FindChild("Arrow-1").parent = zombieRagdoll1;
		zombieRagdoll1.FindChild("Arrow-1").localPosition = new Vector3(-0.5f, -0.35f, 0.02f);
		Zombie1.gameObject.SetActive(false);
		
		dieParticle = InstantiatePoolObject.SpawnPoolObject("ZombieDieParticle");
		dieParticle.gameObject.AddComponent<AutoDestroyScript>().DestoryGameObject(2.0f, null);
		dieParticle.position = new Vector3(Zombie2.position.x-0.1f, Zombie2.position.y,Zombie2.position.z);
		ChangeLayer(dieParticle);
		
		Transform zombieRagdoll2 = InstantiatePoolObject.SpawnPoolObject("HelpScreenZombie");
		zombieRagdoll2.parent = this.transform;
		zombieRagdoll2.position = Zombie2.position;
		
		trippleShotArrowsParent.FindChild("Arrow-3").rigidbody.isKinematic = true;
		trippleShotArrowsParent.FindChild("Arrow-3").parent = zombieRagdoll2;
		zombieRagdoll2.FindChild("Arrow-3").localPosition = new Vector3(-0.5f, 0.25f, 0.02f);
		Zombie2.gameObject.SetActive(false);
		
		yield return new WaitForSeconds(3.0f);
		// Pinned arrows return to their parent before the bodies are destroyed, because Destroy
		// would take child objects with it.
		zombieRagdoll1.FindChild("Arrow-1").gameObject.SetActive(false);
		zombieRagdoll1.FindChild("Arrow-1").parent = trippleShotArrowsParent;
		
		zombieRagdoll2.FindChild("Arrow-3").gameObject.SetActive(false);
		zombieRagdoll2.FindChild("Arrow-3").parent = trippleShotArrowsParent;
		
		Destroy(zombieRagdoll1.gameObject);	
		Destroy(zombieRagdoll2.gameObject);		
		
		// Every split arrow ends hidden, kinematic and at world (0, 0, -0.1).
		foreach(Transform arrow in trippleShotArrowsParent) {
			arrow.gameObject.SetActive(false);
			arrow.rigidbody.isKinematic = true;
			arrow.position = new Vector3(0.0f, 0.0f, -0.1f);
		}
		yield return new WaitForSeconds(2.0f);
		
		// Restarts the sequence from the top; it repeats while the object stays active.
		StopCoroutine("OnBowClick");
		StartCoroutine("OnBowClick");
	}
	
	/// <summary>
	/// Turns the arrow along its motion, sampling its position every 0.01 s (at most once a frame)
	/// and taking the angle between the last two samples. Subtracting 90 aims local up along that
	/// path; moving straight down gives -90 and a z rotation of -180.
	/// </summary>
	private IEnumerator ArrowRotation(Transform arrow) {
		Vector3 newPos = arrow.position;
		Vector3 oldPos = newPos;
		while(true) {
			if(arrow.gameObject.activeInHierarchy) {
				oldPos = new Vector3(newPos.x, newPos.y, 0.0f);
				newPos = new Vector3(arrow.position.x, arrow.position.y, 0.0f);
				
				float angle = Mathf.Atan2(newPos.y-oldPos.y, newPos.x-oldPos.x)*Mathf.Rad2Deg;
				// An angle of exactly 0 is skipped, which covers the first pass, where both
				// samples are the same point, and an arrow at rest.
				if(angle != 0.0f) {
					arrow.rigidbody.rotation = Quaternion.Euler(new Vector3(0.0f, 0.0f, angle-90.0f));
				}
			}
			else {
				break;
			}
			yield return new WaitForSeconds(0.01f);
		}
	}
	
	/// <summary>
	/// Sets layer 17 on the object and its direct children only; grandchildren keep their layer.
	/// </summary>
	private void ChangeLayer(Transform t) {
		t.gameObject.layer = 17;
		
		foreach(Transform child in t) {
			child.gameObject.layer = 17;
		}
	}
}
