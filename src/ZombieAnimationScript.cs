/*
 * Drives a zombie sprite's idle animation, choosing its clips, sounds and extra effects by a
 * keyword its object name contains. Start waits half a second, sets up the type, then schedules
 * PlayBreathingAnimation. Each finished sprite clip calls StartAnotherAnimation, which either
 * schedules another breath or starts PlayRandomAnimation, so a few breaths alternate with one
 * random special clip; no_of_breath and RandomValueForAnimation carry that count between
 * callbacks. The ancient king type runs CreateShield in a self-restarting loop instead. A static
 * flag on ReadFullLevel stops the strong zombie sound from overlapping between zombies.
 */
using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// Zombie animation script.
/// </summary>
public class ZombieAnimationScript : MonoBehaviour
{	
	/// <summary>
	/// The heart1.
	/// </summary>
	Transform Heart1;
	/// <summary>
	/// The heart2.
	/// </summary>
	Transform Heart2;
	/// <summary>
	/// The zombie head.
	/// </summary>
	GameObject ZombieHead;
	/// <summary>
	/// The zombie animated sprite.
	/// </summary>
	tk2dSpriteAnimator ZombieAnimatedSprite;
	/// <summary>
	/// The tarzan smoke animated sprite.
	/// </summary>
	tk2dSpriteAnimator TarzanSmokeAnimatedSprite;
	/// <summary>
	/// The h1 sprite.
	/// </summary>
	tk2dSprite h1Sprite;
	/// <summary>
	/// The h2 sprite.
	/// </summary>
	tk2dSprite h2Sprite;
	/// <summary>
	/// The name of the animation.
	/// </summary>
	string[] animationNames;
	/// <summary>
	/// Type of the zombie.
	/// </summary>
	string zombieType;
	/// <summary>
	/// The no_of_breath.
	/// </summary>
	int no_of_breath;
	/// <summary>
	/// The random value for animation.
	/// </summary>
	int RandomValueForAnimation;
	/// <summary>
	/// The is shield active.
	/// </summary>
	bool isShieldActive;
	/// <summary>
	/// The strongzombie sound.
	/// </summary>
	AudioClip a_strongzombie;
	/// <summary>
	/// The camera shake sound.
	/// </summary>
	AudioClip a_camerashake;
	/// <summary>
	/// The anciient king stick sound.
	/// </summary>
	AudioClip a_ancientkingstick;
	/// <summary>
	/// The zombie renderer.
	/// </summary>
	Renderer zombieRenderer;
	/// <summary>
	/// Whether this zombie set the shared strong sound flag that its reset has not yet cleared.
	/// </summary>
	bool isStrongSoundOwner;
	/// <summary>
	/// Starts this instance.
	/// </summary>
	IEnumerator Start ()
	{
		//Perform zombie initializations
		yield return new WaitForSeconds (0.5f);
		// Starting at 1 means the first breathing clip already counts toward
		// RandomValueForAnimation, set at the end of Start.
		no_of_breath = 1;			
		// Names are tested in this order with Contains, so a name matching several keywords takes
		// the first branch; an object named exactly Angel reaches yield break and gets no
		// animation.
		if(name.Contains("Bridal"))
		{
			ZombieAnimatedSprite=GetComponent<tk2dSpriteAnimator>();
			animationNames=new string[]{"BridalHanging"};
			zombieType="Bridal";
		}
		else if(name.Contains("Cheerleader"))
		{
			// Hides every child renderer except the animated body and the two heart sprites.
			foreach(Transform t in transform)
			{
				if(t.name!="ZombieAnimations" && !t.name.Contains("Heart"))
					t.renderer.enabled=false;				
			}			
			ZombieAnimatedSprite=transform.FindChild("ZombieAnimations").GetComponent<tk2dSpriteAnimator>();
			Heart1=transform.FindChild("Heart1");
			Heart2=transform.FindChild("Heart2");
			h1Sprite=Heart1.GetComponent<tk2dSprite>();
			h2Sprite=Heart2.GetComponent<tk2dSprite>();
			// The kissing clip also drives the heart sprites, which is why Heart1, Heart2 and
			// their sprites are cached above.
			animationNames=new string[]{"CheerleaderDancing","CheerleaderKissing"};
			zombieType="Cheerleader";
		}
		else if(name.Contains("Tarzan"))
		{
			a_strongzombie=(AudioClip)Resources.Load("Sounds/GamePlay/StrongZombie/Jump");	
			a_camerashake=(AudioClip)Resources.Load("Sounds/GamePlay/StrongZombie/CameraShake");	
			zombieType="TarzanZombie";
			TarzanSmokeAnimatedSprite=transform.FindChild("SmokeAnimation").GetComponent<tk2dSpriteAnimator>();
			// The smoke stays hidden until a jump or chest pound shows it.
			TarzanSmokeAnimatedSprite.renderer.enabled=false;
			ZombieAnimatedSprite=transform.FindChild("ZombieAnimations").GetComponent<tk2dSpriteAnimator>();
			// Jumping is listed twice, so PlayRandomAnimation picks it two times in three and
			// chest pounding one time in three.
			animationNames=new string[]{"TarzanZombieJumping","TarzanZombieChestPounding","TarzanZombieJumping"};
		}
		else if(name.Contains("Muscular"))
		{
			zombieType="MuscularZombie";
			ZombieAnimatedSprite=transform.FindChild("ZombieAnimations").GetComponent<tk2dSpriteAnimator>();
			animationNames=new string[]{"MuscularZombieEyePoping"};
		}
		else if(name.Contains("Boss"))
		{
			zombieType="BossZombie";
			ZombieAnimatedSprite=transform.FindChild("ZombieAnimations").GetComponent<tk2dSpriteAnimator>();
			animationNames=new string[]{"BossTeasing"};
		}
		else if(name.Contains("RichLady"))
		{
			zombieType="LadyZombie";
			ZombieAnimatedSprite=transform.FindChild("ZombieAnimations").GetComponent<tk2dSpriteAnimator>();
			animationNames=new string[]{"RichLadyTeasing"};
		}
		else if(name.Contains("Chef"))
		{
			zombieType="ChefZombie";
			ZombieAnimatedSprite=transform.FindChild("ZombieAnimations").GetComponent<tk2dSpriteAnimator>();
			animationNames=new string[]{"ChefEating"};
		}
		else if(name.Contains("Prisoner"))
		{
			zombieType="PrisonerZombie";
			ZombieAnimatedSprite=transform.FindChild("ZombieAnimations").GetComponent<tk2dSpriteAnimator>();
			animationNames=new string[]{"PrisonerEscaping"};
		}
		else if(name.Contains("AncientKing"))
		{
			a_strongzombie=(AudioClip)Resources.Load("Sounds/GamePlay/StrongZombie/King Shield After");	
			a_ancientkingstick=(AudioClip)Resources.Load("Sounds/GamePlay/StrongZombie/King Shiled Before wood stick down");	
			zombieType="AncientKingZombie";
			ZombieAnimatedSprite=transform.FindChild("ZombieAnimations").GetComponent<tk2dSpriteAnimator>();
			animationNames=new string[]{"AncientKingTeasing"};
			// This starts before zombieRenderer is assigned below. It still works because
			// CreateShield waits 1.2 s before its first PlaySound, and the rest of Start runs in
			// this frame.
			StartCoroutine("CreateShield");
		}
		else if(name.Contains("Tapori"))
		{
			a_strongzombie=(AudioClip)Resources.Load("Sounds/GamePlay/StrongZombie/Belt Zombie");
			a_camerashake=(AudioClip)Resources.Load("Sounds/GamePlay/StrongZombie/CameraShake");	
			zombieType="TaporiZombie";
			ZombieAnimatedSprite=transform.FindChild("ZombieAnimations").GetComponent<tk2dSpriteAnimator>();
			animationNames=new string[]{"TaporiTeasing"};
		}
		else if(name.Contains("Tennis"))
		{
			zombieType="TennisZombie";
			ZombieAnimatedSprite=transform.FindChild("ZombieAnimations").GetComponent<tk2dSpriteAnimator>();
			animationNames=new string[]{"TennisPlayerPlaying"};
		}			
		else if(name!="Angel")
		{
			// Generic zombies hide all children except the animated body.
			foreach(Transform t in transform)
			{
				if(t.name!="ZombieAnimations")
					t.renderer.enabled=false;
			}
			ZombieAnimatedSprite=transform.FindChild("ZombieAnimations").GetComponent<tk2dSpriteAnimator>();
			// A Y rotation above 0.5 degrees selects the face clip. The rotation is then zeroed so
			// the sprite is not drawn turned.
			if(transform.eulerAngles.y>0.5f)
			{
				ZombieHead=transform.FindChild("Head").gameObject;
				ZombieHead.renderer.enabled=false;
				animationNames=new string[]{"ZombieFace"};
				transform.eulerAngles=Vector3.zero;
			}				
			else
				animationNames=new string[]{"ZombieDancing"};
			zombieType="Zombie";
		}
		else
			yield break;
		// The ancient king is not scheduled for breathing; CreateShield drives its animation
		// instead.
		if(!name.Contains("AncientKing")){
			Invoke("PlayBreathingAnimation", UnityEngine.Random.Range (1.5f, 2.5f));
		}
		zombieRenderer = ZombieAnimatedSprite.renderer;
		// Integer Random.Range excludes its upper bound, so this is 1 or 2. With 1, the first
		// breath's completion starts a random animation; with 2, a second breath plays first.
		RandomValueForAnimation=UnityEngine.Random.Range(1,3);
		// Clears any X and Y tilt, keeping only the Z rotation.
		transform.eulerAngles=new Vector3(0,0,transform.eulerAngles.z);
	}
	
