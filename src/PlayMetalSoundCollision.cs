/*
 * Reacts to collisions: arrow-tagged hits play this object's audio if sound is on and the source
 * is idle, while Ton10 or Ton20 score 33 on other fast hits.
 */
using UnityEngine;

public class PlayMetalSoundCollision : MonoBehaviour {

	void OnCollisionEnter(Collision c)
	{
		if(c.gameObject.tag.Contains("Arrow"))
		{
			if(audio.isPlaying==false && Constants.SOUND_STATUS==0)
			{
				audio.Play();	
			}
		}
		else if(name=="Ton10" || name=="Ton20")
		   {
				if(c.relativeVelocity.x>0.5f || c.relativeVelocity.y>0.5f)
				{
					ReadFullLevel.UpdateScore(33,true,c.transform.position);
				}
         }

	}

}
