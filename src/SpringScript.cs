/*
 * Bounces any body that hits the spring, except arrows and the floor, with an upward speed change
 * of 5, a spin taken from its sideways speed and 97 points; arrows only score 101.
 */
using UnityEngine;

public class SpringScript : MonoBehaviour {

	
	void OnCollisionEnter(Collision c)
	{
		if (!c.gameObject.name.Contains ("Arrow") && !c.gameObject.name.Contains ("Floor")) {
			c.rigidbody.AddForce(transform.up* 5f, ForceMode.VelocityChange);
			c.rigidbody.AddTorque(new Vector3(0,0,c.rigidbody.velocity.x*15));
			if(Constants.SOUND_STATUS == 0)
				audio.Play();
			ReadFullLevel.UpdateScore(97,true,c.contacts[0].point);
		} else if (c.gameObject.name.Contains ("Arrow")) {
            ReadFullLevel.UpdateScore(101,true,c.transform.position);
		}
	}
	
}
