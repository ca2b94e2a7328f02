/*
 * A player-steered missile that, while enabled, takes over touch and mouse input and blocks camera
 * drag and pinch zoom, giving them back when disabled. inputStage moves from 0 to 1 on touch down,
 * which aims and launches the missile. It moves to 2 when a drag starts, and the missile turns
 * toward the finger while the drag lasts. It moves to 3 on release or explosion, after which all
 * input is ignored. Update flies the missile along its up axis, and touching anything whose name
 * lacks Bow, or leaving the view, explodes it through CreateBlast.
 */
using UnityEngine;

public class HomingMissileScript : MonoBehaviour 
{

	/// <summary>
	/// World units per second along transform.up, used by Update once isFired is set.
	/// </summary>
	float speed = 7;
	
	bool isCollide;
	
	Vector3 touchPoint;
	
	float xDir;
	
	float yDir;
	
	float angle;
	
	/// <summary>
	/// Input state: 0 waits for a touch, 1 means launched, 2 means steering by drag, and 3 stops
	/// all input handling.
	/// </summary>
	float inputStage;
	
	public Transform Bow;
	
	Quaternion rotationAngle;
	
	bool isFired;
	
	Transform gloveHelp;
	
	void OnEnable()
	{
		Constants.isHomingMissilePowerActive = true;
		Constants.isDragAvailable = false;
		Constants.isPinchZoomAvailable = false;
		// The right mouse button and touch both use the same down and up handlers.
		Gesture.onMouse1DownE += onTouchDownE;
		Gesture.onMouse1UpE += onTouchUpE;
		Gesture.onTouchDownE += onTouchDownE;
		Gesture.onDraggingE += onDraggingE;
		Gesture.onDraggingStartE += onDraggingStartE;
		Gesture.onTouchUpE += onTouchUpE;
		
		// The pointing glove hint appears only on level 27, and only the first time, because the
		// PlayerPrefs flag is set right away.
		if (PlayerPrefs.GetInt("isHomingMissileHelp", 0) == 0 && Constants.CURRENT_LEVEL == 27)
		{
			PlayerPrefs.SetInt("isHomingMissileHelp", 1);
			
			Transform glove = UIManager.UIinstance.SpawnObjectFromResource("UIPrefabs","Glov").transform;
			Destroy(glove.GetChild(0).gameObject);
			glove.localEulerAngles = new Vector3(0,0,215);
			glove.localPosition = new Vector3(-0.2f,0.5f,-0.1f);
			glove.animation.Play();
			
			gloveHelp = glove;
		}
	}
	
	void OnDisable()
	{
		Constants.isHomingMissilePowerActive = false;
		Constants.isDragAvailable = true;
		Constants.isPinchZoomAvailable = true;
		
		// Resetting dragOrigin makes the re-enabled camera drag measure from the current pointer
		// position.
		if (Camera.main.GetComponent<CameraZoomInOut>())
		{
			Camera.main.GetComponent<CameraZoomInOut>().dragOrigin = Input.mousePosition;
		}
		
		if (Bow)
		{
			Bow.GetComponent<BowScript>().EnableBow();
		}
		
		Gesture.onMouse1DownE -= onTouchDownE;
		Gesture.onMouse1UpE -= onTouchUpE;
		Gesture.onTouchDownE -= onTouchDownE;
		Gesture.onDraggingE -= onDraggingE;
		Gesture.onDraggingStartE -= onDraggingStartE;
		Gesture.onTouchUpE -= onTouchUpE;
		
		if (Constants.CURRENT_LEVEL == 27)
		{
			transform.root.GetComponent<HelpManager>().RecreateHelp(0.01F,"ShowHelpLevel27");
		}
		
		if (gloveHelp) Destroy(gloveHelp.gameObject);
	}
	
	void onDraggingStartE(DragInfo dragInfo)
	{
		// Every handler checks that Time.timeScale is 1, so gestures are ignored while the game is
		// paused or slowed.
		if (inputStage == 1 && Time.timeScale == 1)
		{
			if (Constants.SOUND_STATUS == 0)
			{
				audio.Play();
			}
			
			inputStage = 2;
		}
	}
	
