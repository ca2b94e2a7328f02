/*
 * Runs a looping help screen that shows a homing missile. While enabled it blocks pinch-zoom and
 * drag, pauses the main camera's audio, marks help as showing and listens for taps. Start
 * localises the texts, starts the OnBowClick loop and shows the OK button after 3 seconds; a tap
 * on that button closes the screen through UIManager. Disabling reverses these flags and the
 * audio, then asks the root HelpManager for the next help screen. CreateRagdoll is public: it
 * swaps the Zombie placeholder for a pooled zombie that is destroyed 2 seconds later.
 */
using UnityEngine;
using System.Collections;

public class s_HelpLevel_5: MonoBehaviour {
	
	private Transform homingMissile;
	private Transform handAnimation;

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
		
		
		Gesture.onTouchDownE -= OnShortTapEvent;
		Gesture.onMouse1DownE -= OnShortTapEvent;
		
		// Every disable chains into the next help screen through the root's HelpManager, after the
		// flags are cleared and the tap handlers removed.
		transform.root.GetComponent<HelpManager>().ShowHelpLevel27();
	}
	
	private void OnShortTapEvent(Vector2 pos){
		Ray ray = UIManager.UIinstance.UICamera.ScreenPointToRay(pos);
		RaycastHit hit;
		
		// Only hits within 20 units count. The OK button stays inactive for the first 3 seconds,
		// so a tap before then hits nothing.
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
		handAnimation = 	transform.FindChild("Hand");
		handAnimation.gameObject.SetActive(true);
		homingMissile = 	transform.FindChild("HomingMissile");
		
		transform.FindChild("Text").GetChild(0).GetComponent<TextMesh>().characterSize = 0.07f;
		transform.FindChild("Text").GetChild(0).GetComponent<LocaleText>().SetLocaleTextID("Inst_27_1");
		transform.FindChild("Arrow").FindChild("txt-instruction").GetComponent<LocaleText>().SetLocaleTextID("txt_homing_missile");
		
		StartCoroutine("OnBowClick");
		Invoke("EnableBntOk",3);
	}
	
	private void EnableBntOk()
	{
		transform.FindChild("btn-helpok").gameObject.SetActive(true);
	}
	
	/// <summary>
	/// Each cycle resets the zombie, hand and missile, then waits 1 s. It starts the hand animation
	/// and the missile, and 6 s later restarts itself, which gives a 7 second loop.
	/// </summary>
	private IEnumerator OnBowClick()
	{
		Zombie.gameObject.SetActive(true);
		
		handAnimation.localPosition = new Vector3(-4.35f, 2, -0.02f);
		homingMissile.gameObject.SetActive(true);
		homingMissile.localEulerAngles = Vector3.zero;
		homingMissile.localPosition = new Vector3(-5,1.5f,-0.01f);
		
		yield return new WaitForSeconds(1);
		
		handAnimation.animation.Play();
		
		homingMissile.GetComponent<s_HomingMissileHelp>().StartUpdate();		

		yield return new WaitForSeconds(6.0f);
		
		StopCoroutine("OnBowClick");
		
		StartCoroutine("OnBowClick");
	}
	
	public Transform Zombie;
	
	public void CreateRagdoll()
	{
		Transform zombie = InstantiatePoolObject.SpawnPoolObject("HelpScreenZombie");
		zombie.parent = transform;
		zombie.position = Zombie.position;
		Zombie.gameObject.SetActive(false);
		
		// The original placeholder stays hidden until the next OnBowClick cycle reactivates it.
		StartCoroutine(DestroyZombie(zombie.gameObject));
	}
	
	IEnumerator DestroyZombie(GameObject zombie)
	{
		yield return new WaitForSeconds(2);
	
		Destroy(zombie);
	}
}
