/*
 * Each physics step, pushes every rigidbody inside this trigger with a unit impulse along the
 * parent's up axis, skipping objects whose name contains "Arrow" or "Zombie".
 */
using UnityEngine;

public class FanScript : MonoBehaviour {

	void OnTriggerStay(Collider c)
	{
		if(c.rigidbody && !c.gameObject.name.Contains("Arrow") && !c.gameObject.name.Contains("Zombie"))
		{
			c.rigidbody.AddForce(transform.parent.up, 
			                     ForceMode.Impulse);
		}
	}
}
