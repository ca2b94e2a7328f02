/*
 * Drives the spring's squash-and-release animation. A body that is not an arrow or bow entering
 * fast enough disables this trigger and both side colliders. Two chained iTween steps then press
 * the top down and bring it back, and SetValue re-enables everything 0.2 seconds after the return.
 */
using UnityEngine;
using System.Collections;

public class SpringTriggerColliderScript : MonoBehaviour {

	
	GameObject spring,springTop,SpringRightCollider,SpringLeftCollider;
	bool isSpringJump;
	void Start () {
		// The parts are found by name under the grandparent, so all four must exist when Start
		// runs.
		spring = transform.parent.parent.FindChild ("Spring").gameObject;
		springTop = transform.parent.parent.FindChild ("Spring-Top").gameObject;
		SpringLeftCollider = transform.parent.parent.FindChild ("SpringLeftCollider").gameObject;
		SpringRightCollider = transform.parent.parent.FindChild ("SpringRightCollider").gameObject;
	}
	
	void OnTriggerEnter(Collider c)
	{
		if (!c.gameObject.name.Contains ("Arrow") &&!isSpringJump && !c.gameObject.name.Contains ("Bow") && c.rigidbody !=null) {
			// Speed above 1 unit per second on either axis is enough; a body resting on or sliding
			// slowly onto the spring does not trigger it.
			if(Mathf.Abs(c.rigidbody.velocity.x) > 1 || Mathf.Abs(c.rigidbody.velocity.y) > 1) {
				SpringLeftCollider.collider.enabled = false;
				SpringRightCollider.collider.enabled = false;
				collider.enabled = false;
				isSpringJump = true;
				SpringAnimation();
			}
				
		} 
	
	}
	

	void SpringAnimation()
	{
		// Presses the top down 0.42 local units and squashes the coil to 0.6 height in 0.1 s;
		// AddForce reverses both by the same amounts.
		iTween.MoveTo (springTop, iTween.Hash ("y", springTop.transform.localPosition.y - 0.42f, "time", 0.1f, "easeType", "easeInQuad", "islocal", true, "onComplete", "AddForce", "oncompletetarget", this.gameObject));
		iTween.ScaleTo (spring,iTween.Hash("y",0.6f,"time",0.1f,"easeType","easeInQuad"));
	}

	void AddForce()
	{
		iTween.MoveTo (springTop, iTween.Hash ("y", springTop.transform.localPosition.y + 0.42f, "time", 0.1f, "easeType", "easeOutQuad", "islocal", true, "oncomplete", "SetValue", "oncompletetarget", this.gameObject));
		iTween.ScaleTo (spring,iTween.Hash("y",1.0f,"time",0.1f,"easeType","easeOutQuad"));
	}

	IEnumerator SetValue()
	{
		spring.transform.localScale = Vector3.one;
		yield return new WaitForSeconds (0.2f);
		isSpringJump = false;
		collider.enabled = true;
		SpringLeftCollider.collider.enabled = true;
		SpringRightCollider.collider.enabled = true;
	}

}