	/// <summary>
	/// Plaies the breathing animation.
	/// </summary>
	void PlayBreathingAnimation()
	{
		// Only these five types have a breathing clip. Every other type goes straight to
		// PlayRandomAnimation, so for those types each step StartAnotherAnimation counts is itself
		// a random animation.
		switch (zombieType)
		{
			case "Zombie":
				ZombieAnimatedSprite.Play("ZombieBreathing");
				// Hooking the completion callback keeps the breathing and random animation cycle
				// going.
				ZombieAnimatedSprite.AnimationCompleted=StartAnotherAnimation;
				break;
			case "Cheerleader":
				ZombieAnimatedSprite.Play("CheerleaderBreathing");
				ZombieAnimatedSprite.AnimationCompleted=StartAnotherAnimation;
				break;
			case "Bridal":
				ZombieAnimatedSprite.Play("BridalBreathing");
				ZombieAnimatedSprite.AnimationCompleted=StartAnotherAnimation;
				break;
			case "TarzanZombie":
				ZombieAnimatedSprite.Play("TarzanZombieBreathing");
				ZombieAnimatedSprite.AnimationCompleted=StartAnotherAnimation;
				break;
			case "MuscularZombie":
				ZombieAnimatedSprite.Play("MuscularZombieBreathing");
				ZombieAnimatedSprite.AnimationCompleted=StartAnotherAnimation;
				break;
			default:
				StartCoroutine("PlayRandomAnimation");
				break;
		}
		
	}
	
