/*
 * Flies a zeppelin from x 20 to x -20 and fails the level if zombies are still in its front basket
 * when the flight ends. The first normal arrow only sets it burning, tilting and sinking, while
 * any other non-laser arrow, a second normal arrow or a bomb sphere blasts it once through
 * AddGravity, which drops the baskets and their zombies, strips most parts and lets the balloon
 * fall before destroying it.
 */
using UnityEngine;
using System.Collections;

public class ZeppelineBalloonScript : MonoBehaviour
{
	bool isCollideFirst,isZeppelinBlast;
	public AudioClip a_zeppelinFalling;
	public AudioClip a_zeppelinColliding;
	public AudioClip a_zeppelinBurning;
	public AudioClip a_zeppelinMoving;
	
	
	 public float no_of_ropes= 2f;
	
	IEnumerator Start()
	{
		yield return new WaitForSeconds(0.1f);
		this.transform.position= new Vector3(20.0f,this.transform.position.y,this.transform.position.z);
		yield return new WaitForSeconds(1.0f);
		// The linear tween covers 40 units in 30 s and calls CheckForLevelFail on arrival.
		iTween.MoveTo(this.gameObject, iTween.Hash("x", -20, "time",30.0f, "easetype", "linear", "oncomplete", "CheckForLevelFail", "oncompletetarget", gameObject));
		PlaySound(1);
	}
	
	void CheckForLevelFail()
	{
		// Only zombies directly under the front basket count, and one is enough to fail the level.
		if(transform.FindChild("Zeppelin-Basket-front"))
		{
			int zombie_count=0;
			foreach( Transform t in transform.FindChild("Zeppelin-Basket-front"))
			{
				if(t.name.Contains("ZombieWithoutRagdoll"))
					zombie_count++;
			}
			if(zombie_count>0)
			transform.root.GetComponent<GamePlayCameraScript>().CallLevelFailedWithDelay(0,"Air Balloon With Zombies Flew Away!",false);
		}
	}
	
	void OnTriggerEnter(Collider c)
	{
		if(c.gameObject.tag.Contains("Arrow") && c.gameObject.tag!="LaserArrow")
		{
			 tk2dSprite sprite=GetComponent<tk2dSprite>();
			sprite.spriteId=sprite.GetSpriteIdByName("fired-zeppelin");
			// Restarts the tween from the current position, 2 units lower over 20 s, so the
			// balloon sinks but keeps flying; this happens only while a tween still exists.
			if(c.gameObject.tag == "NormalArrow" && !isCollideFirst )
			{
				isCollideFirst = true;
				if(this.transform.GetComponent<iTween>())
				{
					iTween.RotateTo(this.gameObject, new Vector3(0,0,10.0f), 5);
					iTween.MoveTo(this.gameObject, iTween.Hash("x", -20,"y",this.transform.position.y-2.0f, "time",20.0f, "easetype", "linear", "oncomplete", "CheckForLevelFail", "oncompletetarget", gameObject));
				}
				PlaySound(2);
				Transform particle =InstantiatePoolObject.SpawnPoolObject("ZeppelinFireParticle");
				particle.parent=this.transform;
				particle.localPosition=new Vector3(0f,-0.15f,-0.1f);
				particle =InstantiatePoolObject.SpawnPoolObject("ZeppelinSmokeParticle");
				particle.parent=this.transform;
				particle.localPosition=new Vector3(0f,1.45f,-0.1f);
				
				if(c.transform.tag=="PoisonArrow")
				{
					Transform smoke= InstantiatePoolObject.SpawnPoolObject("PoisonSmoke");
					if(Constants.SOUND_STATUS==0)
						smoke.audio.Play();
					smoke.position=c.transform.position;
					smoke.parent=this.transform;
					smoke.gameObject.AddComponent<AutoDestroyScript>().DestoryGameObject(3.0f,null);
				}
				ReadFullLevel.UpdateScore(750,true,c.transform.position);
			}
			else if(!isZeppelinBlast)
			{
				isZeppelinBlast=true;
				if(!isCollideFirst)
				{
					isCollideFirst = true;
					if(this.transform.GetComponent<iTween>())
					{
						iTween.RotateTo(this.gameObject, new Vector3(0,0,10.0f), 5);
						iTween.MoveTo(this.gameObject, iTween.Hash("x", -20,"y",this.transform.position.y-5.0f, "time",40.0f, "easetype", "linear", "oncomplete", "CheckForLevelFail", "oncompletetarget", gameObject));
					}
					PlaySound(2);
					Transform particle =InstantiatePoolObject.SpawnPoolObject("ZeppelinFireParticle");
					particle.parent=this.transform;
					particle.localPosition=new Vector3(0f,-0.15f,-0.1f);
					particle =InstantiatePoolObject.SpawnPoolObject("ZeppelinSmokeParticle");
					particle.parent=this.transform;
					particle.localPosition=new Vector3(0f,1.45f,-0.1f);
				}
				if(c.transform.tag=="PoisonArrow")
				{
					Transform smoke= InstantiatePoolObject.SpawnPoolObject("PoisonSmoke");
					if(Constants.SOUND_STATUS==0)
						smoke.audio.Play();
					smoke.position=c.transform.position;
					smoke.parent=this.transform;
					smoke.gameObject.AddComponent<AutoDestroyScript>().DestoryGameObject(3.0f,null);
				}
				// Destroy is deferred to the end of the frame, so the next line can still read the
				// arrow's position.
				Destroy(c.gameObject);
				ReadFullLevel.UpdateScore(950,true,c.transform.position);
				StartCoroutine("AddGravity");
				
			}
		}
		else if(c.gameObject.name == "Sphere" && !isZeppelinBlast )/////  for Bomb only
		{
			isZeppelinBlast=true;
			ReadFullLevel.UpdateScore(950,true,c.transform.position);
			tk2dSprite sprite=GetComponent<tk2dSprite>();
			sprite.spriteId=sprite.GetSpriteIdByName("fired-zeppelin");
			StartCoroutine("AddGravity");
		}
	}
	
