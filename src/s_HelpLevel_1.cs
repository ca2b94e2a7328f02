/*
 * Shows the first help screen and loops a bow demo until the screen is closed. OnEnable blocks
 * pinch and drag, pauses camera music and subscribes the tap handlers; OnDisable reverses all of
 * this and calls HelpManager.ShowHelpLevel1. A tap that ray-hits btn-helpok closes the screen 0.2
 * s after the click sound. OnBowClick aims the bow, launches the arrow and replaces the
 * placeholder zombie with a pooled one that has the arrow stuck in it. It then resets and restarts
 * itself.
 */
using UnityEngine;
using System.Collections;

public class s_HelpLevel_1 : MonoBehaviour 
{
	private Transform Arrow;
	private Transform bowBack;
	private Vector3 oldPos,newPos;
	public Transform Zombie;
	private tk2dSpriteAnimator Hand;

	void OnEnable()
	{
		Constants.isPinchZoomAvailable = false;
		Constants.isDragAvailable = false;
		HelpManager.isPictureHelp = true;
		Camera.main.audio.Pause();
		HelpManager.isShowingHelp = true;
		Gesture.onTouchDownE += OnShortTapEvent;
		Gesture.onMouse1DownE += OnShortTapEvent;
		// This object's audio plays only when Constants.MUSIC_STATUS is 0.
		if(Constants.MUSIC_STATUS == 0)
			audio.Play();
	}

	void OnDisable()
	{
		if(Constants.MUSIC_STATUS == 0)
			Camera.main.audio.Play();
		Constants.isPinchZoomAvailable = true;
		HelpManager.isPictureHelp = false;
		Constants.isDragAvailable = true;
		HelpManager.isShowingHelp = false;
		// Unsubscribing here keeps the static gesture events from calling this handler after the
		// screen closes.
		Gesture.onTouchDownE -= OnShortTapEvent;
		Gesture.onMouse1DownE -= OnShortTapEvent;
		transform.root.GetComponent<HelpManager>().ShowHelpLevel1();
		// Restores the trajectory depth changed to -8.01 in Start.
		TrajectorySimulation.trajectoryZpos = -5.1f;
	}
	
	void OnShortTapEvent(Vector2 pos)
	{
		Ray ray = UIManager.UIinstance.UICamera.ScreenPointToRay(pos);
		RaycastHit hit;
		// The ray is cast from the UI camera and reaches 20 units.
		if(Physics.Raycast(ray,out hit,20))
		{
			if(hit.transform.name == "btn-helpok")
			{
				UIManager.UIinstance.OnBtnClickSound(hit.transform.gameObject);
				Invoke("Close_Tap",0.2f);
			}
		}
	}
	
	void Close_Tap()
	{
		UIManager.UIinstance.OnCloseButtonPressed();	
	}

	void Start()
	{
		bowBack = transform.FindChild("Bow").FindChild("Back");
		Arrow = bowBack.FindChild("Arrow");
		transform.FindChild("Text").GetChild(0).GetComponent<LocaleText>().SetLocaleTextID("Inst_1_2");

		string instr_text = LocaleManager.instance.GetLocaleString("txt_arrow_normal") + " "+LocaleManager.instance.GetLocaleString("txt_arrow");
		transform.FindChild("Arrow").FindChild("txt-instruction").GetComponent<LocaleText>().SetLocaleString(instr_text,"txt_arrow_normal");

		TrajectorySimulation.trajectoryZpos = -8.01f;

		Hand = transform.FindChild("Bow").FindChild("Hand").GetComponent<tk2dSpriteAnimator>();

		StartCoroutine("OnBowClick");

		// The OK button stays hidden for the first 3 s.
		Invoke("EnableBntOk",3);
	}

	void EnableBntOk()
	{
		transform.FindChild("btn-helpok").gameObject.SetActive(true);
	}

