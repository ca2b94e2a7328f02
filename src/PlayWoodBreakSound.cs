/*
 * When created with sound on, plays one of two clips picked at random, waits for its length, then
 * plays the third clip.
 */
using UnityEngine;
using System.Collections;

public class PlayWoodBreakSound : MonoBehaviour {

	public AudioClip a_sound1;
	public AudioClip a_sound2;
	public AudioClip a_sound3;
	// Use this for initialization
	IEnumerator Start () {
		if(Constants.SOUND_STATUS==0)
		{
		if(UnityEngine.Random.Range(0.1f,1f) > 0.5f)
		   audio.clip=a_sound1;
		else
		   audio.clip=a_sound2;
		
		audio.Play();
		yield return new WaitForSeconds(audio.clip.length);
		audio.clip=a_sound3;		
		audio.Play();
		}
	}
}