	void OnCollisionEnter(Collision c)
	{
		if(c.gameObject.layer==13)
		PlaySound(4);
	}
	
	IEnumerator AddGravity()
	{
		// Children are walked from the last index because reparenting removes them at once and
		// would shift a forward loop's indices.
		for(int i=this.transform.childCount-1;i>=0;i--)
		{
			Transform part=this.transform.GetChild(i);
			if( part.name.Contains("Basket"))
			{
				// Baskets and the zombies inside them move to the scene root, so they fall on
				// their own instead of going with the balloon.
				part.parent= this.transform.root;
				for(int j=part.childCount-1;j>=0;j--)
				{
					Transform child=part.GetChild(j);
					if(child.name.Contains("Zombie"))
					{
						child.parent = this.transform.root;
					}
				}
			}
			else if(part != null && ! part.name.Contains("Basket"))
			{
				// Parts named with Particle or Fan survive; only BackFan gets a rigidbody and a
				// (2, 3) impulse.
				if( !part.name.Contains("Particle") && !part.name.Contains("Fan") )
					Destroy(part.gameObject);
				else
				{
					if(part.name=="BackFan")
					{
						part.gameObject.AddComponent<Rigidbody>();
						part.rigidbody.constraints=RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationY;
						part.rigidbody.AddForce(2f, 3f, 0,ForceMode.Impulse);
					}
					
				}
			}
		}
		
		PlaySound(3);
		// Stopping the tween also keeps CheckForLevelFail from firing for a blasted balloon.
		iTween.Stop(this.gameObject);
		this.rigidbody.useGravity=true;
		gameObject.layer=11;
		
		foreach(Transform t in this.transform)
		{
			t.gameObject.layer=11;
		}
		this.rigidbody.isKinematic=false;
		this.rigidbody.AddForce(-2f,0,0,ForceMode.VelocityChange);
		DailyChallanges_Manager.UpdateDailyChallengeObjectCounter(38,1);
		Invoke("DestroyZeppelin",3.0f);
		yield return new WaitForSeconds(0.2f);
		// The collider stays a trigger for the first 0.2 s of the fall, then collides physically.
		this.collider.isTrigger=false;
	}
	
	void DestroyZeppelin()
	{
		Destroy(this.gameObject);	
	}
	
	/// <summary>
	/// Stops the current clip first; clips 3 and 4 also turn looping off, which clips 1 and 2 leave
	/// as it is.
	/// </summary>
	void PlaySound(int clipId)
	{
		if(Constants.SOUND_STATUS==0)
		{
			audio.Stop();
			if(clipId==1)
			{
				audio.clip = a_zeppelinMoving;
				audio.Play();
			}
			else if(clipId==2)
			{
				audio.clip = a_zeppelinBurning;
				audio.Play();
			}
			else if(clipId==3)
			{
				audio.loop=false;
				audio.clip = a_zeppelinFalling;
				audio.Play();
			}
			else if(clipId==4)
			{
				audio.loop=false;
				audio.clip = a_zeppelinColliding;
				audio.Play();
			}
			
		}
	}
}