	/// <summary>
	/// Plaies the random animation.
	/// </summary>
	/// <returns>The random animation.</returns>
	IEnumerator PlayRandomAnimation()
	{
		yield return new WaitForSeconds (UnityEngine.Random.Range (1.5f, 3.0f));
		// Every entry of animationNames has an equal chance, so a repeated entry raises that
		// clip's odds.
		switch(animationNames[UnityEngine.Random.Range(0,animationNames.Length)])
		{
			case "ZombieTeasing":
				ZombieAnimatedSprite.Play("ZombieTeasing");
				break;
			case "ZombieDancing":
				ZombieAnimatedSprite.Play("ZombieDancing");
				break;
			case "ZombieFace":
				// The face clip needs the separate head object shown and its legacy Animation
				// played with the sprite. StartAnotherAnimation hides the head again when the clip
				// ends.
				ZombieHead.renderer.enabled=true;
				ZombieHead.animation.Play();
				ZombieAnimatedSprite.Play("ZombieFace");
				break;
			case "BridalHanging":
				ZombieAnimatedSprite.Play("BridalHanging");
				break;
			case "CheerleaderDancing":
				ZombieAnimatedSprite.Play("CheerleaderDancing");
				break;
			case "CheerleaderKissing":
				// Both hearts are reset to opaque before each kiss because ChangeOpasity leaves
				// them faded out.
				h1Sprite.color=new Color(1,1,1,1);
				h2Sprite.color=new Color(1,1,1,1);
				ZombieAnimatedSprite.Play("CheerleaderKissing");
				Heart1.animation.Play();
				Heart2.animation.Play();
				StartCoroutine("ChangeOpasity");
				break;
			case "MuscularZombieEyePoping":
				ZombieAnimatedSprite.Play("MuscularZombieEyePoping");
				break;
			case "TarzanZombieJumping":
				// Only an on-screen zombie jumps. An off-screen one starts a fresh
				// PlayRandomAnimation, which waits and rolls again.
				if(zombieRenderer.isVisible)
				{
					// On levels up to 24 the jump is delayed a further 2.5 to 4 s.
					if( Constants.CURRENT_LEVEL <= 24){
						yield return new WaitForSeconds (UnityEngine.Random.Range (2.5f, 4.0f));
					}
					// Physics is suspended during the jump and restored after the shake.
					rigidbody.isKinematic=true;
					ZombieAnimatedSprite.Play("TarzanZombieJumping");
					yield return new WaitForSeconds(0.2f);
					animation.Play();
					yield return new WaitForSeconds(0.65f);
					// Smoke and sound land 0.85 s after the clip starts: 0.2 s plus 0.65 s.
					TarzanSmokeAnimatedSprite.renderer.enabled=true;
					TarzanSmokeAnimatedSprite.Play("JumpSmoke");
					PlaySound();
					// Besides the strong zombie sound from PlaySound, the camera shake clip plays
					// through the UI camera's audio source, cutting off whatever it was playing.
					if(Constants.SOUND_STATUS==0)
					{
						UIManager.UIinstance.UICamera.audio.Stop();
						UIManager.UIinstance.UICamera.audio.PlayOneShot(a_camerashake);	
					}
					GamePlayCameraScript.isShakeCameraPosition=true;
					foreach(GameObject bow in GameObject.FindGameObjectsWithTag("Bow"))
					{
						// In GameMode 2 the bows shake only in rotation, not in position.
						if(Constants.GameMode!=2)
							iTween.ShakePosition(bow, iTween.Hash("x", 0.5f, "y", 0.5f, "time", 0.5f));
						iTween.ShakeRotation(bow, iTween.Hash("z", 180f, "time", 0.5f));
					}
					iTween.ShakePosition(Camera.main.gameObject, iTween.Hash("x", 0.5f, "y", 0.5f, "time", 0.5f));
					// 0.51 s outlasts the 0.5 s iTween shakes, so the shake flag and physics come
					// back only after those shakes end.
					yield return new WaitForSeconds(0.51f);
					GamePlayCameraScript.isShakeCameraPosition=false;
					rigidbody.isKinematic=false;
					TarzanSmokeAnimatedSprite.renderer.enabled=false;
				}
				else
				{
					StartCoroutine("PlayRandomAnimation");
				}
				break;
			case "TarzanZombieChestPounding":
				ZombieAnimatedSprite.Play("TarzanZombieChestPounding");
				yield return new WaitForSeconds(0.5f);
				TarzanSmokeAnimatedSprite.renderer.enabled=true;
				TarzanSmokeAnimatedSprite.Play("ChestPoundSmoke");
				yield return new WaitForSeconds(1.5f);
				TarzanSmokeAnimatedSprite.renderer.enabled=false;
				break;
			case "TaporiTeasing":
				// Tapori also holds off while HelpManager.isShowingHelp is set, and retries
				// through a new PlayRandomAnimation.
				if(zombieRenderer.isVisible && !HelpManager.isShowingHelp)
				{
					if( Constants.CURRENT_LEVEL <= 24){
						yield return new WaitForSeconds (UnityEngine.Random.Range (2.5f, 4.0f));
					}
					ZombieAnimatedSprite.Play("TaporiTeasing");
					yield return new WaitForSeconds(1f);	
					PlaySound();
					if(Constants.SOUND_STATUS==0)
					{
						UIManager.UIinstance.UICamera.audio.Stop();
						UIManager.UIinstance.UICamera.audio.PlayOneShot(a_camerashake);	
					}
					GamePlayCameraScript.isShakeCameraPosition=true;
					foreach(GameObject bow in GameObject.FindGameObjectsWithTag("Bow"))
					{
						if(Constants.GameMode!=2)
							iTween.ShakePosition(bow, iTween.Hash("x", 0.5f, "y", 0.5f, "time", 0.5f));
						iTween.ShakeRotation(bow, iTween.Hash("z", 180f, "time", 0.5f));
					}
					iTween.ShakePosition(Camera.main.gameObject, iTween.Hash("x", 0.5f, "y", 0.5f, "time", 0.5f));
					yield return new WaitForSeconds(0.51f);
					GamePlayCameraScript.isShakeCameraPosition=false;
				}
				else
				{
					StartCoroutine("PlayRandomAnimation");
				}
				break;
			case "BossTeasing":
				ZombieAnimatedSprite.Play("BossTeasing");	
				break;
			case "RichLadyTeasing":
				ZombieAnimatedSprite.Play("RichLadyTeasing");	
				break;
			case "TennisPlayerPlaying":
				ZombieAnimatedSprite.Play("TennisPlayerPlaying");	
				break;
			case "ChefEating":
				ZombieAnimatedSprite.Play("ChefEating");	
				break;
			case "AncientKingTeasing":
				// A second shield cycle starts from here only when isShieldActive is false.
				if(!isShieldActive)
				{
					ZombieAnimatedSprite.Play("AncientKingTeasing");
					StartCoroutine(CreateShield());
				}
				break;
			case "PrisonerEscaping":
				ZombieAnimatedSprite.Play("PrisonerEscaping");	
				break;
		}
		// This is set after the switch. For types with no breathing clip, this line is what first
		// links their clips to StartAnotherAnimation.
		ZombieAnimatedSprite.AnimationCompleted=StartAnotherAnimation;
	}
	
