using UnityEngine;
using System.Collections;

public class AutoDestroyScript : MonoBehaviour {

	/// <summary>
	/// The sound plays only when SOUND_STATUS is 0 and a clip is given, and the object is still
	/// destroyed after the delay either way.
	/// </summary>
	public void DestoryGameObject(float time,AudioClip a_audioclip =null)
	{
		if(Constants.SOUND_STATUS==0 && a_audioclip!=null)
		{
			audio.PlayOneShot(a_audioclip);
		}
		StartCoroutine(Disable1Touch(time));
	}
	
	IEnumerator Disable1Touch(float time) {
		// Real time is used so the countdown still runs when Time.timeScale is zero.
		float pauseEndTime1 = Time.realtimeSinceStartup + time;
		while (Time.realtimeSinceStartup < pauseEndTime1) {
			yield return 0;
		}
		Destroy(gameObject);
	}
}