	/// <summary>
	/// Release stops steering by moving to stage 3. The rotation computed here is stored but not
	/// applied, so the missile keeps its last heading.
	/// </summary>
	void onTouchUpE(Vector2 pos)
	{
		if (inputStage == 2 && Time.timeScale == 1)
		{
			inputStage = 3;
			
			touchPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			
			xDir = transform.position.x -touchPoint.x;
			
			yDir = transform.position.y - touchPoint.y;
			
			// The missile points at the touch. Atan2 gives the direction from the touch to the
			// missile, and adding 90 degrees turns transform.up to face the opposite way. Example:
			// a touch straight to the right gives 180, the rotation is 270, and up becomes (1, 0),
			// pointing right.
			angle = (Mathf.Atan2(yDir,xDir) * Mathf.Rad2Deg);
			
			rotationAngle = Quaternion.Euler(0,0, angle +90f);
				
			rotationAngle.x = 0;
			
			rotationAngle.y = 0;
		}
	}
	
	void onDraggingE(DragInfo dragInfo)
	{
		if (inputStage == 2 && Time.timeScale == 1)
		{
			touchPoint = Camera.main.ScreenToWorldPoint(new Vector3(dragInfo.pos.x,dragInfo.pos.y, 5f));
			
			xDir = transform.position.x -touchPoint.x;
			
			yDir = transform.position.y - touchPoint.y;
			
			angle = (Mathf.Atan2(yDir,xDir) * Mathf.Rad2Deg);
			
			rotationAngle = Quaternion.Euler(0,0, angle +90f);
				
			rotationAngle.x = 0;
			
			rotationAngle.y = 0;
			
			// Quaternion.Slerp clamps t to 1, so at 60 frames per second or slower the missile
			// snaps fully to the new heading each frame.
			transform.rotation = Quaternion.Slerp(transform.rotation, rotationAngle, Time.deltaTime*60);
		}
	}
	
	void onTouchDownE(Vector2 pos)
	{
		if (inputStage == 0 && Time.timeScale == 1)
		{
			inputStage = 1;
			
			touchPoint = Camera.main.ScreenToWorldPoint(new Vector3(pos.x,pos.y, 5f));
			
			xDir = transform.position.x -touchPoint.x;
			
			yDir = transform.position.y - touchPoint.y;
			
			// These locals shadow the fields of the same name, so angle and rotationAngle on the
			// object are left unchanged by this handler.
			float angle = (Mathf.Atan2(yDir,xDir) * Mathf.Rad2Deg);
			
			Quaternion rotationAngle = Quaternion.Euler(0,0, angle +90f);
				
			rotationAngle.x = 0;
			
			rotationAngle.y = 0;
			
			transform.rotation = Quaternion.Slerp(transform.rotation, rotationAngle, Time.deltaTime*60);
			
			isFired = true;
			
			// The launch turns child 0 on and child 1 off.
			transform.GetChild(0).gameObject.SetActive(true);
			
			transform.GetChild(1).gameObject.SetActive(false);
			
			transform.rotation = Quaternion.Slerp(transform.rotation, rotationAngle, Time.deltaTime*60);
		}
	}
	
	void Update()
	{
		if (isFired)
		{
			transform.position += transform.up * speed * Time.deltaTime;
		}
	}
	
	void OnTriggerEnter(Collider c)
	{
		// Any object whose name contains Bow is ignored. isCollide makes sure only one blast
		// happens.
		if (!isCollide && !c.gameObject.name.Contains("Bow"))
		{
			isCollide = true;
			
			CreateBlast();
		}
	}
	
	void CreateBlast()
	{
		// Stage 3 and isFired false stop input and movement before the object is destroyed.
		inputStage = 3;
		
		isFired = false;
		
		Transform blast = InstantiatePoolObject.SpawnPoolObject("HomingMissileExplosion");
						
		blast.gameObject.AddComponent<AutoDestroyScript>().DestoryGameObject(3,null);
		
		blast.position = transform.position;
		
		// The spawned explosion's Sphere child gets a 3.3 radius. InnocentBoyScript treats a
		// Sphere trigger like an arrow tip.
		blast.FindChild("Sphere").GetComponent<SphereCollider>().radius = 3.3f;
		
		// 750 points are awarded with no popup position.
		ReadFullLevel.UpdateScore(750,false,Vector3.zero);
		
		Destroy(gameObject);
	}
	
	/// <summary>
	/// Leaving the view also detonates the missile and scores the 750 points, unless it has
	/// already exploded (destroying it after a hit also calls this).
	/// </summary>
	void OnBecameInvisible()
	{
		if (!isCollide)
		{
			isCollide = true;
			CreateBlast();
		}
	}
}
