/*
 * Handles arrow hits on one of a zombie's two trigger colliders, "Head" or the other body part.
 * Start finds the zombie root, the sibling collider and the hit strength. OnTriggerEnter reacts
 * only to "ArrowTip" colliders. At strength 1 a prisoner explodes and any other zombie dies
 * through CreateRagdoll. At strength 2 the arrow is mostly absorbed, and a delayed
 * SetZombieStrength drops both colliders to 1 and starts an endless red flash. The isZombieDied
 * flag on the root's shared ZombieScript keeps a kill from counting twice when both colliders are
 * struck.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ZombieTriggerScript : MonoBehaviour
{
		/// <summary>
		/// Hits this collider can still take: 2 means the next ordinary arrow only wounds, 1 means
		/// the next arrow kills, and 0 is set once a ragdoll replaces the body. It is public
		/// because the sibling collider's SetZombieStrength writes it.
		/// </summary>
		public int zombieStrenth ;
		/// <summary>
		/// The sibling collider, which is "Chest" when this object is named "Head" and "Head"
		/// otherwise. It is disabled with this one on death and has its strength reset alongside
		/// this one.
		/// </summary>
		private Transform OtherTransform ;
		/// <summary>
		/// The zombie root, whose name picks strength and score and whose GameObject is destroyed
		/// on death.
		/// </summary>
		private Transform parentTransform ;
		private ZombieScript zombieScript ;
		/// <summary>
		/// Set only on the head-shot path of CreateRagdoll, where it selects the higher score in
		/// CalculateScore.
		/// </summary>
		private bool isHeadShot = false ;
		/// <summary>
		/// Assigned only for walking zombies in game mode 4; when present, a kill stops its beating
		/// state and sound.
		/// </summary>
		private Transform InnocentBoy ;
		private tk2dSprite hitEffect ;
		/// <summary>
		/// Vertical directions for flinging extra laser victims; multiplied by 40, the y velocity
		/// is -80, -40, 40 or 80.
		/// </summary>
		int[] velocityY = new int[]{-2,-1,1,2} ;
		string particleName = "ZombieDieParticle";
		/// <summary>
		/// Score multiplier, replaced by the arrow's comboCount on drill, laser and shape-cutter
		/// kills. For example, a comboCount of 2 on a "ZombieWithoutRagdoll" body hit scores 500 *
		/// 2 + arrowScore.
		/// </summary>
		int combo = 1 ;
		void Start ()
		{
				// Outside mode 4 the immediate parent is the root. In mode 4, a grandparent whose
				// name contains "Walking" is the root, and the collider pair sits under its first
				// child.
				if (Constants.GameMode != 4) {
						parentTransform = transform.parent;
						if (this.name == "Head") {
								OtherTransform = parentTransform.FindChild ("Chest");
						} else {
								OtherTransform = parentTransform.FindChild ("Head");
						}
				}
				else{
						if (transform.parent.parent.name.Contains("Walking")){
								parentTransform = transform.parent.parent;
								if (this.name == "Head") {
										OtherTransform = parentTransform.GetChild (0).FindChild ("Chest");
								} else {
										OtherTransform = parentTransform.GetChild (0).FindChild ("Head");
								}
								InnocentBoy = parentTransform.GetComponent<ZombieScript>().InnocentBoy;
						}else{
								parentTransform = transform.parent;
								if (this.name == "Head") {
										OtherTransform = parentTransform.FindChild ("Chest");
								} else {
										OtherTransform = parentTransform.FindChild ("Head");
								}
						}
				}
				// Substring matching gives every name variant of these three types two hits.
				if (parentTransform.name.Contains ("Tarzan") || parentTransform.name.Contains ("RichLady") || parentTransform.name.Contains ("Tapori")) {
						zombieStrenth = 2;
				} else {
						zombieStrenth = 1;
				}
				// Read from the resolved root, so for walking zombies this is the grandparent's
				// ZombieScript.
				zombieScript = parentTransform.GetComponent<ZombieScript> ();
		}
		
		void OnTriggerEnter (Collider c)
		{
				// The arrow's kind is read from the tag of the tip's parent, the arrow object
				// itself.
				if (c.name == "ArrowTip") {
						if (zombieStrenth == 1) {
								// Prisoners never ragdoll; they are counted, exploded and scored
								// right here.
								if ((parentTransform.name == "PrisonerZombieWithoutRagdoll")) {
										// Guard so that a second collider or a second arrow cannot
										// count the same prisoner again.
										if (!zombieScript.isZombieDied) {
												zombieScript.isZombieDied = true;
												// Remaining-zombie counters are lowered before
												// UpdateTargetText so the display shows the new
												// total.
												Constants.no_of_zombies--;
												Constants.LevelTotalZombies--;
												ReadFullLevel.UpdateTargetText ();
												DailyChallanges_Manager.UpdateDailyChallengeObjectCounter ((int)DailyChallengeModeType.ChallengeType_Prisoner, 1);//35 --Kill --- 1 --Zombie with prisonner zombie
												if (Constants.GameMode == 3) {
														Achievements_Manager.UpdateAchievementObjectCounter ((int)ObjectivesType.ObjectType_DestroyPrisoners, 1);
												}
												if (c.transform.parent.tag == "TrippleShotArrow") {
														DailyChallanges_Manager.UpdateDailyChallengeObjectCounter (4, 1);//4--Zombie With TrippleShot
												} else if (c.transform.parent.tag == "TapArrow") {
														DailyChallanges_Manager.UpdateDailyChallengeObjectCounter (23, 1);//23---Kill protection Zombie
												} else if (c.transform.parent.tag == "PoisonArrow") {
														DailyChallanges_Manager.UpdateDailyChallengeObjectCounter ((int)DailyChallengeModeType.ChallengeType_Zombie_PoisonExplosive, 1);//20--Zombie With PPoisonArrow
												} else if (c.transform.parent.tag == "DrillArrow") {
														DailyChallanges_Manager.UpdateDailyChallengeObjectCounter (5, 1);//5--Zombie With Drill Arrow 
														DailyChallanges_Manager.UpdateDailyChallengeObjectCounter (37, 1);//37 Kill Zombie with Drill
												} else if (c.transform.parent.tag == "LaserArrow") {
														DailyChallanges_Manager.UpdateDailyChallengeObjectCounter (12, 1);//12--Zombie With Laser Arrow
														Achievements_Manager.UpdateAchievementObjectCounter (5, 1);//5-- Killed zombie with Laser Arrow   
												} else if (c.transform.parent.tag == "ShapeCutterArrow") {
														DailyChallanges_Manager.UpdateDailyChallengeObjectCounter (31, 1);//31--Kill Zombie With Shapecutter
												}
												// Level completion is triggered only in NORMAL mode,
												// once the count reaches zero or below, after a 2
												// second delay.
												if (Constants.no_of_zombies <= 0 && Constants.GameMode == (int)Constants.GAMEMODE.NORMAL) {
														transform.root.GetComponent<GamePlayCameraScript> ().CallLevelCompletedWithDelay (2f);
												}
												Transform explosion = InstantiatePoolObject.SpawnPoolObject ("PrisonZombieExplosion");
												explosion.gameObject.AddComponent<AutoDestroyScript> ().DestoryGameObject (3f, null);
												// A head hit places the explosion at the sibling
												// collider's position; any other hit uses this
												// collider's own position.
												if (this.name == "Head") {
														explosion.position = OtherTransform.position;
												} else {
														explosion.position = this.transform.position;
												}
												// Laser arrows survive the kill and keep flying;
												// every other arrow object is destroyed.
												if (c.transform.parent.tag != "LaserArrow") {
														Destroy (c.transform.parent.gameObject);
												}
												// The 1500 points are added by parsing the score
												// label's text and writing it back.
												ReadFullLevel.txtScore.text = (int.Parse (ReadFullLevel.txtScore.text) + 1500).ToString ();
												Destroy (parentTransform.gameObject);
										}
								} else {
										// Every other zombie at strength 1 dies by swapping in a
										// ragdoll.
										CreateRagdoll (c.transform);
								}
						} else if (zombieStrenth == 2) {
								// Ordinary arrows are absorbed: the tip collider is switched off,
								// poison arrows leave a smoke cloud, and the arrow is destroyed.
								// Laser and shape-cutter arrows kill even at strength 2, while a
								// drill arrow only triggers the help check.
								if (c.transform.parent.tag != "LaserArrow" && c.transform.parent.tag != "ShapeCutterArrow" && c.transform.parent.tag != "DrillArrow") {
										c.collider.enabled = false;
										if (c.transform.parent.tag == "PoisonArrow") {
												Transform poisonSmoke = InstantiatePoolObject.SpawnPoolObject ("PoisonSmoke");
												if (Constants.SOUND_STATUS == 0)
														poisonSmoke.audio.Play ();
												poisonSmoke.position = c.transform.position;
												poisonSmoke.gameObject.AddComponent<AutoDestroyScript> ().DestoryGameObject (3f, null);
										}
										StuckArrowInZombie (c.transform);
								} else {
										if (c.transform.parent.tag == "LaserArrow" || c.transform.parent.tag == "ShapeCutterArrow") {
												CreateRagdoll (c.transform);
										}  else if (c.transform.parent.tag == "DrillArrow") {
												// The help for level 11 is shown once; the saved
												// flag keeps it from showing again.
												if(PlayerPrefs.GetInt("LevelInstruction",0) == 0 && Constants.CURRENT_LEVEL == 11){
														PlayerPrefs.SetInt("LevelInstruction",1);
														transform.root.GetComponent<HelpManager>().ShowHelpLevel11();
												}
										}
								}
								// The drop to strength 1 is deferred. A triple shot uses an almost
								// zero delay, so its following arrows meet strength 1 sooner than
								// other arrows would.
								if (c.transform.parent.tag != "TrippleShotArrow") {
										Invoke ("SetZombieStrength", 0.1f);
								} else {
										Invoke ("SetZombieStrength", 0.00001f);
								}
								// Every strength-2 hit spawns a two-second death particle just in
								// front of the scene at z -5.1.
								Transform particle = InstantiatePoolObject.SpawnPoolObject (particleName);
								particle.gameObject.AddComponent<AutoDestroyScript> ().DestoryGameObject (2f, null);
								particle.parent = transform.root;
								particle.position = new Vector3 (c.transform.position.x, c.transform.position.y, -5.1f);
						}
				}
		}
		
		/// <summary>
		/// Runs only for arrows that carry an ArrowScript and only while the zombie is alive.
		/// Strength 0 and both colliders disabled come first, so later tips are ignored.
		/// </summary>
		void CreateRagdoll (Transform c)
		{
				if (c.parent.GetComponent<ArrowScript> () && !zombieScript.isZombieDied) {
						zombieScript.isZombieDied = true;
						zombieStrenth = 0;
						this.collider.enabled = false;
						OtherTransform.collider.enabled = false;
						// A zombie carried by an air balloon takes that carrier down with it.
						if (parentTransform.parent && parentTransform.parent.name.Contains ("AirBalloon")) {
								Destroy (parentTransform.parent.gameObject);
						} else if (parentTransform.parent && parentTransform.parent.name == "FlyingZombie2") {
								if (c.parent.tag == "NormalArrow") {
										DailyChallanges_Manager.UpdateDailyChallengeObjectCounter (9, 1);
								}else if(c.parent.tag == "BounceArrow"){
										DailyChallanges_Manager.UpdateDailyChallengeObjectCounter (14, 1);//14--Zombie With Bounce Arrow
								}
						}
						
						GameObject zombieBody = parentTransform.gameObject;
						// The ragdoll prefab named on the root's ZombieScript is taken from the
						// pool on the scene root and placed at the body's x and y, at z -5.1.
						Transform Ragdoll = transform.root.GetComponent<InstantiatePoolObject>().SpawnObjectFromPool (parentTransform.GetComponent<ZombieScript> ().zombieRagdoll);
						Ragdoll.position = new Vector3 (zombieBody.transform.position.x, zombieBody.transform.position.y, -5.1f);
						// This one hanging type is flipped; every other ragdoll copies the body's
						// rotation.
						if (parentTransform.name == "HangingZombie-1") {
								// For this one hanging type, the ragdoll's Euler angles are the
								// body's, with 180 added to the z value.
								Ragdoll.eulerAngles = new Vector3 (zombieBody.transform.eulerAngles.x, zombieBody.transform.eulerAngles.y, zombieBody.transform.eulerAngles.z + 180);
						} else {
								Ragdoll.rotation = zombieBody.transform.rotation;
						}
						// For hanging zombies with a "BalloonParant" that still has children, the
						// balloon's iTween motion is stopped. It is then made physical and lifted
						// by a constant upward force of 60.
						if (parentTransform.name.Contains ("Hanging")) {
								if (parentTransform.parent.FindChild ("BalloonParant")) {
										if (parentTransform.parent.FindChild ("BalloonParant").childCount > 0) {
												GameObject balloon = parentTransform.parent.FindChild ("BalloonParant").FindChild ("Balloon").gameObject;
												iTween.Stop (balloon);
												balloon.rigidbody.isKinematic = false;
												balloon.AddComponent<ConstantForce> ();
												balloon.rigidbody.constantForce.force = new Vector3 (0, 60, 0);
										}
										DailyChallanges_Manager.UpdateDailyChallengeObjectCounter (42, 1);
								} else {
										if (parentTransform.parent.FindChild ("Balloon") && c.parent.tag == "BounceArrow") {
												DailyChallanges_Manager.UpdateDailyChallengeObjectCounter (14, 1);
										}
								}
								Achievements_Manager.UpdateAchievementObjectCounter (9, 1);
						}

						// Kept for the final CalculateScore call, which reads arrowScore from it.
						ArrowScript arrowScript = c.parent.GetComponent<ArrowScript> ();
						// Head shot: the ragdoll's head is cut loose by removing its
						// CharacterJoint, given half the arrow's velocity, and moved to this
						// collider's position.
						if (this.name == "Head") {
								isHeadShot = true;
								DailyChallanges_Manager.UpdateDailyChallengeObjectCounter (26, 1);//26-- Get Head shot
								Transform head = Ragdoll.FindChild ("Head");
								Transform particle = InstantiatePoolObject.SpawnPoolObject (particleName);
								particle.gameObject.AddComponent<AutoDestroyScript> ().DestoryGameObject (2f, null);
								particle.parent = transform.root;
								particle.position = new Vector3 (c.position.x, c.position.y, -5.11f);
				
								if (c.parent.rigidbody) {
										head.rigidbody.AddForce (c.parent.rigidbody.velocity / 2, ForceMode.VelocityChange);
										Destroy (head.GetComponent<CharacterJoint> ());
								}
				
								head.transform.position = new Vector3 (transform.position.x, transform.position.y, -5.11f);
				
								// Ordinary arrows stick in the head: the collider is switched off,
								// the arrow is parented to the head, StuckArrow is called, and the
								// tip object is destroyed.
								if (c.parent.tag != "DrillArrow" && c.parent.tag != "ShapeCutterArrow" && c.parent.tag != "LaserArrow") {
										c.parent.collider.enabled = false;
										c.parent.parent = head;
										c.parent.GetComponent<ArrowScript> ().StuckArrow (false,false);
										if (c.parent.tag == "BounceArrow") {//14--Zombie With Bounce Arrow
												if (c.parent.FindChild ("ArrowExtraCollider")) {
														Destroy (c.parent.FindChild ("ArrowExtraCollider").gameObject);
												}
												Achievements_Manager.UpdateAchievementObjectCounter (14, 1);
										} else if (c.parent.tag == "PoisonArrow") {
												Transform poisonSmoke = InstantiatePoolObject.SpawnPoolObject ("PoisonSmoke");
												if (Constants.SOUND_STATUS == 0)
														poisonSmoke.audio.Play ();
												poisonSmoke.position = c.position;
												poisonSmoke.gameObject.AddComponent<AutoDestroyScript> ().DestoryGameObject (3f, null);
												DailyChallanges_Manager.UpdateDailyChallengeObjectCounter ((int)DailyChallengeModeType.ChallengeType_Zombie_PoisonExplosive, 1);//20--Zombie With PPoisonArrow
										} else if (c.parent.tag == "TrippleShotArrow") {
												DailyChallanges_Manager.UpdateDailyChallengeObjectCounter (4, 1);//4--Zombie With TrippleShot
										} else if (c.parent.tag == "TapArrow") {
												DailyChallanges_Manager.UpdateDailyChallengeObjectCounter (23, 1);//23---Kill protection Zombie
										}
										Destroy (c.gameObject);
								} else {
										// Piercing arrows pass through, so each zombie they kill
										// raises the arrow's comboCount and this zombie's score
										// multiplier.
										arrowScript = c.parent.GetComponent<ArrowScript> ();
										arrowScript.comboCount++;
										combo = arrowScript.comboCount;
										if (c.parent.tag == "DrillArrow") {
												DailyChallanges_Manager.UpdateDailyChallengeObjectCounter (5, 1);//5--Zombie With Drill Arrow
												DailyChallanges_Manager.UpdateDailyChallengeObjectCounter (37, 1);//37 Kill Zombie with Drill
										} else if (c.parent.tag == "LaserArrow") {
												DailyChallanges_Manager.UpdateDailyChallengeObjectCounter (12, 1);//12--Zombie With Laser Arrow
												Achievements_Manager.UpdateAchievementObjectCounter (5, 1);//5-- Killed zombie with Laser Arrow   
										} else if (c.parent.tag == "ShapeCutterArrow") {
												DailyChallanges_Manager.UpdateDailyChallengeObjectCounter (31, 1);//31--Kill Zombie With Shapecutter
										}
								}
				
						} else {
								// Body hit: the particle goes at the tip, and the whole ragdoll
								// inherits the arrow's velocity.
								Transform particle = InstantiatePoolObject.SpawnPoolObject (particleName);
								particle.gameObject.AddComponent<AutoDestroyScript> ().DestoryGameObject (2f, null);
								particle.position = new Vector3 (c.position.x, c.position.y, -5.11f);
								particle.parent = transform.root;
				
								if (c.parent.rigidbody) {
										Ragdoll.rigidbody.velocity = c.parent.rigidbody.velocity;
								}
				
								if (c.parent.tag != "DrillArrow" && c.parent.tag != "ShapeCutterArrow" && c.parent.tag != "LaserArrow") {
										c.parent.GetComponent<ArrowScript> ().StuckArrow (false,false);
										// A tap arrow ends up carrying the ragdoll as a kinematic
										// child and gets a SlerpTest added. Other sticking arrows
										// become children of the ragdoll instead.
										if (c.parent.tag == "TapArrow") {
												Ragdoll.parent = c.parent.parent; 
												c.parent.gameObject.AddComponent<SlerpTest> ();
												Ragdoll.parent = c.transform.parent;
												Ragdoll.rigidbody.isKinematic = true;
										} else {
												c.parent.parent = Ragdoll; 
												if (c.parent.tag == "BounceArrow") {
														if (c.parent.FindChild ("ArrowExtraCollider")) {
																Destroy (c.parent.FindChild ("ArrowExtraCollider").gameObject);
														}
														Achievements_Manager.UpdateAchievementObjectCounter (14, 1);
												} else if (c.parent.tag == "PoisonArrow") {
														Transform poisonSmoke = InstantiatePoolObject.SpawnPoolObject ("PoisonSmoke");
														poisonSmoke.position = c.position;
														if (Constants.SOUND_STATUS == 0)
																poisonSmoke.audio.Play ();
														poisonSmoke.gameObject.AddComponent<AutoDestroyScript> ().DestoryGameObject (3f, null);
														DailyChallanges_Manager.UpdateDailyChallengeObjectCounter ((int)DailyChallengeModeType.ChallengeType_Zombie_PoisonExplosive, 1);//20--Zombie With PPoisonArrow
												} else if (c.parent.tag == "TrippleShotArrow") {
														DailyChallanges_Manager.UpdateDailyChallengeObjectCounter (4, 1);//4--Zombie With TrippleShot
												} else if (c.parent.tag == "TapArrow") {
														DailyChallanges_Manager.UpdateDailyChallengeObjectCounter (23, 1);//23---Kill protection Zombie
												}
										}
										Destroy (c.gameObject);
										
								} else if (c.parent.tag == "LaserArrow") {
										arrowScript.comboCount++;
										combo = arrowScript.comboCount;
										if (!arrowScript.isZombieOnArrow) {
												arrowScript.isZombieOnArrow = true;
												Ragdoll.parent = c.transform.parent;
												Ragdoll.rigidbody.isKinematic = true;
												foreach (Transform t in Ragdoll) {
														if (t.collider)
																t.collider.enabled = false;
												}
										} else {
												// When a comboCount of exactly 3 is reached, time
												// runs at 0.3 speed until ReadFullLevel resets it.
												if (arrowScript.comboCount == 3) {
														Time.timeScale = 0.3f;
														transform.root.GetComponent<ReadFullLevel> ().ResetTimeScale ();
												}
												Vector3 velocity = c.parent.rigidbody.velocity;
												Ragdoll.rigidbody.useGravity = false;
												Ragdoll.position = new Vector3 (Ragdoll.position.x, Ragdoll.position.y, -8);
												// The x speed is the arrow's times 2 to 3.5; for
												// example, 20 * 3 gives 60. The y speed comes from
												// velocityY * 40, gravity is off, z is -8, and the
												// integer Range gives a z spin of 50 to 179.
												Ragdoll.rigidbody.velocity = new Vector3 (velocity.x * UnityEngine.Random.Range (2f, 3.5f), velocityY [UnityEngine.Random.Range (0, velocityY.Length)] * 40, 0);
												Ragdoll.rigidbody.angularVelocity = new Vector3 (0, 0, UnityEngine.Random.Range (50, 180));
										}
										DailyChallanges_Manager.UpdateDailyChallengeObjectCounter (12, 1);//12--Zombie With Laser Arrow
										Achievements_Manager.UpdateAchievementObjectCounter (5, 1);//5-- Killed zombie with Laser Arrow   
								} else if (c.parent.tag == "DrillArrow" || c.parent.tag == "ShapeCutterArrow") {
										arrowScript = c.parent.GetComponent<ArrowScript> ();
										arrowScript.comboCount++;
										combo = arrowScript.comboCount;
										if (c.parent.tag == "DrillArrow") {
												DailyChallanges_Manager.UpdateDailyChallengeObjectCounter (5, 1);//5--Zombie With Drill Arrow
												DailyChallanges_Manager.UpdateDailyChallengeObjectCounter (37, 1);//37 Kill Zombie with Drill
										} else if (c.parent.tag == "ShapeCutterArrow") {
												DailyChallanges_Manager.UpdateDailyChallengeObjectCounter (31, 1);//31--Kill Zombie With Shapecutter
										}
								}
						}
						// Runs on every ragdoll death, after combo and isHeadShot have been
						// settled above.
						CalculateScore (arrowScript.arrowScore);
						if (parentTransform.name == "RichLadyZombieWithoutRagdoll" && c.parent.tag == "NormalArrow") {
								DailyChallanges_Manager.UpdateDailyChallengeObjectCounter (16, 1);//16--Kill two RichLady
						} else if (((parentTransform.name == "TarzanZombieWithoutRagdoll")) || ((parentTransform.name == "TaporiZombieWithoutRagdoll"))) {
								// Killing a Tarzan or Tapori zombie also stops the camera shake.
								DailyChallanges_Manager.UpdateDailyChallengeObjectCounter ((int)DailyChallengeModeType.ChallengeType_TarzanZombieBlast, 1);//25-Kill Tarzan Zombie   
								GamePlayCameraScript.isShakeCameraPosition = false;
						}
						
						// Only walking zombies in mode 4 have an InnocentBoy; their death ends the
						// beating and its sound.
						if (InnocentBoy) {
								InnocentBoyScript.isZombieBeating = false;
								InnocentBoy.GetComponent<InnocentBoyScript> ().StopSound ();
						}
						
						// The original body is destroyed last, after the ragdoll, counters and
						// score are all in place.
						Destroy (parentTransform.gameObject);
						Ragdoll = null;
						OtherTransform = null;
				}
		}
		
		/// <summary>
		/// Called by Invoke after a strength-2 hit. It makes this collider and its sibling both
		/// killable and looks up the "ZombieAnimations" sprite under this collider's immediate
		/// parent.
		/// </summary>
		void SetZombieStrength ()
		{
				zombieStrenth = 1;
				hitEffect = transform.parent.FindChild ("ZombieAnimations").GetComponent<tk2dSprite> ();
				OtherTransform.GetComponent<ZombieTriggerScript> ().zombieStrenth = 1;
				StartCoroutine (StartFadeOutHitEffect ());
		}
		/// <summary>
		/// Lowers green and blue from 1 by 0.1 every 0.05 s until they reach 0.5, which takes about
		/// five steps, and then starts the fade-in. The two coroutines start each other, so the
		/// flash repeats while this object lives.
		/// </summary>
		IEnumerator StartFadeOutHitEffect ()
		{
				if (hitEffect != null) {
						float colorValue = 1;
						while (true) {
								if (colorValue > 0.5f) {
										hitEffect.color = new Color (1, colorValue, colorValue, 1);
										colorValue -= 0.1f;
										yield return new WaitForSeconds (0.05f);
								} else {
										break;
								}

						}
						StartCoroutine (StartFadeInHitEffect ());
				}
		}
		
		/// <summary>
		/// The mirror of the fade-out: it raises green and blue from 0.5 back toward 1 in steps of
		/// 0.1, then starts the fade-out again.
		/// </summary>
		IEnumerator StartFadeInHitEffect ()
		{
				if (hitEffect != null) {
						float colorValue = 0.5f;
						while (true) {
								if (colorValue < 1) {
										hitEffect.color = new Color (1, colorValue, colorValue, 1);
										colorValue += 0.1f;
										yield return new WaitForSeconds (0.05f);
								} else {
										break;
								}
						}
						StartCoroutine (StartFadeOutHitEffect ());
				}
		}
		
		/// <summary>
		/// Shows the level-11 help once, then destroys the whole arrow, the parent of the tip
		/// passed in.
		/// </summary>
		void StuckArrowInZombie (Transform c)
		{		if(PlayerPrefs.GetInt("LevelInstruction",0) == 0 && Constants.CURRENT_LEVEL == 11){
						PlayerPrefs.SetInt("LevelInstruction",1);
						transform.root.GetComponent<HelpManager>().ShowHelpLevel11();
				}
				Destroy (c.parent.gameObject);
		}

		/// <summary>
		/// Picks the score by the immediate parent's name: a base value for head or body, times
		/// combo, plus the arrow's own score. For example, a Tarzan head shot at combo 1 with
		/// arrowScore 100 gives 2100. Prisoners get a flat 1500 with no combo, and names not listed
		/// score nothing here.
		/// </summary>
		void CalculateScore(int arrowScore){
				switch(  transform.parent.name){
					case "AncientKingZombieWithoutRagdoll":		
						if(isHeadShot){
							ReadFullLevel.UpdateScore(2500 * combo + arrowScore,true,transform.position);
						}else{
							ReadFullLevel.UpdateScore(2000 * combo + arrowScore,true,transform.position);
						}
						break;
					case "BossZombieWithoutRagdoll":
				        if(isHeadShot){
							ReadFullLevel.UpdateScore(750 * combo + arrowScore,true,transform.position);
						}else{
							ReadFullLevel.UpdateScore(500 * combo + arrowScore,true,transform.position);
						}
						break;
					case "BridalZombie":
						if(isHeadShot){
							ReadFullLevel.UpdateScore(750 * combo + arrowScore,true,transform.position);
						}else{
							ReadFullLevel.UpdateScore(500 * combo + arrowScore,true,transform.position);
						}
						break;
					case "CheerleaderZombieWithoutRagdoll":
						if(isHeadShot){
							ReadFullLevel.UpdateScore(750 * combo + arrowScore,true,transform.position);
						}else{
							ReadFullLevel.UpdateScore(500 * combo + arrowScore,true,transform.position);
						}
						break;
					case "ChefZombieWithoutRagdoll":
						if(isHeadShot){
							ReadFullLevel.UpdateScore(750 * combo + arrowScore,true,transform.position);
						}else{
							ReadFullLevel.UpdateScore(500 * combo + arrowScore,true,transform.position);
						}
						break;
					case "PrisonerZombieWithoutRagdoll":
                            ReadFullLevel.UpdateScore(1500 + arrowScore, true, transform.position);
						break;
					case "RichLadyZombieWithoutRagdoll":
					    if(isHeadShot){
							ReadFullLevel.UpdateScore(1500 * combo + arrowScore,true,transform.position);
						}else{
							ReadFullLevel.UpdateScore(1200 * combo + arrowScore,true,transform.position);
						}
						break;
					case "TaporiZombieWithoutRagdoll":
						if(isHeadShot){
							ReadFullLevel.UpdateScore(2000 * combo + arrowScore,true,transform.position);
						}else{
							ReadFullLevel.UpdateScore(1750 * combo + arrowScore,true,transform.position);
						}
						break;
					case "TarzanZombieWithoutRagdoll":
						if(isHeadShot){
							ReadFullLevel.UpdateScore(2000 * combo + arrowScore,true,transform.position);
						}else{
							ReadFullLevel.UpdateScore(1750 * combo + arrowScore,true,transform.position);
						}
						break;
					case "TennisZombieWithoutRagdoll":
						if(isHeadShot){
							ReadFullLevel.UpdateScore(750 * combo + arrowScore,true,transform.position);
						}else{
							ReadFullLevel.UpdateScore(500 * combo + arrowScore,true,transform.position);
						}
						break;
					case "ZombieWithoutRagdoll":
						if(isHeadShot){
							ReadFullLevel.UpdateScore(750 * combo + arrowScore,true,transform.position);
						}else{
							ReadFullLevel.UpdateScore(500 * combo + arrowScore,true,transform.position);
						}
						break;
					// All three hanging variants share one score pair.
					case "HangingBridal":
					case "HangingZombie":
					case "HangingZombie-1":
						if(isHeadShot){
							ReadFullLevel.UpdateScore(800 * combo + arrowScore,true,transform.position);
						}else{
							ReadFullLevel.UpdateScore(550 * combo + arrowScore,true,transform.position);
						}
						break;
						
				}
		}
}
