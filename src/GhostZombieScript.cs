/*
 * A ghost zombie that takes spawn spots from its sibling objects, then loops between hovering at
 * one spot, vanishing and reappearing at a random spot until an arrow kills it. Start gathers the
 * spots and starts the cycle. DisableGhostZombie and EnableGhostZombie start each other by name,
 * which lets DestroyGhost stop both by name. An arrow-tip hit scores, plays the death, and after a
 * delay lowers the shared zombie counts in Constants, which can complete the level.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GhostZombieScript : MonoBehaviour 
{
	/// <summary>
	/// Filled once in Start. Later code indexes 0 to 4, so at least five spots must be collected.
	/// </summary>
	List<Vector3> ZombiePositions = null;
	
	Transform Chest;
	
	tk2dSpriteAnimator ghostAnimation;
	
	bool isZombieDied;
	
	/// <summary>
	/// Each drawn value v selects ZombiePositions[v - 1], so the values 1 to 5 map to indices 0 to
	/// 4.
	/// </summary>
	int[] randomValues = new int[] {1,2,3,4,5};
	
	/// <summary>
	/// Needs at least three clips: DestroyGhost picks index 0 or 1 for the death, and PlaySound
	/// uses index 2 when the ghost reappears.
	/// </summary>
	public AudioClip[] a_ghost = new AudioClip[0];
	
	void Start () 
	{
		ZombiePositions = new List<Vector3>();
		
		// Takes every child of the parent except the last, so six children give five spots.
		for (int i=0; i<(transform.parent.childCount -1); i++)
		{
			Vector3 pos = transform.parent.GetChild(i).position;
			
			ZombiePositions.Add(pos);
		}
		
		GameObject spotsParent = transform.parent.gameObject;
		
		// Destroying a parent also destroys its children, so the ghost is moved under the root
		// before the spot holder is removed.
		transform.parent = transform.root;
		
		Destroy(spotsParent);
		
		ghostAnimation = GetComponent<tk2dSpriteAnimator>();
		
		Chest = transform.FindChild("Chest");
		
		// The integer overload of Random.Range excludes its maximum, so this picks index 0 to 4.
		transform.position = ZombiePositions[Random.Range(0,5)];
		
		// Bobs the ghost down 0.3 units and back, one second each way, until iTween.Stop ends it.
		iTween.MoveTo(gameObject, iTween.Hash("y",transform.position.y - 0.3f, "time", 1f, "easetype", "linear", "looptype", "pingpong"));
		
		StartCoroutine("DisableGhostZombie");
	}
	
	IEnumerator DisableGhostZombie()
	{
		// Each visible phase lasts 3 to 3.5 seconds. The 0.333 s wait after it lets the exit
		// animation play before the ghost is hidden.
		yield return new WaitForSeconds(Random.Range(3f,3.5f));
		
		iTween.Stop(gameObject);
		
		ghostAnimation.Play("GhostZombieRightMovement");
		
		yield return new WaitForSeconds(0.333f);
		
		// The body and chest colliders are switched off with the sprite, so arrows pass through
		// while the ghost is hidden.
		renderer.enabled = false;
		
		collider.enabled = false;
		
		Chest.collider.enabled = false;
		
		StartCoroutine("EnableGhostZombie");
	}
	
	IEnumerator EnableGhostZombie()
	{
		yield return new WaitForSeconds(Random.Range(1f,2.5f));
		
		PlaySound(1);
		
		// Picks a new spot independently of the last one, so the ghost can reappear where it
		// vanished.
		switch(randomValues[Random.Range(0,randomValues.Length)])
		{
			case 1: transform.position = ZombiePositions[0]; break;
			case 2: transform.position = ZombiePositions[1]; break;
			case 3: transform.position = ZombiePositions[2]; break;
			case 4: transform.position = ZombiePositions[3]; break;
			case 5: transform.position = ZombiePositions[4]; break;
		}
		
		renderer.enabled = true;
		
		ghostAnimation.Play("GhostZombieLeftMovement");
		
		collider.enabled = true;
		
		Chest.collider.enabled = true;
		
		yield return new WaitForSeconds(0.66667f);
		
		iTween.MoveTo(gameObject, iTween.Hash("y",transform.position.y - 0.3f, "time", 1f, "easetype", "linear", "looptype", "pingpong"));
		
		ghostAnimation.Play("GhostZombieAnimation");
		
		StartCoroutine("DisableGhostZombie");
	}
	
	void OnTriggerEnter(Collider c)
	{
		// isZombieDied makes sure only the first arrow tip scores and starts the death.
		if (c.gameObject.name == "ArrowTip" && !isZombieDied)
		{
			if (c.transform.parent.tag == "BombArrow")
			{
				isZombieDied = true;
				
				// Example: an arrow whose arrowScore is 50 awards 1050 points, with a popup at the
				// ghost's position.
				ReadFullLevel.UpdateScore(1000 + c.transform.parent.GetComponent<ArrowScript>().arrowScore, true, transform.position);
				
				StartCoroutine("DestroyGhost");
			}
			else if (c.transform.parent.GetComponent<ArrowScript>())
			{
				isZombieDied = true;
				
				ReadFullLevel.UpdateScore(1000 + c.transform.parent.GetComponent<ArrowScript>().arrowScore, true, transform.position);
				
				StartCoroutine("DestroyGhost");
			}
		}
	}
	
	public IEnumerator DestroyGhost()
	{
		// Both cycle coroutines are stopped so neither can move, hide or re-enable the dying
		// ghost.
		StopCoroutine("DisableGhostZombie");
		
		StopCoroutine("EnableGhostZombie");
		
		ghostAnimation.Play("GhostZombieDeath");
		
		Achievements_Manager.UpdateAchievementObjectCounter(3,1);
				
		Transform particle = InstantiatePoolObject.SpawnPoolObject("GhostDieParticle");
		
		particle.position = transform.position;
		
		particle.parent = transform.root;
		
		particle.gameObject.AddComponent<AutoDestroyScript>().DestoryGameObject(2,a_ghost[UnityEngine.Random.Range(0,2)]);
		
		particle = null;

		yield return new WaitForSeconds(0.75f);
		
		// The counters drop only after the 0.75 s death animation, so the level cannot complete
		// while the death is still showing.
		Constants.no_of_zombies --;
		
		Constants.LevelTotalZombies --;
		
		ReadFullLevel.UpdateTargetText();
		
		// Level completion is triggered here only in NORMAL mode, after the last zombie, with a
		// 2-second delay.
		if (Constants.no_of_zombies <=0 && Constants.GameMode == (int)Constants.GAMEMODE.NORMAL)
		{
			transform.root.GetComponent<GamePlayCameraScript>().CallLevelCompletedWithDelay(2);
		}
		
		Destroy(gameObject);
	}
	
	void PlaySound(int soundId)
	{
		// Sound plays only when SOUND_STATUS is 0.
		if (Constants.SOUND_STATUS == 0)
		{
			if (soundId == 1)
			{
				audio.PlayOneShot(a_ghost[2]);
			}
		}
	}
}
