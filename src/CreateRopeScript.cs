/*
 * Attaches a rope chain to whatever one segment first touches by creating or linking HingeJoints,
 * then removes this component. Collisions with other rigidbodies put a new hinge on the touched
 * object, pointing back at this segment, and reparent that object under the rope root. Triggers
 * instead link this segment's own hinge to the touched body. The code assumes a segment sits under
 * a chain parent, which sits under a rope root. isJoin blocks a second attach in every branch
 * except ZombieShip.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CreateRopeScript : MonoBehaviour {
	
	private bool isJoin = false;
	
	/// <summary>
	/// Only the segment named Rope1 has its collider switched off trigger mode before the script is
	/// removed.
	/// </summary>
	void DestroyScript()
	{
		if(name == "Rope1")
		{
			collider.isTrigger = false;
		}
		GameObject.Destroy(this);
	}


	private void OnEnable()
	{
	}
	
	void OnCollisionEnter(Collision c)
	{
		if(c.gameObject.rigidbody != null)
		{
			// Other rope segments and bow parts are ignored, so a chain cannot attach to itself or
			// to the bow.
			if(!c.gameObject.name.Contains("Rope") && !c.transform.name.Contains("Bow") && !isJoin)
			{
				isJoin = true;
				// Names that contain "Crate" reach the final else branch.
				if(!c.gameObject.name.Contains("Crate") && c.gameObject.name != "Anchor")
				{
					c.gameObject.AddComponent<HingeJoint>().connectedBody = transform.rigidbody;

					c.gameObject.transform.parent = transform.parent.parent;
				
					foreach(Transform chainElement in transform.parent)
					{
						// Every segment takes half the attached mass; an object of mass 4 gives
						// segments of mass 2.
						chainElement.rigidbody.mass = c.gameObject.rigidbody.mass/2;								
					}
				
					// JointSpring is a struct, so the edited copy takes effect only when assigned
					// back to hinge.spring. The damper equals this segment's new mass, which is
					// half the object's.
					JointSpring chainSpring = c.gameObject.GetComponent<HingeJoint>().spring;
					chainSpring.damper = rigidbody.mass;

					HingeJoint hinge = c.gameObject.GetComponent<HingeJoint>();
					// The z axis keeps the swing in the screen plane.
					hinge.axis = new Vector3(0, 0, 1);
					hinge.useSpring = true;
					hinge.spring = chainSpring;
					c.transform.localPosition = new Vector3(c.transform.localPosition.x, c.transform.localPosition.y, -0.01f);
				
					if(c.gameObject.name == "HangingZombie")
					{
						// Anchors are in the attached object's local space and differ per object
						// kind.
						c.gameObject.GetComponent<HingeJoint>().anchor = new Vector3(0.12f ,0.5f , 0);
					}
					else if(c.gameObject.name.Contains("WoodStickVerticle"))
					{
						c.gameObject.GetComponent<HingeJoint>().anchor = new Vector3(0.75f, -0.02f ,0);
					}
					else if(c.gameObject.name.Contains("HangingBridal"))
					{
						c.gameObject.GetComponent<HingeJoint>().anchor = new Vector3(-0.31f, 1 ,0);
					}
				
					DestroyScript();
				}
				else if(c.gameObject.name == "Anchor")
				{
					isJoin= true;
					Transform ropeParent = transform.parent.parent;
					c.transform.parent = ropeParent;
					c.transform.localPosition = new Vector3(c.transform.localPosition.x, c.transform.localPosition.y, 0.01f);
					c.gameObject.AddComponent<HingeJoint>().connectedBody = transform.rigidbody;

					foreach(Transform chainElement in transform.parent)
					{
						chainElement.rigidbody.mass = c.gameObject.rigidbody.mass/2;
						// When attached to an anchor, the colliders of all segments are turned
						// off.
						chainElement.collider.enabled = false;
					}
				
					JointSpring chainSpring = c.gameObject.GetComponent<HingeJoint>().spring;
					chainSpring.damper = rigidbody.mass;
					
					HingeJoint hinge = c.gameObject.GetComponent<HingeJoint>();
					hinge.axis = new Vector3(0, 0, 1);
					hinge.useSpring = true;
					hinge.spring = chainSpring;
					ropeParent.name = "DynamicRope";
					
					DestroyScript();
				}
				else
				{
					c.transform.parent = transform.parent.parent;
					// This places the crate 1.8 below this segment's local y, which is measured in
					// the chain parent. The crate's damper is fixed at 5 rather than derived from
					// mass.
					c.transform.localPosition = new Vector3(0, transform.localPosition.y - 1.8f, 0.01f);
					c.gameObject.AddComponent<HingeJoint>().connectedBody = transform.rigidbody;
					
					foreach(Transform chainElement in transform.parent)
					{
						chainElement.rigidbody.mass = c.gameObject.rigidbody.mass/2;
					}
					
					JointSpring chainSpring = c.gameObject.GetComponent<HingeJoint>().spring;
					chainSpring.damper = 5;
					
					HingeJoint hinge = c.gameObject.GetComponent<HingeJoint>();
					hinge.axis = new Vector3(0, 0, 1);
					hinge.useSpring = true;
					hinge.spring = chainSpring;
					c.gameObject.collider.enabled = false;
					
					DestroyScript();
				}
			}
		}
	}
	
	void OnTriggerEnter(Collider c)
	{
		// Joining another rope's end moves every segment of this chain under that rope's parent
		// and gives each segment the touched segment's mass.
		if(c.gameObject.name == "Rope8" || c.gameObject.name == "Rope6" || c.gameObject.name == "Rope4")
		{
			if(!c.transform.name.Contains("Bow"))
			{
				if(!isJoin)
				{
					isJoin = true;
					List<Transform> childsList = new List<Transform>();
					foreach(Transform child in transform.parent)
					{
						childsList.Add(child);
					}
					
					for(int i = 0; i < childsList.Count; i++)
					{
						childsList[i].rigidbody.mass = c.rigidbody.mass;
						childsList[i].parent = c.transform.parent;
						// Index 0 positions this segment 0.3654773 below the touched one. Each
						// later entry goes 0.3754773 below the previous list entry.
						if(i == 0)
							transform.localPosition = new Vector3(transform.localPosition.x, c.transform.localPosition.y - 0.3654773f, 0);
						else
							childsList[i].localPosition = new Vector3(childsList[i].localPosition.x, childsList[i-1].localPosition.y - 0.3754773f, 0);
					}
					GetComponent<HingeJoint>().connectedBody = c.gameObject.rigidbody;
					DestroyScript();
				}
			}
		}
		else if(c.gameObject.name.Contains("Balloon") || c.gameObject.name == "ZombieUnicorn" || c.gameObject.name == "AngelUnicorn")
		{
			if(!isJoin)
			{
				isJoin = true;
				List<Transform> childsList = new List<Transform>();
				// The object is made kinematic so the reparenting does not move it. SetGravity
				// later decides whether it becomes non-kinematic again.
				GetComponent<HingeJoint>().connectedBody = c.gameObject.rigidbody;
				c.rigidbody.isKinematic = true;
				foreach(Transform child in transform.parent)
				{
					childsList.Add(child);
				}
				
				// If the object has a grandparent, its parent is moved under the rope root;
				// otherwise the object itself is moved.
				if(c.transform.parent.parent)
					c.transform.parent.parent = transform.parent.parent;
				else
					c.transform.parent = transform.parent.parent;

				c.transform.localPosition = new Vector3(c.transform.localPosition.x, c.transform.localPosition.y, -0.01f);
				StartCoroutine("SetGravity", c.gameObject);
			}
		}
		else if(c.gameObject.name == "Base")
		{
			if(!isJoin)
			{
				isJoin = true;
				// The rope root is shifted to a fixed x offset on whichever side of the base it
				// came from. The base is then sent this transform.
				if((c.transform.position.x - transform.position.x) > 0)
				{
					transform.parent.parent.position = new Vector3(c.transform.position.x - 1.639577f, transform.parent.parent.position.y, transform.parent.parent.position.z);
				}
				else
				{
					transform.parent.parent.position = new Vector3(c.transform.position.x + 1.579769f, transform.parent.parent.position.y, transform.parent.parent.position.z);
				}
				GetComponent<HingeJoint>().connectedBody = c.gameObject.rigidbody;
				c.gameObject.SendMessage("MakeDynamic", transform);
				DestroyScript();
			}
		}
		else if(c.gameObject.name.Contains("ZombieShip"))
		{
			GetComponent<HingeJoint>().connectedBody = c.transform.rigidbody;
			// The whole rope becomes a child of the ship, and the ship's collider is turned off.
			transform.parent.parent.parent = c.transform;
			c.collider.enabled = false;
			DestroyScript();
		}
	}
	
	IEnumerator SetGravity(GameObject c)
	{
		// Waiting zero seconds defers the rest by at least one frame.
		yield return new WaitForSeconds(0);
		if(c.name.Contains("FlyBalloon"))
		{
			foreach(Transform child in transform.parent)
			{
				child.rigidbody.useGravity = false;
			}
		}
		else
		{
			foreach(Transform child in transform.parent)
			{
				child.rigidbody.useGravity = true;
			}
		}

		// The force step runs only when the rope root has more than one child. Otherwise a
		// FlyBalloon stays kinematic.
		if(transform.parent.parent.childCount > 1)
		{
			float totalMass = 0;
			foreach(Transform rope in transform.parent.parent)
			{
				if(!rope.name.Contains("Balloon") && !rope.name.Contains("RopeParant") && rope.rigidbody)
				{
					totalMass += rope.rigidbody.mass;
				}
			}
		
			if(c.name.Contains("FlyBalloon"))
			{
				if(totalMass > 0)
				{
					// Lift scales with rope mass, excluding balloons, the rope parent and bodiless
					// children. A total of 2 gives 21 upward. A total of 0 falls back to 2.
					c.GetComponent<ConstantForce>().force = new Vector3(0,totalMass*10.5f,0);
				}
				else
				{
					c.GetComponent<ConstantForce>().force = new Vector3(0,2,0);
				}
				yield return new WaitForSeconds(0.2f);
				c.rigidbody.isKinematic = false;
			}
		}
		DestroyScript();
	}
}
