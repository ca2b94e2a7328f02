/*
 * Makes a timed bomb that explodes at once on contact with some zombie types, or after a
 * three-second countdown when hit hard enough or touched by a laser arrow. Each trigger awards
 * points through ReadFullLevel.UpdateScore and goes through BlastBomb, which pauses the camera's
 * velocity check so CreateParticle can restart it after the explosion.
 */
using UnityEngine;
using System.Collections;

public class RedBombScript : MonoBehaviour {

	public bool isBombActive=false;
	bool isZombieDetected=false,callVelocityFunction=false;
	TextMesh txtTimer;
	void Start()
	{
		txtTimer=transform.GetChild(0).GetComponent<TextMesh>();
	}

	void OnCollisionEnter (Collision c)
	{
		// A zombie contact scores 545 and detonates with no countdown; isZombieDetected and
		// isBombActive limit this to one trigger.
		if((c.gameObject.name.Contains("ZombieWithoutRagdoll") || c.gameObject.name.Contains("Bridal") || c.gameObject.name.Contains("Hanging"))&&(isZombieDetected==false)&&(isBombActive==false))
		   {
			isZombieDetected=true;
			ReadFullLevel.UpdateScore(545,true,c.contacts[0].point);		
			BlastBomb(0);
      	   }
		else if(Mathf.Abs(c.relativeVelocity.x) > 0.5f || Mathf.Abs (c.relativeVelocity.y) > 0.5f)
				{
				if(isBombActive == false)
					{
						isBombActive = true;
						if(c.gameObject.name.Contains("Arrow"))
						   ReadFullLevel.UpdateScore(555,true,c.contacts[0].point);
						else
						   ReadFullLevel.UpdateScore(545,true,c.contacts[0].point);
						BlastBomb(3);
					}
				}
	}

	void OnTriggerEnter(Collider c)
	{
		if(c.gameObject.tag == "LaserArrow" && isBombActive == false)
		  {
			isBombActive=true;
			ReadFullLevel.UpdateScore(555,true,c.transform.position);
			BlastBomb(3);
		  }
	}

	void BlastBomb(int time)
	{
		if(GamePlayCameraScript.isCheckingVelocity)
			{
			  callVelocityFunction=true;
              transform.root.GetComponent<GamePlayCameraScript>().StopAllCoroutinesForVelocity();
			}
		StartCoroutine(StartTimer(time));									
	}

	void CreateParticle()
	{
		GameObject explosion=InstantiatePoolObject.SpawnPoolObject("RedBombExplosion").gameObject;
		explosion.AddComponent<AutoDestroyScript>().DestoryGameObject(3f,null);
		explosion.transform.position=transform.position;
		isBombActive=true;
		if(callVelocityFunction)
			transform.root.GetComponent<GamePlayCameraScript>().StartCalculation();
		Destroy(gameObject);
	}

	/// <summary>
	/// Counts down on the child text mesh, one second per number, showing 3, 2, 1 before exploding;
	/// a time of 0 explodes at once.
	/// </summary>
	IEnumerator StartTimer(int time)
	{
		while(time>0)
			{
				txtTimer.text=time.ToString();
				time--;
				yield return new WaitForSeconds(1);
		    }
		CreateParticle();
	}
}
