/*
 * Opens a Moai head's mouth and sprays acid when it is hit hard enough, scoring 251 for arrows and
 * 151 for anything else, then closes the mouth after two seconds.
 */
using UnityEngine;

public class MoaiScript : MonoBehaviour {
	bool isAnimated;
	ParticleSystem Acid1;
	ParticleSystem Acid2;
	
	void Start () 
	{
		// A mirrored scale or a 180 degree y turn both end as a 180 degree y rotation with x
		// zeroed.
		if(transform.localScale.x == -1 || transform.eulerAngles.y == 180)
		{
			transform.eulerAngles = new Vector3(0, 180, transform.eulerAngles.z);
		}
		Acid1 = transform.FindChild("MoaiAcid").GetComponent<ParticleSystem>();	
	}
	
	void OnCollisionEnter(Collision c)
	{
		// A hit needs more than 0.5 horizontal or 1 vertical relative speed. isAnimated blocks new
		// hits until CloseMoaiMouth resets it.
		if((Mathf.Abs(c.relativeVelocity.x) > 0.5f || Mathf.Abs(c.relativeVelocity.y) > 1) && !isAnimated)
		{
			isAnimated = true;
			GetComponent<tk2dSpriteAnimator>().Play("MoaiAnimation1");
			Acid1.Play();
			if(Constants.SOUND_STATUS == 0)
			{
				audio.Play();
			}
			Invoke("CloseMoaiMouth",2);
			if(c.gameObject.name.Contains("Arrow"))
			{
				ReadFullLevel.UpdateScore(251, true, c.contacts[0].point);
			}
			else
			{
				ReadFullLevel.UpdateScore(151, true, c.contacts[0].point);
			}
		}
	}
	
	void CloseMoaiMouth()
	{
		isAnimated = false;
		Acid1.Stop();
		GetComponent<tk2dSpriteAnimator>().Play("MoaiAnimation2");
	}
}