	private IEnumerator OnBowClick()
	{
		Zombie.gameObject.SetActive(true);
		// The bow starts at 270 degrees and turns 10 more over one second while the hand slides to
		// local x 1.
		bowBack.parent.eulerAngles = new Vector3(0,0,270);
		Hand.transform.localPosition = new Vector3(0,-1.5f,-0.1f);
		Arrow.eulerAngles = Vector3.zero;
		Arrow.eulerAngles = bowBack.eulerAngles;
		Arrow.gameObject.SetActive(true);
		Arrow.parent = bowBack;
		Arrow.localPosition = new Vector3(0,1,0);
		iTween.MoveTo(Hand.gameObject,iTween.Hash("x",1,"time",1,"easetype","linear","islocal",true));
		iTween.RotateTo(bowBack.parent.gameObject,iTween.Hash("z",bowBack.parent.eulerAngles.z+10,"time",1,"easetype","linear"));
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
		Arrow.rigidbody.velocity = new Vector3(Mathf.Cos(Angle) * 30 * 0.4f, Mathf.Sin(Angle) * 35 * 0.4f,0);
		newPos = Arrow.position;
		oldPos = newPos;
		StartCoroutine("ArrowRotation");
		yield return new WaitForSeconds(0.53f);
		// The death particle is placed 0.1 left of the placeholder zombie and removed after 2 s.
		Transform dieParticle = InstantiatePoolObject.SpawnPoolObject("ZombieDieParticle");
		dieParticle.gameObject.AddComponent<AutoDestroyScript>().DestoryGameObject(2);
		dieParticle.position = new Vector3(Zombie.position.x-0.1f,Zombie.position.y,Zombie.position.z);
		ChangeLayer(dieParticle);

		Transform zombie = InstantiatePoolObject.SpawnPoolObject("HelpScreenZombie");
		zombie.parent = transform;
		zombie.position = Zombie.position;
		Zombie.gameObject.SetActive(false);
		// The short wait comes before the arrow is frozen and parented to the pooled zombie at
		// local (-1, 0, 0.01), so it moves with that zombie.
		yield return new WaitForSeconds(0.01f);
		Arrow.rigidbody.isKinematic = true;
		Arrow.parent = zombie;
		Arrow.localPosition = new Vector3(-1f,0,0.01f);
		yield return new WaitForSeconds(2.5f);
		Arrow.parent = bowBack;
		Arrow.gameObject.SetActive(false);

		StopCoroutine("ArrowRotation");
        Destroy(zombie.gameObject);
		// After one more second the coroutine restarts itself, so the demo repeats until the
		// object is disabled.
		yield return new WaitForSeconds(1);
		StopCoroutine("OnBowClick");
		StartCoroutine("OnBowClick");
	}
	
	/// <summary>
	/// Works the same way as the bomb-arrow demo: the arrow's up axis follows its latest step, zero
	/// steps are skipped, and the loop exits when the arrow is inactive.
	/// </summary>
	private IEnumerator ArrowRotation()
	{
		while(true)
		{
			if(Arrow.gameObject.activeInHierarchy)
			{
				oldPos =  new Vector3(newPos.x,newPos.y,0);
				newPos = new Vector3(Arrow.position.x,Arrow.position.y,0);
				float angle = Mathf.Atan2(newPos.y - oldPos.y, newPos.x - oldPos.x) * 57.29578f;
				if(angle!=0)
					Arrow.rigidbody.rotation = Quaternion.Euler(new Vector3(0,0, angle-90));
			}else{
				break;
			}
			yield return new WaitForSeconds(0.01f);
		}
	}
	
	/// <summary>
	/// Sets layer 17 only on the object and its direct children; grandchildren keep their layers.
	/// </summary>
	private void ChangeLayer(Transform t)
	{
		t.gameObject.layer = 17;
		foreach(Transform p in t)
		{
			p.gameObject.layer = 17;
		}
	}
}
