/*
 * Pins arrows that hit this stick to it and reports scores through ReadFullLevel; a poison arrow
 * also spawns a pooled smoke cloud at the contact point.
 */
using UnityEngine;

public class WoodStickScript : MonoBehaviour
{
	bool isPoisonSmoke;
	void MakeDynamic(Transform Rope)
	{
	}
	
	void OnCollisionEnter(Collision c)
	{
		if(c.gameObject.tag.Contains("Arrow"))
		{
			// While isPoisonSmoke is set, a further poison arrow falls to the last branch and is
			// pinned without smoke; StuckArrow clears the flag 1 s later.
			if(c.transform.tag=="PoisonArrow" && !isPoisonSmoke)
			{
				isPoisonSmoke=true;
				Transform smoke= InstantiatePoolObject.SpawnPoolObject("PoisonSmoke");
				smoke.position=c.contacts[0].point;
				if(Constants.SOUND_STATUS==0)
					smoke.audio.Play();
				StuckArrow(c.transform);
			}
			else if(c.transform.tag=="BounceArrow")
			{
				// A bounce arrow with an ArrowExtraCollider child is left free.
				if(!c.transform.FindChild("ArrowExtraCollider"))
				{
					StuckArrow(c.transform);	
				}
			}
			else if( c.transform.tag != "DrillArrow" && c.transform.tag != "ShapeCutterArrow")
			{
				StuckArrow(c.transform);
			}
		}
		else
		{
			// Other objects score only when the relative velocity exceeds 2 on X or Y.
			if(c.relativeVelocity.x>2 || c.relativeVelocity.y>2)
				ReadFullLevel.UpdateScore(68,true,c.contacts[0].point);
		}
	}
	
	void StuckArrow(Transform arrow)
	{
		arrow.collider.enabled=false;
		arrow.rigidbody.isKinematic=true;
		arrow.parent=this.transform;
		arrow.transform.localPosition=new Vector3(arrow.transform.localPosition.x,arrow.transform.localPosition.y,0.1f);
		arrow.GetComponent<ArrowScript>().StuckArrow(false,false);
		ReadFullLevel.UpdateScore(73,true,arrow.transform.position);
		Invoke("SetSmokeBoolValue",1.0f);
	}
	void SetSmokeBoolValue()
	{
		isPoisonSmoke=false;
	}
}
