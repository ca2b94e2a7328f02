/*
 * Launches a zombie straight up when it enters this trigger while the cloth is enabled, with
 * alternating sounds, gas particles and two trampoline animations. Start takes the launch strength
 * from the parent's Y rotation, OnTriggerEnter locks the zombie to vertical motion and starts
 * SetValueFalse, which sets the upward velocity 0.09 s later and rearms the trampoline. Visibility
 * switches the cloth on and off, and while it is off an entering zombie is made kinematic.
 */
using UnityEngine;
using System.Collections;

public class TrampolineScript : MonoBehaviour
{
	/// <summary>
	/// Stops further launches from the first entry until SetValueFalse runs; the one flag covers
	/// every zombie.
	/// </summary>
	bool isZombieJumped;
	tk2dSpriteAnimator trampolineBodyAnimation;
	tk2dSpriteAnimator trampolineBackAnimation;

	ParticleSystem gasLeak1,gasLeak2;
	
	float jumpDistance=1f;
	
	public AudioClip a_tramopline1;
	public AudioClip a_trampoline2;

	bool isAudio1PLayed;
	InteractiveCloth cloth;
	
	Transform Zombie;
	void OnEnable()
	{
		cloth=this.GetComponent<InteractiveCloth>();
	}
	void Start ()
	{
		trampolineBodyAnimation = transform.parent.FindChild ("TrampolineBody").GetComponent<tk2dSpriteAnimator> ();
		trampolineBackAnimation = transform.parent.FindChild ("TrampolineBack").GetComponent<tk2dSpriteAnimator> ();
		gasLeak1 = transform.parent.FindChild ("GasLeakLeft").GetComponent<ParticleSystem> ();
		gasLeak2 = transform.parent.FindChild ("GasLeakRight").GetComponent<ParticleSystem> ();
		
		
		// A parent Y rotation above 0.5 becomes the launch value before Y and X are zeroed; Y of 3
		// gives an upward velocity of 6, otherwise the default 1 gives 2.
		if(transform.parent.eulerAngles.y>0.5f)
		{
			jumpDistance=transform.parent.eulerAngles.y;
			transform.parent.eulerAngles=new Vector3(0,0,transform.parent.eulerAngles.z);
		}
	}
	
	void OnTriggerEnter(Collider c)
	{
		if(c.name == "ZombieWithoutRagdoll")
		{
			if(cloth.enabled)
			{
				if(!isZombieJumped)
				{
						c.rigidbody.isKinematic=false;
					Zombie = c.transform;
					isZombieJumped = true;
					// Freezing X and Z position and all rotation leaves the body free to move only
					// vertically.
					c.rigidbody.constraints=RigidbodyConstraints.FreezePositionX|RigidbodyConstraints.FreezePositionZ |RigidbodyConstraints.FreezeRotationX|RigidbodyConstraints.FreezeRotationZ|RigidbodyConstraints.FreezeRotationY;
					StartCoroutine("SetValueFalse",c.gameObject);
					// The flag toggles, so launches play clip 1, clip 2, clip 1 and so on.
					if(!isAudio1PLayed)
					{
						isAudio1PLayed = true;
						PlaySound(1);
					}
					else
					{
						isAudio1PLayed = false;
						PlaySound(2);
					}
					gasLeak1.Play();
					gasLeak2.Play();
					
					trampolineBodyAnimation.Play ();
					trampolineBackAnimation.Play ();
				}
			
			}
			else
			{
				c.rigidbody.isKinematic=true;	
			}
		}
	}
	IEnumerator SetValueFalse(GameObject t)
	{
		yield return new WaitForSeconds(0.09f);
		if(t!=null)
		t.rigidbody.velocity = new Vector3 (0, this.jumpDistance*2, 0);
		isZombieJumped = false;
	}
	
	void PlaySound(int Sound)
	{
		if(Constants.SOUND_STATUS ==0 && renderer.isVisible)
		{
			audio.Stop();
			if(Sound==1)
			{
				audio.clip = a_tramopline1;
				audio.Play();
			}
			else if(Sound==2)
			{
				audio.clip = a_trampoline2;
				audio.Play();
			}
		}
	}
	
	void OnBecameVisible()
	{
		if(cloth)
		{
			cloth.enabled=true;	
			if(Zombie)
			{
				Zombie.rigidbody.isKinematic=false;	
				Zombie.rigidbody.velocity=new Vector3(0,1,0);
			}
		}
	}
	
	void OnBecameInvisible()
	{
		if(cloth)
			cloth.enabled=false;	
	}
}
