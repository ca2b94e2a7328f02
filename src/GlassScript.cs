/*
 * A breakable glass pane that shatters when an arrow passes through it or when it is struck hard
 * enough, awarding a random score once. Impacts from the four heavy objects named in
 * OnCollisionEnter break it easily. Other strong impacts break it at once, while weaker ones crack
 * it first and break it on the second hit. Every break goes through DestroyGlass, which turns off
 * both colliders and starts BreakGlass to spawn the pooled shards with a sound and then remove the
 * pane.
 */
using UnityEngine;
using System.Collections;

public class GlassScript : MonoBehaviour 
{
	tk2dSpriteAnimator selfAnimation;
	
	string animationName;
	
	Transform glassBreak;
	
	Transform blankCollider;
	
	/// <summary>
	/// Counts the medium impacts: the first shows the crack overlay and the second breaks the pane.
	/// </summary>
	int no_of_breaklayer;
	
	/// <summary>
	/// Guards against scoring and destroying twice when several contacts arrive before the pane is
	/// gone.
	/// </summary>
	bool isGlassDestroyed;
	
	public AudioClip a_glassbreaksound1;
	
	public AudioClip a_glassbreaksound2;
	
	void Start () 
	{
		glassBreak = transform.FindChild("GlassBreak");
		
		blankCollider = transform.FindChild("BlankCollider");
		
		// A pane placed with any x tilt is made physics-driven, and its x and y rotation is
		// cleared so it still faces the camera.
		if (transform.eulerAngles.x > 0.5f)
		{
			rigidbody.isKinematic = false;
			
			transform.eulerAngles = new Vector3(0,0,transform.eulerAngles.z);
		}
	}
	
	void OnCollisionEnter(Collision c)
	{
		// For these four objects, any impact above 0.5 breaks the glass. Random.Range(45, 65)
		// gives 45 to 64 points.
		if (c.gameObject.name == "MetalBox" || c.gameObject.name == "StoneCircle" || c.gameObject.name == "Ton10" || c.gameObject.name == "Ton20")
		{
			// The test uses |vx| + |vy|, not the speed, so a velocity of (3, -3) counts as 6.
			if (Mathf.Abs(c.relativeVelocity.x) + Mathf.Abs(c.relativeVelocity.y) > 0.5f && !isGlassDestroyed)
			{
				collider.enabled = false;
				
				isGlassDestroyed = true;
				
				ReadFullLevel.UpdateScore(UnityEngine.Random.Range(45,65),true,transform.position);
				
				DestroyGlass();
			}
		}
		else if (Mathf.Abs(c.relativeVelocity.x) + Mathf.Abs(c.relativeVelocity.y) > 7 && !isGlassDestroyed)
		{
			collider.enabled = false;
			
			isGlassDestroyed = true;
			
			ReadFullLevel.UpdateScore(UnityEngine.Random.Range(45,65),true,transform.position);
			
			DestroyGlass();
		}
		else if (Mathf.Abs(c.relativeVelocity.x) + Mathf.Abs(c.relativeVelocity.y) < 7)
		{
			// Impacts between 0.5 and 7 only crack the pane at first. For example, a velocity of
			// (2, 1) sums to 3 and adds one crack, while (5, 3) sums to 8 and breaks the pane at
			// once. A sum of exactly 7 matches neither branch.
			if (Mathf.Abs(c.relativeVelocity.x) + Mathf.Abs(c.relativeVelocity.y) > 0.5f)
			{
				no_of_breaklayer++;
				
				if (no_of_breaklayer == 1)
				{
					glassBreak.renderer.enabled = true;
				}
				else if (no_of_breaklayer == 2 && !isGlassDestroyed)
				{
					collider.enabled = false;
					
					isGlassDestroyed = true;
					
					ReadFullLevel.UpdateScore(UnityEngine.Random.Range(45,65),true,transform.position);
					
					DestroyGlass();
				}
			}
		}
	}
	
	void OnTriggerEnter(Collider c)
	{
		// Any tag containing Arrow counts except LaserArrow. The rigidbody is frozen so the pane
		// stops moving while it breaks, and this path awards 50 to 74 points.
		if (c.tag.Contains("Arrow") && c.tag != "LaserArrow")
		{
			if (!isGlassDestroyed)
			{
				isGlassDestroyed = true;
				
				rigidbody.constraints = RigidbodyConstraints.FreezeAll;
				
				ReadFullLevel.UpdateScore(UnityEngine.Random.Range(50,75),true,transform.position);
				
				DestroyGlass();
			}
		}
	}
	
	public void DestroyGlass()
	{
		blankCollider.collider.enabled = false;
		
		collider.enabled = false;
		
		StartCoroutine("BreakGlass");
	}
	
	IEnumerator BreakGlass()
	{
		DailyChallanges_Manager.UpdateDailyChallengeObjectCounter(2,1);
		
		Transform particle = InstantiatePoolObject.SpawnPoolObject("GlassBreak");
		
		particle.audio.clip = PickBreakSound();
		
		particle.audio.Play();
		
		particle.position = transform.position;
		
		// The shard particle is turned 270 degrees about x.
		particle.eulerAngles=new Vector3(270,0,0);
		
		particle.parent = transform.root;
		
		particle.gameObject.AddComponent<AutoDestroyScript>().DestoryGameObject(3,null);
		
		// A zero wait still resumes on a later frame, so the pane is destroyed one frame after the
		// shards spawn.
		yield return new WaitForSeconds(0f);
		
		Destroy(gameObject);
	}
	
	AudioClip PickBreakSound()
	{
		// When sound is off this returns null, so the shard particle's Play has no clip to play.
		if (Constants.SOUND_STATUS == 0)
		{
			if (UnityEngine.Random.Range(0f,1f) > 0.5f)
			{
				return a_glassbreaksound1;
			}
			else
			{
				return a_glassbreaksound2;
			}
		}
		
		return null;
	}
}
