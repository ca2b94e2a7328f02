/*
 * Opens and closes a two-armed door by tweening the local z rotation of each arm's shoulder, elbow
 * and hand with iTween over 2. Start caches the two shoulders, and both door methods need them.
 * The elbow and hand are looked up as direct children of a shoulder on each call. The shared Elbow
 * and Hand fields are reused for the upper arm and then the lower.
 */
using UnityEngine;

public class DoorScript : MonoBehaviour {
	
	Transform UpShoulder;
	Transform DownShoulder;
	Transform Elbow;
	Transform Hand;
	
	// Use this for initialization
	void Start () {
		UpShoulder = transform.FindChild("DoorUpShoulder");
		DownShoulder = transform.FindChild("DoorDownShoulder");
	}
	
	public void OpenDoor()
	{
		Elbow = UpShoulder.FindChild("DoorElbow");
		Hand = UpShoulder.FindChild("DoorHand");
		
		// Targets are offsets from the current angles: +135 for the shoulder and +270 for the
		// elbow and hand. A call made mid-tween therefore starts from the intermediate angle.
		iTween.RotateTo(UpShoulder.gameObject,iTween.Hash("z", UpShoulder.localEulerAngles.z + 135.0f, "time", 2f, "islocal",true));
		iTween.RotateTo(Elbow.gameObject,iTween.Hash("z", Elbow.localEulerAngles.z + 270.0f, "time", 2f, "islocal",true));
		iTween.RotateTo(Hand.gameObject,iTween.Hash("z", Hand.localEulerAngles.z + 270.0f, "time", 2f, "islocal",true));
		
		Elbow = DownShoulder.FindChild("DoorElbow");
		Hand = DownShoulder.FindChild("DoorHand");
		
		iTween.RotateTo(DownShoulder.gameObject,iTween.Hash("z", DownShoulder.localEulerAngles.z + 135.0f, "time", 2f, "islocal",true));
		iTween.RotateTo(Elbow.gameObject,iTween.Hash("z", Elbow.localEulerAngles.z + 270.0f, "time", 2f, "islocal",true));
		iTween.RotateTo(Hand.gameObject,iTween.Hash("z", Hand.localEulerAngles.z + 270.0f, "time", 2f, "islocal",true));
	}
	
	public void CloseDoor()
	{
		Elbow = UpShoulder.FindChild("DoorElbow");
		Hand = UpShoulder.FindChild("DoorHand");
		
		// These subtract the same amounts OpenDoor adds, so closing after a finished open returns
		// each joint to its starting angle.
		iTween.RotateTo(UpShoulder.gameObject,iTween.Hash("z", UpShoulder.localEulerAngles.z - 135.0f, "time", 2f, "islocal",true));
		iTween.RotateTo(Elbow.gameObject,iTween.Hash("z", Elbow.localEulerAngles.z - 270.0f, "time", 2f, "islocal",true));
		iTween.RotateTo(Hand.gameObject,iTween.Hash("z", Hand.localEulerAngles.z - 270.0f, "time", 2f, "islocal",true));
		
		Elbow = DownShoulder.FindChild("DoorElbow");
		Hand = DownShoulder.FindChild("DoorHand");
		
		iTween.RotateTo(DownShoulder.gameObject,iTween.Hash("z", DownShoulder.localEulerAngles.z - 135.0f, "time", 2f, "islocal",true));
		iTween.RotateTo(Elbow.gameObject,iTween.Hash("z", Elbow.localEulerAngles.z - 270.0f, "time", 2f, "islocal",true));
		iTween.RotateTo(Hand.gameObject,iTween.Hash("z", Hand.localEulerAngles.z - 270.0f, "time", 2f, "islocal",true));
		
	}
}
