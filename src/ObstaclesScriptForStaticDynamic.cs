/*
 * Obstacles tilted past 0.5 degrees on x at start become kinematic and keep only their z rotation.
 */
using UnityEngine;

public class ObstaclesScriptForStaticDynamic : MonoBehaviour {

	// Use this for initialization
	void Start () {
	if(transform.eulerAngles.x > 0.5f)
	  {
			rigidbody.isKinematic = true;
			transform.eulerAngles = new Vector3(0f,0f,transform.eulerAngles.z);	
	  }
	}
}
