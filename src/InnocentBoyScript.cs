/*
 * A boy the player must protect. He idles through random animations, can be shielded for ten
 * seconds, and his death fails the level. StartAnimation plays a random animation, and its end
 * schedules the next one five seconds later through StartAnotherAnimation. Arrow tips or Sphere
 * triggers kill him unless he is shielded, and physical impacts kill him too. In game mode 4, a
 * zombie that bumps into him is swapped for a beating animation, and he dies only if that
 * animation still exists two seconds later. InnocentBoyKilled stops the idle loop, clears most of
 * the level and schedules the failure screen.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;


public class InnocentBoyScript : MonoBehaviour 
{
	
	/// <summary>
	/// Passed to the failure screen. It stays as the zombie message unless an arrow or sphere kills
	/// the boy, which switches it to blame the player.
	/// </summary>
	string failMsg = "Zombies Killed Innocent Boy";

	
	/// <summary>
	/// Static, so it is shared by every boy and outlives the level. Start resets it each time a boy
	/// is created.
	/// </summary>
	public static bool isZombieBeating = false;
	
	tk2dSpriteAnimator FaceAnimation;
	
	tk2dSpriteAnimator BoyAnimation;
	
	GameObject FaceParent;
	
	string[] AnimationsName;
	
	bool isBoyDied;
	
	public AudioClip a_boyhelpme, a_zombieattack, a_boyvoice, a_boydead;
	
	Transform helpme;
	
	bool isShieldActive;
	
	void Start()
	{
		isZombieBeating = false;
		
	 	FaceParent = transform.FindChild("Face").gameObject; 
		
		BoyAnimation = transform.FindChild("BoyAnimation").GetComponent<tk2dSpriteAnimator>();
		
		FaceAnimation = FaceParent.GetComponent<tk2dSpriteAnimator>();
		
		helpme = transform.FindChild("HelpMe");
		
		helpme.gameObject.SetActive(false);
		
		AnimationsName = new string[4]{"BoyEyes","BoyShoutLeft","BoyShoutRight","BoyUpDown"};
		
		// The first idle animation starts after 1 to 3 seconds.
		Invoke("StartAnimation",UnityEngine.Random.Range(1f,3f));
		
		if (Constants.CURRENT_LEVEL == 60)
		{
			transform.FindChild("Bag").gameObject.SetActive(false);
		}
		
		transform.FindChild("HelpMe").GetComponent<WrapTextMesh>().Wrap();
	}
	
	void StartAnimation()
	{
		string  currentAnimationName = AnimationsName[UnityEngine.Random.Range(0,AnimationsName.Length)];
		
		switch (currentAnimationName)
		{
			case "BoyEyes":
				FaceAnimation.Play("BoyEyes"); 
				break;
			case "BoyShoutLeft":
				// The speech bubble is placed on the shouting side. For a right shout, its child
				// is turned 180 degrees about y to mirror it.
				helpme.localPosition = new Vector3(-1.3f,1.2f,-0.25f);
				helpme.GetChild(0).localEulerAngles = Vector3.zero;
				helpme.gameObject.SetActive(true); 
				StartCoroutine(PlaySound(1));
				BoyAnimation.Play("BoyShoutLeft"); 
				break;
			case "BoyShoutRight":
				helpme.localPosition = new Vector3(1.3f,1.2f,-0.25f);
				helpme.GetChild(0).localEulerAngles = new Vector3(0,180,0);
				helpme.gameObject.SetActive(true);
				StartCoroutine(PlaySound(1));	
				BoyAnimation.Play("BoyShoutRight");
				break;
			case "BoyUpDown":
				BoyAnimation.Play("BoyUpDown");
				break;
		}
		
		// Only one of the two animators is visible at a time. The visible one gets the completion
		// callback that keeps the loop going.
		if (currentAnimationName != "BoyEyes")
		{
			BoyAnimation.gameObject.SetActive(true);
			
			FaceParent.SetActive(false);
			
			BoyAnimation.AnimationCompleted = StartAnotherAnimation;
		}
		else
		{
			BoyAnimation.gameObject.SetActive(false);
			
			FaceParent.SetActive(true);
			
			FaceAnimation.AnimationCompleted = StartAnotherAnimation;
		}
	}
	
	void StartAnotherAnimation(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip)
	{
		// Each completed animation waits 5 seconds before the next random one. InnocentBoyKilled
		// cancels this pending call.
		Invoke("StartAnimation",5);
	}

	void OnTriggerEnter(Collider c)
	{
		if (c.gameObject.name == "ArrowTip" || c.gameObject.name == "Sphere")
		{
			// While the shield is up, the hit spawns a shield effect and the projectile's parent
			// is destroyed instead of the boy being hurt.
			if (!isShieldActive)
			{
				if (!isBoyDied)
				{
					isBoyDied = true;
					
					failMsg = "You've Killed Innocent Boy";
					
					InnocentBoyKilled();
				}
			}
			else
			{
				Transform shieldHit = InstantiatePoolObject.SpawnPoolObject("ShieldCollision");
				
				shieldHit.position = c.transform.position;
				
				float  xDir = c.transform.position.x - transform.position.x;
				
				float yDir = c.transform.position.y - transform.position.y;
				
				float angle = (Mathf.Atan2(yDir,xDir) * Mathf.Rad2Deg);
				
				// The angle points from the boy to the hit point, and subtracting 90 degrees turns
				// the effect's up axis outward along that line.
				shieldHit.rotation = Quaternion.Euler(new Vector3(0,0,(angle-90)));
				
				Destroy(c.transform.parent.gameObject);
			}
		}
	}
	
	void OnCollisionEnter(Collision c)
	{
		// Resting on a floor or shape freezes his rigidbody instead of counting as a hit.
		if (c.transform.name.Contains("Floor") || c.transform.name.Contains("Shape"))
		{
			rigidbody.constraints = RigidbodyConstraints.FreezeAll;
		}
		else if (Mathf.Abs(c.relativeVelocity.x) > 0.5f || Mathf.Abs(c.relativeVelocity.y) > 0.5f)
		{
			if (!isBoyDied)
			{
				if (c.collider.name.Contains("ZombieWithoutRagdoll") && Constants.GameMode == 4)
				{
					Destroy(c.gameObject);
					
					StartCoroutine(PlaySound(2));
					
					Transform beatingEffect = (Transform)Instantiate(Resources.Load("Prefabs/ZombieBeatingEffect",typeof(Transform)));
					
					if (Constants.SOUND_STATUS == 0)
					{
						beatingEffect.audio.Play();
					}
					
					beatingEffect.parent = transform.root; 
					
					beatingEffect.position = new Vector3(c.contacts[0].point.x,c.contacts[0].point.y+1,-5.1f);
					
					
					Transform beatingZombie = InstantiatePoolObject.SpawnPoolObject("WalkingZombieAnimation");
					
					beatingZombie.parent = transform.root;
					
					// The beating animation is placed 0.35 units to one side of the zombie, chosen
					// by whether the zombie's sprite is flipped.
					beatingZombie.localPosition = new Vector3(c.transform.localPosition.x - 0.35f,c.transform.localPosition.y,-5f);
					
					if (c.transform.FindChild("ZombieAnimations").GetComponent<tk2dSprite>().FlipX)
					{
						beatingZombie.eulerAngles = new Vector3(0,180,0);
					
						beatingZombie.localPosition = new Vector3(c.transform.localPosition.x - 0.35f,c.transform.localPosition.y,-5f);
					}
					else
					{
						beatingZombie.localPosition = new Vector3(c.transform.localPosition.x + 0.35f,c.transform.localPosition.y,-5f);
					}
					
					// Parenting the effect to the beating zombie means destroying that zombie also
					// removes the effect.
					beatingEffect.parent = beatingZombie;
					
					isZombieBeating = true;
					
					// Passing the transform lets the coroutine check after 2 seconds whether the
					// beating animation still exists. If it was destroyed first, the boy survives.
					StartCoroutine("CheckForZombieCollision",beatingZombie);
				}
				else
				{
					isBoyDied = true;
				
					InnocentBoyKilled();
				}
			}
		}
	}
	
	IEnumerator CheckForZombieCollision(Transform zombie)
	{
		yield return new WaitForSeconds(2f);
		
		if (zombie)
		{
			isBoyDied = true;
				
			InnocentBoyKilled();
		}
	}
	
	void InnocentBoyKilled()
	{
		BoyAnimation.gameObject.SetActive(false);
			
		FaceParent.SetActive(true);
		
		FaceAnimation.Play("BoyDead"); 
		
		// Cancelling the pending call and clearing both callbacks stops the idle loop from showing
		// over the dead face.
		CancelInvoke("StartAnimation");
		
		BoyAnimation.AnimationCompleted = null;
			
		FaceAnimation.AnimationCompleted = null;
		
		gameObject.layer = 11;
		
		// The camera is unparented and emptied, and everything else except the boy, the pool
		// manager and shapes is destroyed. The children are copied first, as unparenting while
		// iterating changes the child list.
		foreach (Transform tr in GameObject.Find("GamePlayRootObject").transform.Cast<Transform>().ToList())
		{
			if (tr.name == "Main Camera")
			{
				tr.parent = null;
				
				foreach (Transform cameraChild in tr)
				{
					Destroy(cameraChild.gameObject);
				}
			}
			else if (tr.name != name && tr.name != "0_PoolManager_0" && !tr.name.Contains("Shape"))
			{
				Destroy(tr.gameObject);
			}
		}

		// 250 points are awarded with no popup.
		ReadFullLevel.UpdateScore(250,false, Vector3.zero);
		
		Transform ParticleObject = InstantiatePoolObject.SpawnPoolObject("InnocentBoyDieParticle");
		
		ParticleObject.parent = transform;
		
		Vector3 parentPos = transform.position;
		
		ParticleObject.position = new Vector3(parentPos.x,parentPos.y,-5.1f);
		
		// The failure screen appears after 3 seconds with the message chosen by how he died.
		transform.root.GetComponent<GamePlayCameraScript>().CallLevelFailedWithDelay(3,failMsg,false);
	}
	
	public void StopSound()
	{
		audio.clip = null;
		
		audio.loop = false;
		
		audio.Stop();
	}
	
	IEnumerator PlaySound(int clipId)
	{
		if (Constants.SOUND_STATUS == 0)
		{
			audio.Stop();
			
			// Clip 1 plays once. Clips 2 and 3 loop until StopSound or another clip replaces them.
			if (clipId == 1 && !audio.isPlaying)
			{
				audio.loop = false;
				
				audio.clip = a_boyhelpme;
				
				audio.Play();
				
				// The speech bubble is hidden when the help clip ends; with sound off, after the
				// clip's length.
				yield return new WaitForSeconds(audio.clip.length);
				
				helpme.gameObject.SetActive(false);
			}
			else if (clipId == 2)
			{
				audio.loop = true;
				
				audio.clip = a_boyvoice;
				
				audio.Play();
			}
			else if (clipId == 3)
			{
				audio.loop = true;
				
				audio.clip = a_zombieattack;
				
				audio.Play();
			}
			else if (clipId == 4)
			{
				audio.loop = false;
				
				audio.clip = a_boydead;
				
				audio.Play();
			}
		}
		else if (clipId == 1)
		{
			// With sound off, the bubble still waits for the help clip's length, so a_boyhelpme
			// must be assigned even when muted.
			yield return new WaitForSeconds(a_boyhelpme.length);
			
			helpme.gameObject.SetActive(false);
		}
	}
	
	public void CreateShield()
	{
		// Only one shield can exist at a time. A call while one is active does nothing and does
		// not extend its time.
		if (!isShieldActive)
		{
			isShieldActive = true;
			
			Transform shield = InstantiatePoolObject.SpawnPoolObject("ShieldPower");
			
			shield.parent = transform;
			
			shield.localPosition = new Vector3(0,0,-0.1f);
			
			StartCoroutine(DestroyShield(shield,10));
		}
	}
	
	IEnumerator DestroyShield(Transform shield, float time)
	{
		yield return new WaitForSeconds(time);
		
		// After 10 seconds the shield object is destroyed and hits harm the boy again.
		Destroy(shield.gameObject);
		
		isShieldActive = false;
	}
	
	void OnDestroy()
	{
		// When the boy is destroyed after the level is completed, daily challenge counter 11 goes
		// up by one.
		if (Constants.isLevelCompleted)
		{
			DailyChallanges_Manager.UpdateDailyChallengeObjectCounter(11,1);
		}
	}
}
