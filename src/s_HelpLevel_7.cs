/*
 * Runs a looping help screen in which a bouncy arrow is fired at one zombie and left stuck in it.
 * Enabling and disabling toggle the same input, audio and help flags as the other help screens.
 * Disabling also returns TrajectorySimulation.trajectoryZpos from Start's -8.01 to -5.1. Start
 * localises and wraps the texts, rebuilds the obstacle path and starts OnBowClick, which restarts
 * itself each cycle and runs ArrowRotation during the flight. The OK button appears after 3
 * seconds and closes the screen through UIManager.
 */
using UnityEngine;
using System.Collections;

public class s_HelpLevel_7: MonoBehaviour {
	
	private Transform Arrow;
	private Transform bowBack;
	
	Vector3 oldPos;
	Vector3 newPos;
	public Transform Zombie;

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
		
		TrajectorySimulation.trajectoryZpos = -5.1f;
		
		Gesture.onTouchDownE -= OnShortTapEvent;
		Gesture.onMouse1DownE -= OnShortTapEvent;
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
		
		transform.FindChild("Text").GetChild(0).GetComponent<LocaleText>().SetLocaleTextID("Inst_30_1");
		transform.FindChild("Text").GetChild(0).GetComponent<WrapTextMesh>().Wrap();
		string arrowName = LocaleManager.instance.GetLocaleString("txt_arrow_bouncy") + " " + LocaleManager.instance.GetLocaleString("txt_arrow");
		transform.FindChild("Arrow").FindChild("txt-instruction").GetComponent<LocaleText>().SetLocaleString(arrowName, "txt_arrow_bouncy");
		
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
	/// One cycle lasts about 6.02 s: 1 s of aiming while the bow turns, 0.51 s of pull and 0.5 s of
	/// flight. The arrow then stays in the zombie for 3 s and the scene rests for 1 s.
	/// </summary>
	private IEnumerator OnBowClick()
	{
		Zombie.gameObject.SetActive(true);
		
		// The bow starts at z 270 and is turned linearly to 255 during the 1 s wait below.
		bowBack.parent.eulerAngles = new Vector3(0,0,270);

		// The collider has to be switched back on here, because each cycle turns it off 0.5 s
		// after launch.
		Arrow.collider.enabled = true;

		Arrow.gameObject.SetActive(true);
		Arrow.eulerAngles = bowBack.eulerAngles;

		Arrow.parent = bowBack;
		Arrow.localPosition = new Vector3(0,1,0);
		
		
		iTween.RotateTo(bowBack.parent.gameObject,iTween.Hash("z",bowBack.parent.eulerAngles.z-15,"time",1f,"easetype","linear"));
		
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
		
		// The cosine and sine of the launch angle are scaled by 12 and 14. For example, an angle
		// of -15° gives about (11.59, -3.62).
		Arrow.rigidbody.velocity = new Vector3(Mathf.Cos(Angle)*30*0.4f,Mathf.Sin(Angle)*35*0.4f,0);
	
		newPos = Arrow.position;
		oldPos = newPos;
		
		StartCoroutine("ArrowRotation");
		
		yield return new WaitForSeconds(0.5f);
		
		// After the fixed 0.5 s flight the collider is disabled. The hit is then staged at the
		// zombie's position, not where the arrow actually is.
		Arrow.collider.enabled = false;
		
		Transform dieParticle = InstantiatePoolObject.SpawnPoolObject("ZombieDieParticle");
		// The particle removes itself after 2 s. It is placed 0.1 left of the zombie, then moved
		// with its direct children to layer 17.
		dieParticle.gameObject.AddComponent<AutoDestroyScript>().DestoryGameObject(2f, null);
		dieParticle.position = new Vector3(Zombie.position.x - 0.1f, Zombie.position.y, Zombie.position.z);
		ChangeLayer(dieParticle);
		
		Transform zombie = InstantiatePoolObject.SpawnPoolObject("HelpScreenZombie");
		zombie.parent = transform;
		zombie.position = Zombie.position;
		Zombie.gameObject.SetActive(false);
		
		StopCoroutine("ArrowRotation");
		
		yield return new WaitForSeconds(0.01f);
	
		Arrow.rigidbody.isKinematic = true;
	
	
		Arrow.parent = zombie;
		Arrow.transform.localPosition = new Vector3(-1.1f, -0.4f, 0.02f);
		
		yield return new WaitForSeconds(3);
		
		// Moving the arrow back under Back before the pooled zombie is destroyed keeps it from
		// being destroyed along with its parent.
		Arrow.parent = bowBack;
		Arrow.gameObject.SetActive(false);
		
		Destroy(zombie.gameObject);
		
		yield return new WaitForSeconds(1);
		
		StopCoroutine("OnBowClick");
		
		StartCoroutine("OnBowClick");
	}
	
	/// <summary>
	/// Every 0.01 s this turns the arrow to face its latest displacement, minus 90, so its local up
	/// axis follows the path. A zero angle, from no movement or from exactly rightward motion,
	/// leaves the rotation unchanged. The loop exits once the arrow is inactive.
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
	
	/// <summary>
	/// Puts a transform and its direct children, not deeper descendants, on layer 17.
	/// </summary>
	private void ChangeLayer(Transform t)
	{
		t.gameObject.layer = 17;
		
		foreach(Transform child in t)
		{
			child.gameObject.layer = 17;
		}
	}
}
