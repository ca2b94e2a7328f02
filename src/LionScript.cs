/*
 * Drives a lion that breathes fire in an endless cycle. PlayAnimation starts the flame and enables
 * the damage collider, then hands off to StopAnimation, which reverses those steps and starts
 * PlayAnimation again. Arrows touching the lion while the flame is on score points; otherwise an
 * arrow tip sticks.
 */
using UnityEngine;
using System.Collections;
public class LionScript : MonoBehaviour {
	ParticleSystem FireParticle1;
	CapsuleCollider lionCollider;
	bool isMultipleLionFire;
	public AudioClip a_arrowfire;
	// Use this for initialization
	void Start () 
	{
		if(transform.eulerAngles.y >= 180) // for lion facing right
		{
			Transform Stand = transform.FindChild("LionStand");
			Stand.position = new Vector3(Stand.position.x, Stand.position.y, -4.99f);
			Stand = transform.FindChild("LionHair");
			Stand.position = new Vector3(Stand.position.x, Stand.position.y, -5f);
		}
		
		if(transform.eulerAngles.x >= 0.9f)// if Lion having multiple fires, x angle of lion is 90
		{
			isMultipleLionFire = true;
		}
		// The x tilt only serves as the multiple-fire flag read above, so it is cleared before the
		// lion is shown.
		transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, transform.eulerAngles.z);
		Transform LionFlame = transform.FindChild("LionFlame");
		FireParticle1 = LionFlame.GetComponent<ParticleSystem>(); 
		FireParticle1.Stop();
		lionCollider = transform.FindChild("BlankCollider").GetComponent<CapsuleCollider>();
		// The flame and collider start off, and the cycle turns them on together.
		lionCollider.enabled = false;
		StartCoroutine("PlayAnimation");
	}
	
	IEnumerator PlayAnimation()
	{
		// A lone lion waits a random 1 to 3 seconds, while multiple-fire lions wait a fixed 3
		// seconds so they stay in step.
		if(!isMultipleLionFire)
		{
			yield return new WaitForSeconds(Random.Range(1f,3f));
		}
		else
		{
			yield return new WaitForSeconds(3); // lion flame animation
		}
		// The flame sound plays only when SOUND_STATUS is 0 and the level is not 14.
		if(Constants.SOUND_STATUS == 0 && Constants.CURRENT_LEVEL!=14)
		{
			FireParticle1.audio.Play();
		}
		GetComponent<tk2dSpriteAnimator>().Play("LionAnimation1");
		yield return new WaitForSeconds(0.2f);
		FireParticle1.Play();
		lionCollider.enabled = true;
		StartCoroutine("StopAnimation");
	}
	
	IEnumerator StopAnimation()
	{
		if(!isMultipleLionFire)
		{
			yield return new WaitForSeconds(Random.Range(1f,3f));
		}
		else
		{
			yield return new WaitForSeconds(3); // lion flame animation
		}
		FireParticle1.audio.Stop();
		FireParticle1.Stop();
		GetComponent<tk2dSpriteAnimator>().Play("LionAnimation2");
		yield return new WaitForSeconds(0.2f);
		lionCollider.enabled = false;
		StartCoroutine("PlayAnimation");
	}
	
	void OnTriggerEnter(Collider c)
	{
		// Scoring needs the collider enabled, which holds only while the flame is on. Laser arrows
		// are excluded in both branches.
		if(c.gameObject.name.Contains("Arrow") && c.transform.parent.tag != "LaserArrow" && lionCollider.enabled)
		{
			ReadFullLevel.UpdateScore(63, true, c.transform.position);
			// Only the tip destroys the arrow, after FocusBow is called on its ArrowScript; other
			// arrow parts just score.
			if(c.gameObject.name == "ArrowTip")
			{
				c.transform.parent.GetComponent<ArrowScript>().FocusBow();
				Destroy (c.transform.parent.gameObject);
			}
		}
		else if(c.gameObject.name == "ArrowTip" && c.transform.parent.tag != "LaserArrow")
		{
			c.transform.parent.GetComponent<ArrowScript>().StuckArrow(false);
		}	
	}

	void SetBooleanValue()
	{}
}
