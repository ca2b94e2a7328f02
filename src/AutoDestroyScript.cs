/*
 * Optionally plays a clip once when SOUND_STATUS is 0, then destroys the GameObject after a delay
 * in real time, so Time.timeScale does not stretch it.
 */
using UnityEngine;
using System.Collections;

public class AutoDestroyScript : MonoBehaviour {

	public void DestoryGameObject(float time,AudioClip a_audioclip =null)
	{
		if(Constants.SOUND_STATUS==0 && a_audioclip!=null)
		{
			audio.PlayOneShot(a_audioclip);
		}
		StartCoroutine(DestroyAfter(time));
	}
	
	IEnumerator DestroyAfter(float time) {
		float destroyTime = Time.realtimeSinceStartup + time;
		while (Time.realtimeSinceStartup < destroyTime) {
			yield return 0;
		}
		Destroy(gameObject);
	}
}