	/// <summary>
	/// Changes the opasity.
	/// </summary>
	/// <returns>The opasity.</returns>
	IEnumerator ChangeOpasity()
	{
		float alpha=1f;
		// After a 0.9 s hold, alpha drops by 0.1 every 0.06 s, so the hearts fade out over roughly
		// 0.6 s.
		yield return new WaitForSeconds(0.9f);
		while (alpha > 0)
		{
			alpha-=0.1f;
			h1Sprite.color=new Color(1,1,1,alpha);
			h2Sprite.color=new Color(1,1,1,alpha);
			yield return new WaitForSeconds(0.06f);
		}
	}
	
	/// <summary>
	/// Start the another animation.
	/// </summary>
	/// <param name='sprite'>
	/// Sprite.
	/// </param>
	/// <param name='clip'>
	/// Clip.
	/// </param>
	void StartAnotherAnimation(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip)
	{
		// Counts finished clips against the target. Example with target 2: the random clip's
		// completion finds 0 and schedules a breath (count 1). That breath's completion schedules
		// another (count 2). The next completion matches the target and starts a random animation.
		if(no_of_breath!=RandomValueForAnimation)
		{	
			no_of_breath++;
			// The face clip left the head visible, so it is hidden again on either branch.
			if(zombieType=="Zombie" && ZombieHead!=null)
				ZombieHead.renderer.enabled=false;
			Invoke("PlayBreathingAnimation", UnityEngine.Random.Range (0.5f, 1.5f));
		}
		else
		{	
			no_of_breath=0;
			if(zombieType=="Zombie" && ZombieHead!=null)
				ZombieHead.renderer.enabled=false;
			// From now on the target is 2 or 3, counted from 0, so two or three breaths separate
			// random animations.
			RandomValueForAnimation=UnityEngine.Random.Range(2,4);
			StartCoroutine("PlayRandomAnimation");
		}			
	}
	
