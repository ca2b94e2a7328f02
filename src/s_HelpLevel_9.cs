/*
 * Runs a repeating bow demo on a help screen. On enable it turns off pinch zoom and drag, swaps
 * the camera music for this screen's audio and listens for taps, and on disable it restores them.
 * Start finds the bow and arrow, and OnBowClick then shoots the arrow over and over while
 * ArrowRotation turns it along its flight. Two blinking targets are swapped for pooled particles
 * on a timer, and a tap on the OK button closes the screen.
 */
using UnityEngine;
using System.Collections;

public class s_HelpLevel_9 : MonoBehaviour {
	Transform Arrow;
	Transform bowBack;
	/// <summary>
	/// These hold the last two sampled arrow positions, which OnBowClick and ArrowRotation share.
	/// Both start at the launch point, so the first rotation step sees no movement, Atan2(0,0) is
	/// 0, and that step is skipped.
	/// </summary>
	Vector3 oldPos;
	Vector3 newPos;
	public Transform Zombie1;
	public Transform Zombie2;
  public Transform Zombie3;
	void OnEnable()
	{
		Constants.isPinchZoomAvailable = false;
		Constants.isDragAvailable = false;	
		Camera.main.audio.Pause();
	    HelpManager.isPictureHelp = true;
        Constants.isPlayingGame = false;
		Gesture.onTouchDownE += new Gesture.TouchDownHandler(OnShortTapEvent);
		Gesture.onMouse1DownE += new Gesture.Mouse1DownHandler(OnShortTapEvent);
        if (Constants.MUSIC_STATUS == 0)
            audio.Play();
	}
	
	void OnDisable()
	{
		Constants.isPinchZoomAvailable = true;
		Constants.isDragAvailable = true;	
        if (Constants.MUSIC_STATUS == 0)
		    Camera.main.audio.Play();
	    HelpManager.isPictureHelp = false;
        Constants.isPlayingGame = true;
		Gesture.onTouchDownE -= new Gesture.TouchDownHandler(OnShortTapEvent);
		Gesture.onMouse1DownE -= new Gesture.Mouse1DownHandler(OnShortTapEvent);
		TrajectorySimulation.trajectoryZpos = -5.1f;
	}
	
	void OnShortTapEvent(Vector2 pos)
	{
		// The tap is cast from the UI camera up to 20 units. Only the object named btn-helpok
		// reacts, and EnableBntOk shows it three seconds after Start.
		Ray ray = UIManager.UIinstance.UICamera.ScreenPointToRay(pos);
		RaycastHit hit;
		if(Physics.Raycast(ray,out hit, 20.0f)){
			if(hit.transform.name == "btn-helpok") {
				UIManager.UIinstance.OnBtnClickSound(hit.transform.gameObject,true,true);
				Invoke("Close_Tap",0.2f);
			}
		}
	}
	void Close_Tap()
	{
		UIManager.UIinstance.OnCloseButtonPressed();
	}
	
	void Start ()
    {	
		bowBack=transform.FindChild("Bow").FindChild("Back");
		Arrow=bowBack.FindChild("Arrow");
		transform.FindChild("Text").GetChild(0).GetComponent<LocaleText>().SetLocaleTextID("Inst_15_3");
		StartCoroutine("GhostAnimation2");
		TrajectorySimulation.trajectoryZpos = -8.01f;
		StartCoroutine("OnBowClick");
		Invoke("EnableBntOk",3.0f);
	}
	
	void EnableBntOk()
	{
		transform.FindChild("btn-helpok").gameObject.SetActive(true);
	}
	
