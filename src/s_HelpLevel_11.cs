/*
 * Plays a looping picture-help demo in which a bow fires an arrow through two zombies and a wooden
 * stick. Each hit is shown by hiding the scene object, spawning a pooled replacement and playing a
 * particle burst. OnEnable and OnDisable toggle the shared zoom, drag and help flags and the tap
 * hooks. Start caches the bow, localises and wraps the texts, and starts OnBowClick. OnBowClick
 * drives the whole timeline on fixed waits, runs ArrowRotation alongside it to face the arrow
 * along its path, and restarts itself at the end.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class s_HelpLevel_11 : MonoBehaviour {
	
	private Transform Arrow,bowBack;
	/// <summary>
	/// Inspector-assigned scene objects; each loop reactivates them and the timeline hides the
	/// zombies and the stick as the hits play.
	/// </summary>
	public Transform Zombie1,WoodBox,WoodStick,Zombie2;
	private Vector3 oldPos,newPos;
    void OnEnable () 
	{
		Constants.isPinchZoomAvailable = false;
		Constants.isDragAvailable = false;
		Camera.main.audio.Pause();
		HelpManager.isPictureHelp = true;
		HelpManager.isShowingHelp = true;
		
		if(Constants.MUSIC_STATUS == 0)
			audio.Play();
		
		Gesture.onTouchDownE += OnShortTapEvent;
	    Gesture.onMouse1DownE += OnShortTapEvent;
		
    }

	void OnDisable () 
	{
		HelpManager.isPictureHelp = false;
		Constants.isPinchZoomAvailable = true;
		Constants.isDragAvailable = true;
		
		Gesture.onTouchDownE -= OnShortTapEvent;
		Gesture.onMouse1DownE -= OnShortTapEvent;
		
		HelpManager.isShowingHelp = false;
	}
	
	    void OnShortTapEvent( Vector2 pos )
	{
		Ray ray = UIManager.UIinstance.UICamera.ScreenPointToRay(pos);
		RaycastHit hit;
		// Only a hit on the object named btn-helpok within 20 units of the UI camera closes the
		// help, and that button becomes active only through EnableBntOk.
		if ( Physics.Raycast( ray , out hit , 20 ) )
		{
			if(hit.transform.name == "btn-helpok")
			{
				UIManager.UIinstance.OnBtnClickSound(hit.transform.gameObject,true,true);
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
		TextMesh txt = transform.FindChild("Text").GetChild(0).GetComponent<TextMesh>();
		// The instruction text is shrunk to 0.07 before it is given its text ID and wrapped.
		txt.characterSize = 0.07f;
		transform.FindChild("Text").GetChild(0).GetComponent<LocaleText>().SetLocaleTextID("Inst_9_1");
		transform.FindChild("Text").GetChild(0).GetComponent<WrapTextMesh>().Wrap();
		// Joins two localised strings with a space and gives the result to the label along with
		// the txt_arrow_saw ID.
		string sawArrowText = LocaleManager.instance.GetLocaleString("txt_arrow_saw") + " " + LocaleManager.instance.GetLocaleString("txt_arrow") ;
		transform.FindChild("Arrow").FindChild("txt-instruction").GetComponent<LocaleText>().SetLocaleString(sawArrowText,"txt_arrow_saw");
		TrajectorySimulation.trajectoryZpos = -8.01f;
		StartCoroutine("OnBowClick");
		
		Invoke("EnableBntOk",3);
	}
	
	void EnableBntOk()
	{
		transform.FindChild("btn-helpok").gameObject.SetActive(true);
	}
	
	public IEnumerator OnBowClick()
	{
		Zombie2.gameObject.SetActive(true);
		Zombie1.gameObject.SetActive(true);
		WoodBox.gameObject.SetActive(true);
		WoodStick.gameObject.SetActive(true);
		Arrow.eulerAngles = bowBack.eulerAngles;
		Arrow.gameObject.SetActive(true);
		Arrow.parent = bowBack;
		// The arrow is re-seated on the bow each loop because the previous shot moved it to the
		// help root and hid it.
		Arrow.localPosition = new Vector3(0,0.65f,0.01f);
		
		yield return new WaitForSeconds(1);
        // After 1 s the string pulls back to y -0.45, and at 1.51 s it returns to -0.35 as the
        // arrow is released.
        iTween.MoveTo(bowBack.gameObject,iTween.Hash("y",-0.45f,"time",0.5f,"easetype","linear","islocal",true));
        yield return new WaitForSeconds(0.51f);
        iTween.MoveTo(bowBack.gameObject,iTween.Hash("y",-0.35f,"time",0.5f,"easetype","linear","islocal",true));
		
        Arrow.rigidbody.isKinematic = false;
       
		float diffX = Arrow.position.x - bowBack.position.x;
        float diffY = Arrow.position.y - bowBack.position.y;
        // The launch angle is the direction from the bow back to the arrow. Velocity scales it by
        // 12 horizontally and 14 vertically, so 45 degrees gives about (8.49, 9.90, 0).
        float Angle = Mathf.Atan2((diffY), (diffX));
        Arrow.rigidbody.isKinematic = false;
        Arrow.parent = transform;
        Arrow.localPosition = new Vector3(Arrow.localPosition.x, Arrow.localPosition.y, -0.05f);
        Arrow.rigidbody.velocity = new Vector3(Mathf.Cos(Angle) * 30 * 0.4f, Mathf.Sin(Angle) * 35 * 0.4f, 0);
        newPos = Arrow.position;
        oldPos = newPos;
        StartCoroutine("ArrowRotation");
        
		// Hits are timed, not detected. Zombie2 falls 0.3 s after release, the stick breaks 0.15 s
		// later, and Zombie1 falls 0.15 s after that.
		yield return new WaitForSeconds(0.3f);
		Transform dieParticle = InstantiatePoolObject.SpawnPoolObject("ZombieDieParticle");
		dieParticle.parent = transform;
		dieParticle.gameObject.AddComponent<AutoDestroyScript>().DestoryGameObject(2.0f,null);
		// The burst sits half a unit left of Zombie2 and half a unit below it; the Zombie1 burst
		// further on is offset only to the left.
		dieParticle.position = new Vector3(Zombie2.position.x - 0.5f,Zombie2.position.y - 0.5f,Zombie2.position.z);
		ChangeLayer(dieParticle);
		// A pooled HelpScreenZombie takes Zombie2's place at unit scale while the original is
		// hidden, and it is destroyed at the end of the loop.
		Transform zombie2 = InstantiatePoolObject.SpawnPoolObject("HelpScreenZombie");
		zombie2.parent = transform;
		zombie2.position = Zombie2.position;
		zombie2.localScale = Vector3.one;
		Zombie2.gameObject.SetActive(false);
		yield return new WaitForSeconds(0.15f);
		WoodStick.gameObject.SetActive(false);
		CreateBlastParticle(WoodStick);
		yield return new WaitForSeconds(0.15f);
		dieParticle = InstantiatePoolObject.SpawnPoolObject("ZombieDieParticle");
		dieParticle.parent = transform;
		dieParticle.gameObject.AddComponent<AutoDestroyScript>().DestoryGameObject(2.0f,null);
		dieParticle.position = new Vector3(Zombie1.position.x - 0.5f,Zombie1.position.y,Zombie1.position.z);
		ChangeLayer(dieParticle);
		Transform zombie1 = InstantiatePoolObject.SpawnPoolObject("HelpScreenZombie");
		zombie1.parent = transform;
		zombie1.position = Zombie1.position;
		zombie1.localScale = Vector3.one;
		Zombie1.gameObject.SetActive(false);
		// After 3 s the arrow is frozen, its steering is stopped and it is hidden. The two spawned
		// zombies are destroyed and the demo restarts from its setup.
		yield return new WaitForSeconds(3f);
		Arrow.rigidbody.isKinematic = true;
		StopCoroutine("ArrowRotation");
		Arrow.gameObject.SetActive(false);
		Destroy(zombie1.gameObject);
		Destroy(zombie2.gameObject);
		StopCoroutine("OnBowClick");
		StartCoroutine("OnBowClick");
	}
	
	
        /// <summary>
        /// Every 0.01 s this turns the arrow to face along the line between its last two positions,
        /// minus 90 degrees so its local up axis leads. It ends when the arrow is inactive or when
        /// OnBowClick stops it.
        /// </summary>
        IEnumerator ArrowRotation()
	{   
	    while(true)
	    {
	         if(Arrow.gameObject.activeInHierarchy)
		    {
		    	oldPos = new Vector3(newPos.x,newPos.y,0);
		        newPos = new Vector3(Arrow.position.x,Arrow.position.y,0);
		        float angle = Mathf.Atan2(newPos.y - oldPos.y,newPos.x - oldPos.x) * Mathf.Rad2Deg;
		        // A zero angle, including no movement between samples, keeps the last rotation.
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
	
	void CreateBlastParticle(Transform t)
	{
		Transform particle = InstantiatePoolObject.SpawnPoolObject("WoodBlastParticle");
		particle.parent = transform;
		// Each pooled effect gets a new AutoDestroyScript called with 2 and null, added again on
		// every spawn.
		particle.gameObject.AddComponent<AutoDestroyScript>().DestoryGameObject(2,null);
		particle.position = t.position;
		// The particle's own audio plays only when SOUND_STATUS is 0, the same test the music code
		// applies to MUSIC_STATUS.
		if(Constants.SOUND_STATUS == 0)
			particle.audio.Play();
		ChangeLayer(particle);
	}
	
	void ChangeLayer(Transform particle)
	{
		// Layer 17 goes on the object and its direct children; deeper descendants are not changed.
		particle.gameObject.layer = 17;
		foreach(Transform t in particle)
		{
			t.gameObject.layer = 17;
		}
	}
	
}
