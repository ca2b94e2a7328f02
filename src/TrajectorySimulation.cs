/*
 * Draws the aiming trajectory as a row of dot sprites that are children of this object.
 * UpdateSegment chooses how many points are simulated and which children are shown. FixedUpdate
 * recomputes the arc every physics step from the direction between this object and the point
 * transform, and PointAnimation plays each visible dot's animation in turn. isUpdatingList pauses
 * the simulation while the dot list is rebuilt.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TrajectorySimulation : MonoBehaviour 
{
public static float trajectoryZpos = -5.1f;
	private LineRenderer sightLine;
	public int segmentCount=48;
	private int activeChild = 12;
	public float segmentScale=1f;
	Collider _hitObject;
	public Collider hitObject { get { return _hitObject; } }
	private Vector3 segVelocity;
	public float UpSideChange=1f;
	public float fireStrength=1f;
	public static string ArrowTag;
	RaycastHit hit;
	private float speedY, speedX, Angle;
	List<tk2dSpriteAnimator>  childAnimatedSprite=new List<tk2dSpriteAnimator>();
	bool isUpdatingList = true;
	public Transform point;
	
	int no_of_points = 3;
	void Start () 
	{
		// Levels map to sprite sets in blocks of 24: levels 1–24 use set 1, 25–48 use 2, 49–72 use
		// 3, 73–96 use 1 again, and later levels use 2.
		if (Constants.CURRENT_LEVEL <= 24) {
			episodeId = 1;
		} else if (Constants.CURRENT_LEVEL > 24 && Constants.CURRENT_LEVEL <= 48) {
			episodeId = 2;
		} else if (Constants.CURRENT_LEVEL > 48 && Constants.CURRENT_LEVEL <= 72) {
			episodeId = 3;
		} else if (Constants.CURRENT_LEVEL > 72 && Constants.CURRENT_LEVEL <= 96) {
			episodeId = 1;
		} else if (Constants.CURRENT_LEVEL > 96) {
			episodeId = 2;
		}

		// Levels 20 and 40 skip this setup; a help trajectory gets 14 points and any other gets 8.
		if (Constants.CURRENT_LEVEL != 20 && Constants.CURRENT_LEVEL != 40) {
			if (!transform.parent.name.Contains ("HelpTrajectory")) {
				UpdateSegment (8);
			} else {
				UpdateSegment (14);
			}
		}
	}

	int episodeId = 1;
	/// <summary>
	/// Switches every active dot between the episode-2 sprite and the current episode's own sprite.
	/// </summary>
	public void Level1Animate(bool isAnimate) {
		if (isAnimate) {
			foreach (Transform child in transform) {
				tk2dSprite sprite = child.GetComponent<tk2dSprite>();
				if (child.gameObject.activeSelf) {
					sprite.spriteId = sprite.GetSpriteIdByName("Trajectory-2-1");
				}
			}
		} else {
			foreach (Transform child in transform) {
				tk2dSprite sprite = child.GetComponent<tk2dSprite>();
				if (child.gameObject.activeSelf) {
					sprite.spriteId = sprite.GetSpriteIdByName("Trajectory-"+ episodeId +"-1");
				}
			}
		}
	}

	float scaleDiff = 0.5f;
	float lastObjectScale = 1f;
	public void UpdateSegment(int newSegmentCount) {

			// A count of 48 shows every third point and any other count every second one, so 8
			// points give 4 dots, 14 give 7 and 48 give 16. Each dot is 0.5/dots smaller than the
			// one before, so 4 dots scale 1, 0.875, 0.75 and 0.625.
			if (newSegmentCount == 48) {
				no_of_points = 3;
			} else {
				no_of_points = 2;
			}
			lastObjectScale = 1f;
			isUpdatingList = true;
			segmentCount = newSegmentCount;
			activeChild = segmentCount / no_of_points;
			childAnimatedSprite = new List<tk2dSpriteAnimator> ();
			int childIndex = 0;
			foreach (Transform child in transform) {
					tk2dSprite sprite = child.GetComponent<tk2dSprite> ();
					if (childIndex < activeChild) {
							child.gameObject.SetActive (true);
						sprite.scale = new Vector3(lastObjectScale,lastObjectScale,lastObjectScale);
							lastObjectScale -= (scaleDiff/activeChild);
							sprite.spriteId = sprite.GetSpriteIdByName ("Trajectory-"+ episodeId + "-1");
							childAnimatedSprite.Add (child.GetComponent<tk2dSpriteAnimator> ());
					} else {
							child.gameObject.SetActive (false);
					}
					childIndex++;
			}
			// Restarting by name makes the dot animation begin again from the first dot of the new
			// list.
			StopCoroutine ("PointAnimation");
			StartCoroutine ("PointAnimation");
			isUpdatingList = false;
	}



	IEnumerator PointAnimation()
	{
		int count = 0;
			while (true) {
			if (count < activeChild) {
				childAnimatedSprite [count].Play ("Trajectory"+episodeId);
					yield return new WaitForSeconds (0.3f);
					count++;
			} else {
					count = 0;
					yield return new WaitForSeconds (0.3F);
			}
		}
	}

	void FixedUpdate()
	{
			if (!isUpdatingList)
					simulatePath ();
	}


	private void simulatePath()
	{
	
		Vector3[] segments=new Vector3[segmentCount];
		segments [0] = new Vector3 (transform.position.x, transform.position.y, trajectoryZpos);
		
		Vector3 FingerTouchPos = transform.position - point.position;
		Angle = Mathf.Atan2 (FingerTouchPos.y, FingerTouchPos.x);
		// Tap and laser arrows use a far larger speed, so gravity barely bends their line.
		if (ArrowTag != "TapArrow" && ArrowTag != "LaserArrow") {
			speedY = Mathf.Sin (Angle) * 35;
			speedX = Mathf.Cos (Angle) * 30;
			
		} else {
			speedY = Mathf.Sin (Angle) * 500;
			speedX = Mathf.Cos (Angle) * 500;
			
		}

		segVelocity=new Vector3(speedX*0.4f, speedY*0.4f, 0) * fireStrength;
		
		_hitObject = null;
		for(int segmentCounter = 1; segmentCounter < segmentCount; segmentCounter++) 
		{
			// Each step lasts as long as it takes to travel segmentScale at the current speed, so
			// points come out roughly evenly spaced; a zero velocity gives zero time and leaves
			// every point at the start.
			float stepTime=segVelocity.sqrMagnitude!=0? segmentScale / segVelocity.magnitude : 0;
			
			//quick approximation of period of small time interval for gravity
			segVelocity = segVelocity + Physics.gravity * stepTime;
			segments[segmentCounter] = segments[segmentCounter - 1] + segVelocity * stepTime;
			
			
		}
		
		int count = 0;
		// Dots go on points 1, 1+n, 1+2n and so on; with 8 points and n = 2 that is 1, 3, 5, 7,
		// matching the 4 dots shown.
		for(int segmentCounter = 1; segmentCounter < segmentCount;  segmentCounter += no_of_points)
		{
		childAnimatedSprite[count].transform.position=segments[segmentCounter];
		count++;
		}	
	
	}
	
	
	

	

	
}
