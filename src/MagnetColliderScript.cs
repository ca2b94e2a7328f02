/*
 * Side trigger of a magnet: an ArrowScript object whose tag contains Arrow, other than LaserArrow,
 * gets hitDirection left or right from this collider's name, then CalculateAngle with the parent.
 */
using UnityEngine;

public class MagnetColliderScript : MonoBehaviour {
	
	void OnTriggerEnter(Collider c)
	{
		if(c.gameObject.tag.Contains("Arrow") && c.gameObject.tag != "LaserArrow")
		{
			if(gameObject.name.Contains("LeftCollider"))
			{
				if(c.transform.GetComponent<ArrowScript>())
				{
					c.transform.GetComponent<ArrowScript>().hitDirection  = "left";
					c.transform.GetComponent<ArrowScript>().CalculateAngle(transform.parent);
				}
			}
			else if(gameObject.name.Contains("RightCollider"))
			{
				if(c.transform.GetComponent<ArrowScript>())
				{
					c.transform.GetComponent<ArrowScript>().hitDirection  = "right";
					c.transform.GetComponent<ArrowScript>().CalculateAngle(transform.parent);
				}
			}
		}
	}
}
