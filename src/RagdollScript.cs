/*
 * Runs once when a zombie ragdoll appears after a kill. It plays a kill sound, bumps achievement
 * and daily-challenge counters, fades the body and schedules its removal, decrements the shared
 * zombie counts in Constants and ReadFullLevel, and asks GamePlayCameraScript on the root to
 * finish or fail the level depending on the game mode. A separate path, started through
 * StartPoisonEffect, freezes the root body and breaks the ragdoll's joints one limb at a time. The
 * scoring and level-flow state it reads and changes lives in static fields, so the decrements must
 * come before the end-of-level checks.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RagdollScript : MonoBehaviour {

	/// <summary>
	/// Indices of the first five children still free to receive a poison effect; ReleaseAllJoints
	/// removes each pick so no child is chosen twice.
	/// </summary>
	List<int> childIndex=new List<int>(){0,1,2,3,4};

	public AudioClip a_zombiekill1,a_zombiekill2;
	/// <summary>
	/// Indexed 0 to 5 in balloon mode as pairs chosen by local height: low uses 0 or 1, middle 2 or
	/// 3, high 4 or 5.
	/// </summary>
	public AudioClip[] a_balloonModeSounds;
	void Start () {

		Transform extraKillParticle;
		// Once a bonus has been unlocked below, each later kill shows the extra-kill particle at
		// the zombie's x and y, at z -5.11, parented to the root and removed after two seconds.
		if(Constants.isExtraZombieKillPoints)
		{
			extraKillParticle=InstantiatePoolObject.SpawnPoolObject("ExtraZombieKillParticle");
			extraKillParticle.gameObject.AddComponent<AutoDestroyScript>().DestoryGameObject(2f,null);
            extraKillParticle.position=new Vector3(transform.position.x,transform.position.y,-5.11f);
			extraKillParticle.parent=transform.root;
		}

		// Counted before any mode check; ReadFullLevel.Start resets it for each level.
		Constants.totalKilledZombies++;
		if(Constants.SOUND_STATUS==0)
		{
			// Mode 5 is the balloon mode; every other mode picks one of two kill clips at even
			// odds.
			if(Constants.GameMode != 5)
			{
			if(Random.Range(0f,1f) > 0.5f)
				audio.PlayOneShot(a_zombiekill1);
			else
				audio.PlayOneShot(a_zombiekill2);
			}
			else
			{
				float soundRand= Random.Range(0f,1f);
				// Height bands use local y: 6 or above, 2 up to 6, and below 2. For example y 3.5
				// falls in the middle band and plays clip 2 or 3.
				if(transform.localPosition.y>=6f)
				{
					if(soundRand > 0.5f)
						audio.PlayOneShot(a_balloonModeSounds[4]);
					else
						audio.PlayOneShot(a_balloonModeSounds[5]);
				}
				else if(transform.localPosition.y<6f && transform.localPosition.y>=2f)
				{
					if(soundRand > 0.5f)
						audio.PlayOneShot(a_balloonModeSounds[2]);
					else
						audio.PlayOneShot(a_balloonModeSounds[3]);
				}
				else
					{
						 if(soundRand > 0.5f)
						audio.PlayOneShot(a_balloonModeSounds[0]);
					     else
						audio.PlayOneShot(a_balloonModeSounds[1]);
					}
			}
		}
		Achievements_Manager.UpdateAchievementObjectCounter(15,1);

		// Each call adds one to the counter with that id; every kill adds to ids 1 and 44 and,
		// depending on mode, at most one more.
		DailyChallanges_Manager.UpdateDailyChallengeObjectCounter(1,1);
		DailyChallanges_Manager.UpdateDailyChallengeObjectCounter(44,1);
		if(Constants.GameMode == 5)
		{
			DailyChallanges_Manager.UpdateDailyChallengeObjectCounter(3,1);  //Balloon Poping is Fun!
			DailyChallanges_Manager.UpdateDailyChallengeObjectCounter(34,1);
		}
		else if(Constants.GameMode == 2 && ReadFullLevel.isBowAttached)
			DailyChallanges_Manager.UpdateDailyChallengeObjectCounter(8,1);  //Target Hit By Bow on Ziplining
		else if(Constants.GameMode == 3)
			   DailyChallanges_Manager.UpdateDailyChallengeObjectCounter(15,1);  //Kill Zombie on Top To Bottom Stage

		// The skeleton variant is neither faded nor removed here. Other bodies without a fire
		// particle child get every tk2dSprite child set to 70 percent alpha, and are handed to
		// DestroyZombie after three seconds.
		if(name != "ZombieSkeleton")
		{
				if(transform.FindChild("ZombieFireParticle")==null)
				{				
				foreach(Transform go in transform)
					{
						if(go.GetComponent<tk2dSprite>()!=null)
							go.GetComponent<tk2dSprite>().color=new Color(1f,1f,1f,0.7f);
					}
				}
				Invoke("DestroyZombie",3f);
		}
		
		// Both live counts drop before the checks below, so those checks see the count after this
		// kill.
		Constants.no_of_zombies--;
		Constants.LevelTotalZombies--;
		// In normal mode and mode 4, the last zombie down sets isBowClicked and requests level
		// completion after two seconds.
		if(Constants.GameMode == (int)Constants.GAMEMODE.NORMAL || Constants.GameMode == 4)
		{
			if(Constants.no_of_zombies <= 0)
				{
				 Constants.isBowClicked=true;
				 transform.root.GetComponent<GamePlayCameraScript>().CallLevelCompletedWithDelay(2f);
				}

			// Mode 4 also counts down ReadFullLevel.RemainZombies; when it reaches zero while the
			// level is not yet marked complete, failure is requested after three seconds.
			if(Constants.GameMode == 4)
			{
				ReadFullLevel.RemainZombies--;
				if(ReadFullLevel.RemainZombies<=0 && Constants.isLevelCompleted==false)
					transform.root.GetComponent<GamePlayCameraScript>().CallLevelFailedWithDelay(3f);
             }
		   	   	   			
		}
		else
		{
		  // Outside normal mode and mode 4, kills are also counted in
		  // ReadFullLevel.totalKilledZombie.
		  ReadFullLevel.totalKilledZombie++;
		  if(Constants.GameMode == 5)
		  {
			ReadFullLevel.RemainZombies--;
	  	  	// When every zombie of the level is either killed or gone off screen, the level fails
	  	  	// if any still count as alive and otherwise completes. For example 18 killed plus 2
	  	  	// off screen against a total of 20 ends the level.
	  	  	if(ReadFullLevel.totalKilledZombie + ReadFullLevel.screenOutZombie == ReadFullLevel.LevelTotalZombies)
			{
				if(Constants.no_of_zombies > 0 && Constants.isLevelCompleted==false)
					transform.root.GetComponent<GamePlayCameraScript>().CallLevelFailedWithDelay(3f);
				else if(Constants.isLevelCompleted==false)
					transform.root.GetComponent<GamePlayCameraScript>().CallLevelCompletedWithDelay(3f);
			}
		       else if(Constants.no_of_zombies <= 0)
			   {
				// If the live count reaches zero before the level total is used up, extra kill
				// points are switched on and, the first time only, a bonus help message is shown
				// and remembered in PlayerPrefs.
				Constants.isExtraZombieKillPoints=true;
				if(PlayerPrefs.GetInt("isBalloonModeExtraPointHelp",0) == 0)
				{
				 PlayerPrefs.SetInt("isBalloonModeExtraPointHelp",1);
				 UIManager.UIinstance.ShowMessage(LocaleManager.instance.GetLocaleString("txt_bonusdetails"),"txt_bonusscore",false);
				}
				}
		  }
		  else
		  {
		     // Modes 2 and 3 use the same bonus unlock and the same one-time help key as the
		     // balloon mode.
		     if(Constants.GameMode == 2 || Constants.GameMode == 3)
 		     {
			  if(Constants.no_of_zombies <= 0)
			  {
				 Constants.isExtraZombieKillPoints=true;
				 if(PlayerPrefs.GetInt("isBalloonModeExtraPointHelp",0) == 0)
				 {
					PlayerPrefs.SetInt("isBalloonModeExtraPointHelp",1);
					UIManager.UIinstance.ShowMessage(LocaleManager.instance.GetLocaleString("txt_bonusdetails"),"txt_bonusscore",false);
				}
				}
		     }
		  }

		  // Constants.LevelTotalZombies drops on every kill above; at zero, mode 2 hands the end
		  // check to the ZombieShipScript child, and modes other than 5 request completion after
		  // three seconds.
		  if(Constants.LevelTotalZombies <= 0)
		     {
			if(Constants.GameMode == 2)
			    transform.root.FindChild ("ZombieShip").GetComponent<ZombieShipScript>().CheckForLevelFail(true);
			else if(Constants.GameMode != 5)
  			    transform.root.GetComponent<GamePlayCameraScript>().CallLevelCompletedWithDelay(3f);
	  		}
		}

		// During level 1 help, one zombie left closes the current UI and rebuilds the help after
		// 0.2 seconds; none left just closes it.
		if(Constants.CURRENT_LEVEL == 1 && HelpManager.isShowingHelp)
		{
			if(Constants.no_of_zombies == 1)
			{
				UIManager.UIinstance.OnCloseButtonPressed();
				transform.root.GetComponent<HelpManager>().RecreateHelp(0.2f,"ShowHelpLevel1");
			}
			else if(Constants.no_of_zombies==0)
		      {
		   	   		UIManager.UIinstance.OnCloseButtonPressed();
		      }
		}
		// Refreshes the target counter only after all counts above are updated.
		ReadFullLevel.UpdateTargetText();
		// A Tarzan zombie's death clears the camera shake flag; an ancient king zombie's death
		// adds to challenge counter 40.
		if(name.Contains("Tarzan"))
            GamePlayCameraScript.isShakeCameraPosition=false;
		else if(name.Contains("AncientKingZombie"))
		     DailyChallanges_Manager.UpdateDailyChallengeObjectCounter(40,1);
	}

	/// <summary>
	/// Called by Invoke from Start three seconds after death. Bodies whose parent is tagged
	/// LaserArrow are left in place; others spawn a pooled puff at the body's x and y, at z -5.1,
	/// removed after two seconds, and the ragdoll is destroyed.
	/// </summary>
	void DestroyZombie()
	{
		if(transform.parent.tag != "LaserArrow")
		   {
			Transform puff=InstantiatePoolObject.SpawnPoolObject("ZombiePuff");
		   	puff.position=new Vector3(transform.position.x,transform.position.y,-5.1f);
			puff.gameObject.AddComponent<AutoDestroyScript>().DestoryGameObject(2f,null);
			Destroy(gameObject);
		   }
	}
	/// <summary>
	/// Makes the root rigidbody kinematic so it stops moving, then starts the timed joint release.
	/// </summary>
	public void StartPoisonEffect()
	{
		rigidbody.isKinematic=true;
		StartCoroutine(ReleaseAllJoints());
	}

	IEnumerator ReleaseAllJoints()
	{
		// Attaches one pooled RagdollPoison effect per child except one, each to a distinct random
		// child among indices 0 to 4, placed just in front at local z -0.01.
		for(int i=0;i<transform.childCount-1;i++)
		{
			Transform ragdollPoison=InstantiatePoolObject.PoolObject.Spawn(InstantiatePoolObject.PoolObject.prefabs["RagdollPoison"]);
			int randomChild=childIndex[Random.Range(0,childIndex.Count)];
			ragdollPoison.parent=transform.GetChild(randomChild);
			ragdollPoison.localPosition=new Vector3(0f,0f,-0.01f);
			childIndex.Remove(randomChild);
		}							
		// Joints are then removed in a fixed order, head, hands, chest, then legs, half a second
		// apart; each freed part gets a random z spin from -30 up to 29, since integer
		// Random.Range excludes its upper bound.
		Destroy(transform.FindChild("Head").GetComponent<CharacterJoint>());
		transform.FindChild("Head").rigidbody.angularVelocity=new Vector3(0f,0f,Random.Range(-30,30));
		yield return new WaitForSeconds(.5f);
		Destroy(transform.FindChild("L_Hand").GetComponent<CharacterJoint>());
		transform.FindChild("L_Hand").rigidbody.angularVelocity=new Vector3(0f,0f,Random.Range(-30,30));
		yield return new WaitForSeconds(.5f);
		Destroy(transform.FindChild("R_Hand").GetComponent<CharacterJoint>());
		transform.FindChild("R_Hand").rigidbody.angularVelocity=new Vector3(0f,0f,Random.Range(-30,30));
		yield return new WaitForSeconds(.5f);
		Destroy(transform.FindChild("Chest").GetComponent<CharacterJoint>());
		transform.FindChild("Chest").rigidbody.angularVelocity=new Vector3(0f,0f,Random.Range(-30,30));
		// The detached chest also gets a box collider.
		transform.FindChild("Chest").gameObject.AddComponent<BoxCollider>();
		yield return new WaitForSeconds(.5f);
		// Bridal and Chef ragdolls have a single DownPart in place of two legs, so they lose one
		// joint here instead of two.
		if(!name.Contains("Bridal") && !name.Contains("Chef"))
		{
			Destroy(transform.FindChild("L_Leg").GetComponent<CharacterJoint>());
			transform.FindChild("L_Leg").rigidbody.angularVelocity=new Vector3(0f,0f,Random.Range(-30,30));
			yield return new WaitForSeconds(.5f);
			Destroy(transform.FindChild("R_Leg").GetComponent<CharacterJoint>());
			transform.FindChild("R_Leg").rigidbody.angularVelocity=new Vector3(0f,0f,Random.Range(-30,30));
			yield return new WaitForSeconds(.5f);
		}
		else
		{
			Destroy(transform.FindChild("DownPart").GetComponent<CharacterJoint>());
			transform.FindChild("DownPart").rigidbody.angularVelocity=new Vector3(0f,0f,Random.Range(-30,30));
			yield return new WaitForSeconds(.5f);
		}

	}
}
