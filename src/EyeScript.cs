/*
 * Runs a switch eye that blinks, looks around and toggles every door in the scene. Start launches
 * two looping coroutines: one blinks between the "switch-off" and "switch-eye" sprites at random
 * intervals, and the other turns the child eye to a random angle every 2 s. While the door is
 * closed, Update points the eye at followingArrow. An Arrow-tagged collision ending, or a "Sphere"
 * entering the trigger, calls OpenDoor or CloseDoor on every "Door"-tagged DoorScript. Opening
 * stops both coroutines and closing restarts them.
 */
using UnityEngine;
using System.Collections;

public class EyeScript : MonoBehaviour {

	/// <summary>
	/// Static, so every EyeScript shares one door state; Start resets it so a reloaded level begins
	/// closed.
	/// </summary>
	public static bool isDoorOpen = false;
	private tk2dSprite eyeParentSprite;
	private MeshRenderer eyeChildRenderer;
	public static Transform followingArrow;
	private float diffX, diffY, angle;

	void Start () {
		isDoorOpen = false;
		eyeParentSprite = transform.GetComponent<tk2dSprite>();
		eyeChildRenderer = transform.FindChild("SwitchEye").GetComponent<MeshRenderer>();
		StartCoroutine("EyeAnimation1");
		StartCoroutine("EyeAnimation2");
	}

	IEnumerator EyeAnimation1()
	{
		while(true)
		{
			eyeChildRenderer.enabled = false;
			eyeParentSprite.spriteId = eyeParentSprite.GetSpriteIdByName("switch-off");

			// The eye reappears after 0.1 s only while the door is closed.
			if(!isDoorOpen)
			{
				yield return new WaitForSeconds(0.1f);
				eyeChildRenderer.enabled = true;
				eyeParentSprite.spriteId = eyeParentSprite.GetSpriteIdByName("switch-eye");
			}

			yield return new WaitForSeconds(Random.Range(0.5f, 5.0f));
		}
	}

	IEnumerator EyeAnimation2()
	{
		while(true)
		{
			eyeChildRenderer.transform.eulerAngles = new Vector3(0, 
				0, 
				Random.Range(-90, 90));
			yield return new WaitForSeconds(2.0f);
		}
	}

	void Update()
	{
		if(followingArrow != null && followingArrow.rigidbody && !isDoorOpen)
		{
			diffX = eyeChildRenderer.transform.position.x - followingArrow.position.x;
			diffY = eyeChildRenderer.transform.position.y - followingArrow.position.y;
			// Example: an arrow straight below the eye gives diff (0, +d), Atan2 90°, z 0; an
			// arrow to its right gives (-d, 0), 180°, z 90.
			angle = Mathf.Atan2(diffY, diffX) * Mathf.Rad2Deg;
			eyeChildRenderer.transform.eulerAngles = new Vector3(0, 
				0, 
				angle - 90);
		}
	}

	void OnCollisionExit(Collision c)
	{
		if(c.gameObject.tag.Contains("Arrow"))
		{
			if(!isDoorOpen)
			{
				PlaySound(1);
				OpenDoor();
			}
			else
			{
				PlaySound(1);
				CloseDoor();
			}

			// An exit carries no contact points, so the popup goes at the eye.
			ReadFullLevel.UpdateScore(333, true, transform.position);
		}
		else
			ReadFullLevel.UpdateScore(293, true, transform.position);
	}

	void OnTriggerEnter(Collider c)
	{
		// In game mode 5 the trigger never toggles the doors.
		if(Constants.GameMode != 5)
		{
			if(c.transform.name == "Sphere" && !isDoorOpen)
			{
				OpenDoor();
			}
			else if(c.transform.name == "Sphere" && isDoorOpen)
			{
				CloseDoor();
			}
		}
	}

	private void OpenDoor()
	{
		isDoorOpen = true;
		eyeChildRenderer.enabled = false;
		// Stopping by name only affects coroutines started by name, which is how Start and
		// CloseDoor start them.
		StopCoroutine("EyeAnimation1");
		StopCoroutine("EyeAnimation2");
		eyeParentSprite.spriteId = eyeParentSprite.GetSpriteIdByName("switch-off");

		GameObject[] doors = GameObject.FindGameObjectsWithTag("Door");
		foreach(GameObject door in doors)
		{
			// Every "Door"-tagged object must carry a DoorScript.
			door.GetComponent<DoorScript>().OpenDoor();
		}
	}

	private void CloseDoor()
	{
		isDoorOpen = false;
		eyeChildRenderer.enabled = true;
		StartCoroutine("EyeAnimation1");
		StartCoroutine("EyeAnimation2");
		eyeParentSprite.spriteId = eyeParentSprite.GetSpriteIdByName("switch-eye");

		GameObject[] doors = GameObject.FindGameObjectsWithTag("Door");
		foreach(GameObject door in doors)
		{
			door.GetComponent<DoorScript>().CloseDoor();
		}
	}

	private void PlaySound(int Sound)
	{
		// Stopping first makes a repeated hit restart the clip from its beginning.
		if(Constants.SOUND_STATUS == 0)
		{
			audio.Stop();
			audio.Play();
		}
	}
}