	/// <summary>
	/// Creates the shield.
	/// </summary>
	IEnumerator CreateShield()
	{
		// The teasing clip plays first, the stick sound follows 1.2 s later, and the shield
		// appears only after that sound's full length.
		ZombieAnimatedSprite.Play("AncientKingTeasing");
		isShieldActive=true;
		yield return new WaitForSeconds(1.2f);
		PlaySound(2);
		yield return new WaitForSeconds(a_ancientkingstick.length);
		// The effect is taken from the shared pool and parented to this zombie so it moves with
		// it, offset slightly below.
		Transform shieldEffect=InstantiatePoolObject.PoolObject.Spawn(InstantiatePoolObject.PoolObject.prefabs["AncientKingShieldEffect"]);
		shieldEffect.parent=transform;
		if(Constants.SOUND_STATUS==0)
		{
			shieldEffect.audio.Play();	
		}
		shieldEffect.localPosition=new Vector3(0,-0.35f,-0.1f);
		tk2dSprite shield=shieldEffect.GetComponent<tk2dSprite>();
		float alpha=0f;
		// Fades in by 0.1 every 0.1 s until the sprite's alpha reaches 1, about one second.
		while (shield.color.a < 1f)
		{
			alpha+=0.1f;
			shield.color=new Color(1,1,1,alpha);
			yield return new WaitForSeconds(0.1f);
		}
		// The shield holds for 3 s. Then its children and sound switch off before a faster fade
		// out of 0.2 per 0.1 s.
		yield return new WaitForSeconds(3);
		alpha=1f;
		foreach(Transform t in shieldEffect)
			t.gameObject.SetActive(false);
		shieldEffect.audio.Stop();
		while (shield.color.a > 0)
		{
			alpha-=0.2f;
			shield.color=new Color(1,1,1,alpha);
			yield return new WaitForSeconds(0.1f);
		}	
		Destroy(shieldEffect.gameObject);
		// Clearing the flag and restarting the coroutine makes the shield cycle repeat while the
		// zombie exists.
		isShieldActive=false;
		StopCoroutine("CreateShield");
		StartCoroutine("CreateShield");
	}
	
