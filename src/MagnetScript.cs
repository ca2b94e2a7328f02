/*
 * Starts a magnet's repeating animation and ring sound, and scores 187 for anything whose name
 * contains Arrow entering its trigger.
 */
using UnityEngine;

public class MagnetScript : MonoBehaviour {
	public static string hitDirection = null;
	
	float angle, velocityX, velocityY;
	
	void Start () 
	{
		// Clears the saved keys Arrow0 through Arrow19 each time a magnet starts.
		for(int i=0; i<20;i++)
		{
			PlayerPrefs.DeleteKey("Arrow"+i);
		}
		transform.localScale = Vector3.one;
		// Integer Random.Range excludes its maximum, so the first play comes after 1 second and
		// the repeat interval is 2 to 5 seconds.
		InvokeRepeating("PlayAnimation", Random.Range(1,2), Random.Range(2,6));
		if(Constants.SOUND_STATUS == 0)
		{
			transform.FindChild("MagnetRings").GetComponent<AudioSource>().Play();
		}
	}
	
	void PlayAnimation()
	{
		transform.GetComponent<tk2dSpriteAnimator>().Play();
	}
	
	void OnTriggerEnter(Collider c)
	{
		if(c.name.Contains("Arrow"))
		{
			ReadFullLevel.UpdateScore(187, true, c.transform.position);
		}
		
	}
}
