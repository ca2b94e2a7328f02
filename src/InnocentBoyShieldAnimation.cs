/*
 * Fades in the shield's cloud sprites and makes the main cloud flash angry whenever a zombie
 * touches the shield. CloudAngerAnimation and CloudCoolDownAnimation are paired through a
 * cancellable Invoke.
 */
using UnityEngine;
using System.Collections;

public class InnocentBoyShieldAnimation : MonoBehaviour 
{
	Transform cloud1;
	
	tk2dSprite eyes;
	
	ParticleSystem thunder;
	
	void Start() 
	{
		cloud1 = transform.FindChild("Cloud-1");
		
		eyes = transform.FindChild("Cloud-3").GetChild(0).GetComponent<tk2dSprite>();
		
		thunder = transform.FindChild("ThunderParticle").GetComponent<ParticleSystem>();
		
		// Fades in each child with Cloud in its name, plus that child's first child if it has one,
		// with each sprite in its own coroutine.
		for (int i=0; i<transform.childCount; i++)
		{
			Transform tr = transform.GetChild(i);
			
			if (tr.name.Contains("Cloud"))
			{
				StartCoroutine(SetAplha(tr.GetComponent<tk2dSprite>()));
				
				if (tr.childCount > 0)
				{
					StartCoroutine(SetAplha(tr.GetChild(0).GetComponent<tk2dSprite>()));
				}
			}
		}
	}
	
	IEnumerator SetAplha(tk2dSprite cloud)
	{
		float  aplha = 0;
		
		// Alpha rises by 0.05 about every 0.01 s, so a fade takes about twenty steps.
		while (aplha < 1)
		{
			aplha +=0.05f;
			
			cloud.color = new Color(1,1,1,aplha);
			
			yield return new WaitForSeconds(0.01f);
		}
	}
	
	void OnTriggerEnter(Collider c)
	{
		if (c.name.Contains("Zombie"))
		{
			CloudAngerAnimation();
		}
	}
	
	public void CloudAngerAnimation()
	{
		thunder.Play();
		
		if (Constants.SOUND_STATUS == 0)
		{
			audio.Play();
		}
		
		eyes.spriteId = eyes.GetSpriteIdByName("Face-with-CloseEyes");
		
		iTween.ScaleTo(cloud1.gameObject, iTween.Hash("x",1.25f, "time",0.5f, "easetype",
                    "linear"));
		
		// Cancelling before rescheduling restarts the half-second window, so repeated zombie
		// touches keep the cloud angry until 0.5 s after the last one.
		CancelInvoke("CloudCoolDownAnimation");
		Invoke("CloudCoolDownAnimation",0.5f);
	}
	
	void CloudCoolDownAnimation()
	{
		eyes.spriteId = eyes.GetSpriteIdByName("Face-with-Eyes");
		
		// The cloud returns to its normal x scale faster than it grew: 0.2 s against 0.5 s.
		iTween.ScaleTo(cloud1.gameObject, iTween.Hash("x",1f, "time",0.2f, "easetype",
                    "linear"));
	}
}