	/// <summary>
	/// Plaies the sound.
	/// </summary>
	/// <param name='soundId'>
	/// Sound identifier.
	/// </param>
	void PlaySound(int soundId=0)
	{
		// Nothing plays while SOUND_STATUS is not 0 or this zombie is off screen. This relies on
		// zombieRenderer having been set by Start.
		if (Constants.SOUND_STATUS==0 && zombieRenderer.isVisible)
		{
			if(soundId==0)
			{
				// The flag is static and shared by all zombies, so a second zombie skips its
				// strong sound while one is playing. Recording ownership lets ResetSoundValue,
				// invoked after the clip's length, or OnDestroy clear the flag.
				if (!ReadFullLevel.isStrongZombieSoundPlaying) 
				{
					ReadFullLevel.isStrongZombieSoundPlaying=true;
					isStrongSoundOwner=true;
					ZombieAnimatedSprite.audio.clip=a_strongzombie;
					ZombieAnimatedSprite.audio.Play();
					Invoke("ResetSoundValue", ZombieAnimatedSprite.audio.clip.length);
				}
			}
			else if(soundId==1)
			{
				ZombieAnimatedSprite.audio.PlayOneShot(a_camerashake);
			}
			else if(soundId==2)
			{
				ZombieAnimatedSprite.audio.PlayOneShot(a_ancientkingstick);
			}
		}
		
	}
	
	/// <summary>
	/// Resets the sound value.
	/// </summary>
	void ResetSoundValue()
	{
		ReadFullLevel.isStrongZombieSoundPlaying = false;
		isStrongSoundOwner = false;
	}
	
	// A zombie gone before its reset runs clears the shared flag itself.
	void OnDestroy()
	{
		if(isStrongSoundOwner)
			ResetSoundValue();
	}
}