	/// <summary>
	/// One cycle takes about 6.8 s: 3 s of aiming, 0.51 s of pull-back, the hits at 0.1 s and 0.3 s
	/// after launch, the arrow hidden at 1.3 s, the particles removed at 2.3 s, and one more second
	/// before the restart.
	/// </summary>
	IEnumerator OnBowClick()
	{
		Zombie1.gameObject.SetActive(true);
		Zombie3.gameObject.SetActive(true);
		bowBack.parent.eulerAngles=new Vector3(0,0,270);
		Arrow.eulerAngles=Vector3.zero;
		Arrow.gameObject.SetActive(true);
		Arrow.eulerAngles=bowBack.eulerAngles;
		Arrow.parent=bowBack;
		Arrow.localPosition=new Vector3(0,1,0);
		StartCoroutine("GhostAnimation");
		yield return new WaitForSeconds(3);
		iTween.MoveTo(bowBack.gameObject, iTween.Hash("y", -0.4f, "time", 0.5f, "easetype","linear", "islocal",true));
		yield return new WaitForSeconds(0.51f);
		// The bow back is pulled to local y -0.4 over 0.5 s and then released toward -0.25, and
		// the arrow is launched during the release.
		iTween.MoveTo(bowBack.gameObject, iTween.Hash("y", -0.25f, "time", 0.5f, "easetype","linear", "islocal",true));
	    Arrow.rigidbody.isKinematic =false;	 
		StopCoroutine("GhostAnimation");
		Zombie1.gameObject.SetActive(true);Zombie3.gameObject.SetActive(true);
		float diffX = Arrow.position.x - bowBack.position.x;
		float diffY = Arrow.position.y - bowBack.position.y;
		// The launch direction runs from the bow back to the arrow, with x scaled by 12 and y by
		// 10.5. At 90° the velocity is (0, 10.5, 0), and at 45° it is about (8.49, 7.42, 0).
		float Angle = Mathf.Atan2(diffY, diffX);
		Arrow.rigidbody.isKinematic =false;
		Arrow.parent=transform;
		Arrow.localPosition=new Vector3(Arrow.localPosition.x,Arrow.localPosition.y,-0.05f);
		Arrow.rigidbody.velocity= new Vector3(Mathf.Cos(Angle)*30*0.4f, Mathf.Sin(Angle)*35*0.3f, 0);	
		newPos = Arrow.position;
		oldPos = newPos;
		StartCoroutine(ArrowRotation());		
		yield return new WaitForSeconds(0.1f);
		Transform dieParticle1 = InstantiatePoolObject.SpawnPoolObject("GhostDieParticle");
		dieParticle1.parent = transform;
		dieParticle1.position=Zombie1.position;
		Zombie1.gameObject.SetActive(false);
		ChangeLayer(dieParticle1);
		yield return new WaitForSeconds(0.2f);
		Transform dieParticle3 = InstantiatePoolObject.SpawnPoolObject("GhostDieParticle");
		dieParticle3.parent = transform;
		dieParticle3.position=Zombie3.position;
		Zombie3.gameObject.SetActive(false);
		ChangeLayer(dieParticle3);
        yield return new WaitForSeconds(1f);
        Arrow.rigidbody.isKinematic = true;
        Arrow.gameObject.SetActive(false);
        yield return new WaitForSeconds(1f);
        Destroy(dieParticle1.gameObject);
        Destroy(dieParticle3.gameObject);
        yield return new WaitForSeconds(1f);
	    // Restarting by name begins a fresh run, which shows both targets again and puts the arrow
	    // back on the bow.
	    StopCoroutine("OnBowClick");
        StartCoroutine("OnBowClick");
    }
	
	IEnumerator GhostAnimation()
	{
		while(1==1)
		{
			yield return new WaitForSeconds(Random.Range(0.5f,1.0f));
			Zombie1.gameObject.SetActive(false);
			yield return new WaitForSeconds(Random.Range(0.5f,1.0f));
			Zombie1.gameObject.SetActive(true);
			yield return new WaitForSeconds(Random.Range(0.5f,1.0f));
			Zombie3.gameObject.SetActive(false);
			yield return new WaitForSeconds(Random.Range(0.5f,1.0f));
			Zombie1.gameObject.SetActive(true);
			Zombie3.gameObject.SetActive(true);
		}
	}
	
	IEnumerator GhostAnimation2()
	{
		// Runs for the life of this object, showing Zombie2 in turn at local (-4, -0.15) and at
		// (3, 2.45), with a random hidden gap of 0.5 to 1 s between the two spots.
		while(1==1)
		{
			yield return new WaitForSeconds(Random.Range(0.5f,1.0f));
			Zombie2.gameObject.SetActive(false);
			yield return new WaitForSeconds(Random.Range(0.5f,1.0f));
			Zombie2.localPosition=new Vector3(-4,-0.15f,-0.01f);
			Zombie2.gameObject.SetActive(true);
			yield return new WaitForSeconds(Random.Range(0.5f,1.0f));
			Zombie2.gameObject.SetActive(false);
			yield return new WaitForSeconds(Random.Range(0.5f,1.0f));
			Zombie2.localPosition=new Vector3(3,2.45f,-0.01f);
			Zombie2.gameObject.SetActive(true);
		}
	}
	
 	/// <summary>
 	/// Every 0.01 s the heading of the last step sets the rotation. A move from (0,0) to (1,1)
 	/// gives 45°, stored as z -45, and the -90 turns the arrow's local up axis onto that heading.
 	/// The loop exits once the arrow is hidden.
 	/// </summary>
 	IEnumerator ArrowRotation()
	{
		
		while(1==1)
		{	
			if(Arrow.gameObject.activeInHierarchy)
			{  
		       oldPos = new Vector3(newPos.x, newPos.y, 0);
	          newPos = new Vector3(Arrow.position.x, Arrow.position.y, 0);		 		
      		  float angle = Mathf.Atan2(newPos.y - oldPos.y, newPos.x - oldPos.x) * Mathf.Rad2Deg;
      		  if(angle != 0)
      			  Arrow.rigidbody.rotation = Quaternion.Euler(new Vector3(0f, 0, angle-90f));
			}else
				break;			
		  
			yield return new WaitForSeconds(0.01f);
		}
	}

	/// <summary>
	/// Only t and its direct children get the layer; deeper descendants keep theirs.
	/// </summary>
	void ChangeLayer(Transform t)
	{
		t.gameObject.layer = 17;	
		foreach(Transform g in t)
		{				
			g.gameObject.layer = 17;
		}
    }

}
