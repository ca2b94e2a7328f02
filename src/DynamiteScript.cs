/*
 * Detonates a dynamite object once, from a hard collision or an arrow trigger. It reports a score,
 * then spawns a pooled explosion at its position and destroys its own object.
 */
using UnityEngine;
using System.Collections;

public class DynamiteScript : MonoBehaviour {
	
	private bool isDynamiteBlast = false;
	
	void OnCollisionEnter(Collision c)
	{
		// Either axis over 0.5 counts, so a relative velocity of (0.3, -0.6) triggers the blast.
		if(Mathf.Abs(c.relativeVelocity.x) > 0.5f || Mathf.Abs(c.relativeVelocity.y) > 0.5f)
		{
			if(!isDynamiteBlast)
			{
				isDynamiteBlast = true;
				if(c.gameObject.tag.Contains("Arrow"))
				{
					GameObject.Destroy(c.gameObject);
				}

				ReadFullLevel.UpdateScore(989, true, c.contacts[0].point);
				BlastDynamite(0);
			}
		}
	}
	
	void OnTriggerEnter(Collider c)
	{
		if(c.tag == "LaserArrow" || c.name == "ArrowTip")
		{
			if(!isDynamiteBlast)
			{
				isDynamiteBlast = true;
				if(c.gameObject.tag != "LaserArrow")
				{
					// For an arrow tip, the arrow object above it is removed; laser arrows are
					// left in place.
					GameObject.Destroy(c.transform.parent.gameObject);
				}

				ReadFullLevel.UpdateScore(999, true , c.transform.position);
				BlastDynamite(0);
			}
		}
	}
	
	public void BlastDynamite(float delay)
	{
		// Setting the flag here means hits during the delay are ignored.
		isDynamiteBlast = true;
		StartCoroutine("CreateParticle", delay);
	}

	IEnumerator CreateParticle(float delay)
	{
		yield return new WaitForSeconds(delay);
		GameObject explosion = InstantiatePoolObject.SpawnPoolObject("DynamiteExplosion").gameObject;
		explosion.AddComponent<AutoDestroyScript>().DestoryGameObject(3, null);
		if(Constants.GameMode == (int)Constants.GAMEMODE.DAILYCHALLANGE)
		{
			DailyChallanges_Manager.UpdateDailyChallengeObjectCounter((int)Constants.CHALLANGE_CONDITIONS.DYNAMITE, 1);
			// In daily challenge mode the blast counts toward the dynamite condition and uses a
			// trigger sphere of radius 5 instead of 3.
			explosion.transform.FindChild("Sphere").GetComponent<SphereCollider>().radius = 5;
		}
		else
		{
			explosion.transform.FindChild("Sphere").GetComponent<SphereCollider>().radius = 3;
		}
		explosion.transform.position = transform.position;
		GameObject.Destroy(gameObject);
	}
}
