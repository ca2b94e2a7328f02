/*
 * Acts as a short-lived blast sphere. During its first 0.1 seconds the trigger cuts ropes, sets
 * off dynamite, queues glass and pushes loose rigidbodies. A coroutine then shatters the queued
 * glass, plays a blast sound when the parent is a detonator or explosion, and destroys the sphere.
 * The static ReadFullLevel.glassSoundState is shared between spheres: it goes from 0 to 1 when
 * glass is hit, to 2 when one sphere claims the glass sound, and back to 0 when that sound ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SpearCollisionScript : MonoBehaviour {
	float radius, Xpos, Ypos, angle;
	private float power = 50;
	List<Transform> listGlassObj = new List<Transform>();
	// Use this for initialization
	void Start () {
	
		radius = transform.GetComponent<SphereCollider>().radius;
		// A radius above 2.5 is replaced by 0 for the explosion force.
		if(radius > 2.5f)
			radius = 0;
		listGlassObj.Clear ();
		StartCoroutine(DestroySphere());
	}
IEnumerator DestroySphere(){
	yield return new WaitForSeconds(0.1f);
		// With more than 5 pieces, only every fourth one (indices 0, 4, 8 and so on) spawns a
		// break particle, and all pieces are destroyed. The list is skipped if its first entry is
		// already gone.
		if(listGlassObj.Count > 5 )
		{
			if ( listGlassObj[0])
			{
				for(int i=0 ; i<listGlassObj.Count ; i++)
				{
					if(i%4==0)
					{
						if (listGlassObj[i])
						{
							Transform particle=InstantiatePoolObject.SpawnPoolObject("GlassBreak");
							particle.position=listGlassObj[i].position;
							particle.eulerAngles=new Vector3(270,0,0);
							particle.parent=transform.root;
							particle.gameObject.AddComponent<AutoDestroyScript>().DestoryGameObject(3,null);
							Destroy(listGlassObj[i].gameObject);

						}
					}
					else
					{
						if (listGlassObj[i])
						{
							Destroy(listGlassObj[i].gameObject);
						}
					}
				}
			}
		}
		else if(listGlassObj.Count > 0)
		{
			if ( listGlassObj[0])
			{
				for(int i=0 ; i<listGlassObj.Count ; i++)
				{
					if (listGlassObj[i])
						{
					Transform particle=InstantiatePoolObject.SpawnPoolObject("GlassBreak");
					particle.position=listGlassObj[i].position;
					particle.eulerAngles=new Vector3(270,0,0);
					particle.parent=transform.root;
					particle.gameObject.AddComponent<AutoDestroyScript>().DestoryGameObject(3,null);
						Destroy(listGlassObj[i].gameObject);
						}
				}
			}
		}

		
		
		collider.enabled = false;
		if (transform.parent.name.Contains ("Detonator")||transform.parent.name.Contains ("Explosion"))	
		{
			if (Constants.SOUND_STATUS == 0) 
			{
					float randomValue = Random.Range (0, 3f);
					// Only the sphere that finds state 1 gets the glass sound. Half the time this
					// is the combined clip; otherwise it is a blast plus a separate glass clip, so
					// a roll of 1.8 plays the first blast and the glass clip. Other spheres pick
					// one of three blasts with equal chance.
					if (ReadFullLevel.glassSoundState == 1f) {
						ReadFullLevel.glassSoundState = 2;
						if (randomValue < 1.5f) {
							audio.clip = a_blastwithglassbreak;
							audio.Play ();
						} else {
							if (randomValue < 2f) {
								audio.clip = a_blast1;
								audio.Play ();
							} else if (randomValue < 2.5f) {
								audio.clip = a_blast2;
								audio.Play ();
							} else {
								audio.clip = a_blast3;
								audio.Play ();
							}
							transform.root.GetComponent<ReadFullLevel> ().PlaySoundWithDelay (a_glassbreak, 0f);
						}
				} else {
					if (randomValue < 1) {
						audio.clip = a_blast1;
						audio.Play ();
					} else if (randomValue < 2) {
						audio.clip = a_blast2;
						audio.Play ();
					} else {
						audio.clip = a_blast3;
						audio.Play ();
					}
				}
					// The state returns to 0 only after the chosen clip has played, so a sphere
					// finishing meanwhile plays a plain blast.
					yield return new WaitForSeconds (audio.clip.length);
					ReadFullLevel.glassSoundState = 0;
				
			}
		}
	Destroy (gameObject);
	}

	public AudioClip a_blast1;
	public AudioClip a_blast2;
	public AudioClip a_blast3;
	public AudioClip a_glassbreak;
	public AudioClip a_blastwithglassbreak;
	void OnTriggerEnter(Collider c) {
        if (c.tag.Contains("Rope") && Constants.GameMode != 5)
        {
			
			Destroy(c.gameObject);
			// Outside game mode 5, a rope piece is destroyed and its rope is released with an
			// empty tag, so no arrow-specific counters change.
			c.transform.parent.GetComponent<RopeParentScript>().CallDestroyRope(string.Empty);
		}
		
		// Anchors, the innocent boy, balloons, arrows, zombies and zeppelin parts are left
		// untouched by the blast.
		if(c.name != "Anchor" && c.name != "InnocentBoy" && !c.name.Contains("Balloon") &&!c.name.Contains ("Arrow") && c.tag != "Zombie" && !c.name.Contains("Zeppelin"))
		{
			if (c.name == "Dynamite") {
				c.GetComponent<DynamiteScript>().BlastDynamite(0.2f);
			}
			else if(c.name.Contains("Glass"))
			{
					if(ReadFullLevel.glassSoundState == 0)
					{
						ReadFullLevel.glassSoundState = 1;
					}
					DailyChallanges_Manager.UpdateDailyChallengeObjectCounter(2,1);
                Achievements_Manager.UpdateAchievementObjectCounter(1,1);
					listGlassObj.Add(c.transform);
				
				
			}
			else if(c.rigidbody && !c.rigidbody.isKinematic)
			{
				c.rigidbody.AddExplosionForce(power, transform.position, radius, 0.0f, ForceMode.Impulse);
			}
		}
	}
	
	
	
	
}
