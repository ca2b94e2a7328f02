/*
 * Runs one zombie from spawn to death. Start reads the spawn setup: hanging zombies get a
 * repeating animation, and some zombies get a back-and-forth patrol encoded in the rotation's X
 * angle. After 4 seconds, Start marks the level as loaded. Collision, trigger and particle
 * handlers decide whether a hit kills the zombie, and each of them sets isZombieDied before acting
 * so later hits are ignored. A normal death goes through CreateRagdoll, which swaps in a pooled
 * ragdoll (or, for the prisoner, an explosion and counter updates), calls CalculateScore and
 * destroys this object. MoveZombie starts a walk along a list of points, and
 * MoveZombieToOtherPoint continues it through iTween completion callbacks; the two share
 * listStartIndex, ZombiePositions, speed and extraPos_Test.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Zombie script.
/// </summary>
public class ZombieScript : MonoBehaviour
{
    /// <summary>
    /// Set true by every death path in this class and tested by each hit handler, so a zombie is
    /// killed and scored at most once through them.
    /// </summary>
    public bool isZombieDied;
    /// <summary>
    /// Set only by the PoisonSphere trigger; CreateRagdoll reads it to start the poison effect on
    /// the spawned ragdoll.
    /// </summary>
    public bool isDiedWithPoison;

    /// <summary>
    /// Set by the explosion Sphere trigger; CreateRagdoll then throws the ragdoll away from
    /// bombObjectPosition.
    /// </summary>
    private bool isBomb;
    /// <summary>
    /// Taken from the spawn rotation's X angle; used both as the patrol distance and, doubled, as
    /// the tween time.
    /// </summary>
    private float patrolDistance;
    private GameObject ZombieHead;
    /// <summary>
    /// World X of the explosion collider, compared with the ragdoll's X to pick the throw
    /// direction.
    /// </summary>
    private float bombObjectPosition;
    /// <summary>
    /// Relative-velocity thresholds set by OnCollisionEnter just before GenerateRagdollZombie
    /// compares against them.
    /// </summary>
    private float impactForceX;
    private float impactForceY;

    /// <summary>
    /// Sprite on the ZombieAnimations child; ChangeDirection toggles its FlipX, so it must be
    /// assigned by Start or MoveZombie first.
    /// </summary>
    private tk2dSprite flipSprite;
    /// <summary>
    /// Ragdoll prefab handed to the root's pool in CreateRagdoll.
    /// </summary>
    public Transform zombieRagdoll;
    /// <summary>
    /// Index of the waypoint currently being walked to; MoveZombie raises it from 0 to 1, so index
    /// - 1 is always a valid previous point.
    /// </summary>
    private int listStartIndex;
    /// <summary>
    /// Chosen once per MoveZombie call and reused as the iTween speed for every leg.
    /// </summary>
    private float speed;

    private tk2dSpriteAnimator walkingSpriteAnimator;
    public Transform InnocentBoy;
    /// <summary>
    /// Loaded only in GameMode 4; played as the walker starts its second-to-last leg.
    /// </summary>
    private AudioClip a_zombiesound;
    /// <summary>
    /// Stays false for the first 4 seconds so leaving the view during level setup does not start
    /// CallLevelFail.
    /// </summary>
    private bool isLevelLoaded;

    /// <summary>
    /// Copy of MoveZombie's extraPos; zero means headings run from the previous point to the next,
    /// otherwise they are reversed.
    /// </summary>
    private float extraPos_Test;
    /// <summary>
    /// Path points; replaced by the list passed to MoveZombie.
    /// </summary>
    private List<Vector3> ZombiePositions = new List<Vector3>();

    /// <summary>
    /// Zombie will Start
    /// </summary>
    /// <returns>The start.</returns>
    IEnumerator Start()
    {
        // Bridal, Cheerleader, Ghost and exactly "Angel" zombies skip all of this setup, but they
        // still get the sound load and the 4 second level-loaded delay.
        if (!name.Contains("Bridal") && !name.Contains("Cheerleader") && !name.Contains("Ghost") && name != "Angel")
        {
            if (name == "HangingZombie")
            {
                // Random.Range with int arguments excludes the upper bound, so the interval is 3,
                // 4 or 5 seconds, picked once and then fixed for this zombie.
                InvokeRepeating("PlayAnimation", 1.0f, UnityEngine.Random.Range(3, 6));
            }
            else if (transform.parent && !transform.parent.name.Contains("Balloon") && !transform.parent.name.Contains("Zeppelin") && !transform.parent.name.Contains("MovingJet"))
            {
                // Hides every child renderer except ZombieAnimations. This only applies to zombies
                // with a parent that is not a balloon, zeppelin or moving jet.
                foreach (Transform child in transform)
                {
                    if (child.name != "ZombieAnimations" && child.renderer)
                    {
                        child.renderer.enabled = false;
                    }
                }
                // An X angle between 0.5 and 10 degrees encodes a rightward patrol. For example, X
                // = 4 moves to x + 4 and back in PingPong, each leg taking 8 seconds, with
                // ChangeDirection as the onComplete callback.
                if (transform.eulerAngles.x > 0.5f)
                {
                    if (transform.eulerAngles.x < 10.0f)
                    {
                        patrolDistance = transform.eulerAngles.x;
                        transform.FindChild("ZombieAnimations").GetComponent<tk2dSpriteAnimator>().Play("ZombieWalking");
                        // Kinematic so gravity and collisions do not fight the tween.
                        rigidbody.isKinematic = true;
                        iTween.MoveTo(gameObject, iTween.Hash("x", transform.position.x + patrolDistance, "loopType", "PingPong", "time", patrolDistance * 2, "easeType", "linear", "onComplete", "ChangeDirection"));
                        flipSprite = transform.FindChild("ZombieAnimations").GetComponent<tk2dSprite>();
                        flipSprite.FlipX = true;
                        Destroy(GetComponent<ZombieAnimationScript>());
                        // Clears the encoding angle so the zombie is not drawn tilted. Because X
                        // is now 0, the leftward check below cannot also fire.
                        transform.eulerAngles = new Vector3(0, 0, transform.eulerAngles.z);
                    }
                }
                // An X angle between 354 and 360 encodes a leftward patrol. For example, X = 356
                // gives a distance of 4 and a move to x - 4. Unlike the rightward case, FlipX is
                // left unchanged here.
                if (transform.eulerAngles.x > 354.0f)
                {
                    if (transform.eulerAngles.x < 360.0f)
                    {
                        patrolDistance = 360 - transform.eulerAngles.x;
                        transform.FindChild("ZombieAnimations").GetComponent<tk2dSpriteAnimator>().Play("ZombieWalking");
                        rigidbody.isKinematic = true;
                        flipSprite = transform.FindChild("ZombieAnimations").GetComponent<tk2dSprite>();
                        iTween.MoveTo(gameObject, iTween.Hash("x", transform.position.x - patrolDistance, "loopType", "PingPong", "time", patrolDistance * 2, "easeType", "linear", "onComplete", "ChangeDirection"));
                        Destroy(GetComponent<ZombieAnimationScript>());
                        transform.eulerAngles = new Vector3(0, 0, transform.eulerAngles.z);
                    }
                }
            }
        }

        // The int overload gives a suffix of 1 to 4.
        if (Constants.GameMode == 4)
        {
            a_zombiesound = (AudioClip)Resources.Load("Sounds/GamePlay/AngelMode/ZombieSound" + UnityEngine.Random.Range(1, 5));
        }

        // Start runs as a coroutine, so this delay holds off isLevelLoaded without blocking the
        // setup above.
        yield return new WaitForSeconds(4.0f);
        isLevelLoaded = true;
    }

    /// <summary>
    /// Zombie angle reach Change Flip Direction.
    /// </summary>
    void ChangeDirection()
    {
        // Toggles facing each time it is invoked.
        if (!flipSprite.FlipX)
        {
            flipSprite.FlipX = true;
        }
        else
        {
            flipSprite.FlipX = false;
        }
    }

    /// <summary>
    /// Zombie Destroy
    /// </summary>
    void OnDestroy()
    {
        // Clears the static camera shake flag when either of these two zombie types leaves the
        // scene.
        if (name == "TarzanZombieWithoutRagdoll" || name == "TaporiZombieWithoutRagdoll")
        {
            GamePlayCameraScript.isShakeCameraPosition = false;
        }
    }

    /// <summary>
    /// Repeated by InvokeRepeating for HangingZombie. It plays on this object's own animator, not
    /// on the ZombieAnimations child.
    /// </summary>
    void PlayAnimation()
    {
        GetComponent<tk2dSpriteAnimator>().Play("ZombieHanging");
    }

    void OnCollisionEnter(Collision c)
    {
        // Trampolines, parachutes and already-dead zombies never trigger a kill.
        if (c.gameObject.tag != "Trampoline")
        {
            if (!isZombieDied && !c.gameObject.name.Contains("Parachute"))
            {
                // The zeppelin's front basket needs a harder hit (2 on X or 2 on Y) than an
                // ordinary zombie.
                if ((c.transform.parent.name == "Zeppelin") && (c.transform.name == "Zeppelin-Basket-front"))
                {
                    impactForceX = 2; impactForceY = 2;
                    GenerateRagdollZombie(c);
                }
                else if (!c.transform.name.Contains("Rope") && !c.transform.name.Equals("Zeppelin"))
                {
                    // Arrows do not hurt the AncientKing. A shield effect appears at the first
                    // contact point and the arrow is destroyed, so the zombie survives.
                    if ((c.collider.name.Contains("Arrow")) && name.Contains("AncientKing"))
                    {
                        Transform shieldHit = InstantiatePoolObject.SpawnPoolObject("ShieldCollision");
                        shieldHit.position = c.contacts[0].point;

                        Vector3 target = c.contacts[0].point;
                        target.x -= transform.position.x;
                        target.y -= transform.position.y;
                        // The angle runs from the zombie's centre to the contact point. A hit
                        // straight above gives atan2(1, 0) = 90, so the shield rotation is 0.
                        float hitAngle = Mathf.Atan2(target.y, target.x) * Mathf.Rad2Deg;
                        shieldHit.rotation = Quaternion.Euler(new Vector3(0, 0, hitAngle - 90));

                        Destroy(c.gameObject);
                    }
                    else
                    {
                        // In GameMode 4, contact with the innocent character never kills the
                        // zombie.
                        if (Constants.GameMode == 4 && c.transform.name.Contains("Innocent"))
                        {
                            return;
                        }
                        // Tarzan and Muscular zombies need three times the X speed and twice the Y
                        // speed of other zombies to die.
                        if (name.Contains("Tarzan") || name.Contains("Muscular"))
                        {
                            impactForceX = 1.5f; impactForceY = 2;
                        }
                        else
                        {
                            impactForceX = 0.5f; impactForceY = 1;
                        }
                        GenerateRagdollZombie(c);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Handles hits from explosions, poison and the shield power.
    /// </summary>
    /// <param name="c">C.</param>
    void OnTriggerEnter(Collider c)
    {
        // Sphere is the explosion collider. isBomb blocks a second blast kill, and setting it also
        // makes CreateRagdoll throw the ragdoll.
        if (c.name == "Sphere" && !isBomb && !isZombieDied)
        {
            isBomb = true;
            isZombieDied = true;

            if (name == "TarzanZombieWithoutRagdoll" || name == "TaporiZombieWithoutRagdoll")
            {
                DailyChallanges_Manager.UpdateDailyChallengeObjectCounter((int)DailyChallengeModeType.ChallengeType_TarzanZombieBlast, 1);
            }

            // Only the first matching explosion source is counted, because of the else-if chain.
            // Homing missile kills are not counted on level 27.
            if (c.transform.parent.name.Contains("ArrowDetonator"))
            {
                DailyChallanges_Manager.UpdateDailyChallengeObjectCounter((int)DailyChallengeModeType.ChallengeType_Arrow_Detonator, 1);
            }
            else if (c.transform.parent.name.Contains("HomingMissileExplosion") && Constants.CURRENT_LEVEL != 27)
            {
                DailyChallanges_Manager.UpdateDailyChallengeObjectCounter((int)DailyChallengeModeType.ChallengeType_HomingMissile, 1);
            }
            else if (c.transform.parent.name.Contains("DynamiteExplosion") && Constants.GameMode == 4)
            {
                DailyChallanges_Manager.UpdateDailyChallengeObjectCounter((int)DailyChallengeModeType.ChallengeType_Angel_Dynamite, 1);
            }
            else if (c.transform.parent.name.Contains("BlastBoxExplosion"))
            {
                Achievements_Manager.UpdateAchievementObjectCounter((int)ObjectivesType.ObjectType_BlastZombies, 1);
            }
            else if (c.transform.parent.name.Contains("RedBombExplosion"))
            {
                Achievements_Manager.UpdateAchievementObjectCounter((int)ObjectivesType.ObjectType_BombZombies, 1);
            }
            // Every blast kill counts here, whatever its source.
            DailyChallanges_Manager.UpdateDailyChallengeObjectCounter((int)DailyChallengeModeType.ChallengeType_ZombieBlast, 1);
            if (!name.Contains("Ghost"))
            {
                // For a zombie hanging from an air balloon, the joint and the whole balloon parent
                // are removed before the ragdoll replaces the zombie.
                if (transform.parent.name.Contains("AirBalloon"))
                {
                    Destroy(transform.GetComponent<FixedJoint>());
                    Transform AirBalloon = transform.parent;
                    Destroy(AirBalloon.gameObject);
                }
                bombObjectPosition = c.transform.position.x;
                // Passing true gives the ragdoll the grey tint and fire effect and selects the
                // higher blast score.
                CreateRagdoll(true);
            }
            else
            {
                // Ghosts make no ragdoll; they score a flat 1100 and their own script removes
                // them.
                ReadFullLevel.UpdateScore(1100, true, transform.position);
                StartCoroutine(GetComponent<GhostZombieScript>().DestroyGhost());
            }
        }
        else if (c.name == "PoisonSphere" && !isZombieDied)
        {
            isZombieDied = true;
            isDiedWithPoison = true;
            // Add to DailyChallaneges
            DailyChallanges_Manager.UpdateDailyChallengeObjectCounter((int)DailyChallengeModeType.ChallengeType_Zombie_PoisonExplosive, 1);
            if (!transform.name.Contains("Ghost"))
            {
                // Started by name. DestroyZombie delays the ragdoll by 1 second outside GameMode
                // 5, and isBomb stays false, so there is no throw and no blast score.
                StartCoroutine("DestroyZombie");
            }
            else
            {
                StartCoroutine(GetComponent<GhostZombieScript>().DestroyGhost());
            }
        }
        else if (c.name.Contains("ShieldPower") && !isZombieDied)
        {
            isZombieDied = true;
            // The shield plays its own reaction at once, while the zombie is removed after a short
            // delay.
            c.GetComponent<InnocentBoyShieldAnimation>().CloudAngerAnimation();
            StartCoroutine(DestroyByShieldPower());
        }
    }

    IEnumerator DestroyByShieldPower()
    {
        // The 0.2 second wait lets the shield's reaction start before the zombie disappears.
        yield return new WaitForSeconds(0.2f);

        // Scores a flat 1500 and skips CalculateScore, because no ragdoll is made.
        ReadFullLevel.UpdateScore(1500, true, transform.position);
        // Spawns a pooled particle renamed ZombieSkeleton under the scene root, with an
        // AudioSource and a RagdollScript added to it.
        Transform skeleton = InstantiatePoolObject.SpawnPoolObject("ZombieDieParticle");
        skeleton.parent = transform.root;
        skeleton.name = "ZombieSkeleton";
        skeleton.gameObject.AddComponent<AudioSource>();
        skeleton.gameObject.AddComponent<RagdollScript>();
        skeleton.position = transform.position;

        Destroy(gameObject);
    }

    void OnParticleCollision(GameObject other)
    {
        // Any particle collision kills the zombie, with no speed threshold.
        if (!isZombieDied)
        {
            isZombieDied = true;
            if (!name.Contains("Ghost"))
            {
                CreateRagdoll();
            }
            else
            {
                GetComponent<tk2dSpriteAnimator>().Play("GhostZombieDeath");
                SendMessage("DestroyGhost");
            }
        }
    }

    /// <summary>
    /// Generates the ragdoll zombie.
    /// </summary>
    /// <param name="c">C.</param>
    void GenerateRagdollZombie(Collision c)
    {
        // Death needs only one axis over its threshold. With thresholds 0.5 and 1, a relative
        // velocity of (0.3, -1.2) kills because |-1.2| > 1.
        if ((Mathf.Abs(c.relativeVelocity.x) > impactForceX) || (Mathf.Abs(c.relativeVelocity.y) > impactForceY))
        {
            isZombieDied = true;
            // Disabling the collider stops further collision callbacks during the frames before
            // the object is destroyed.
            collider.enabled = false;
            // Hits from layer 13 still kill but are not counted toward the Zombie_Died challenge.
            if (c.gameObject.layer != 13)
            {
                DailyChallanges_Manager.UpdateDailyChallengeObjectCounter((int)DailyChallengeModeType.ChallengeType_Zombie_Died, 1);
            }
            if (c.collider.name.Contains("Box"))
            {
                Achievements_Manager.UpdateAchievementObjectCounter((int)ObjectivesType.ObjectType_HitZombies, 1);
            }
            else if (c.collider.name.Contains("RollingBall"))
            {
                Achievements_Manager.UpdateAchievementObjectCounter((int)ObjectivesType.ObjectType_RollingZombies, 1);
            }
            if (!name.Contains("Ghost"))
            {
                CreateRagdoll();
            }
            else
            {
                transform.GetComponent<tk2dSpriteAnimator>().Play("GhostZombieDeath");
                SendMessage("DestroyGhost");
            }
        }
    }


    IEnumerator DestroyZombie()
    {
        // Poison deaths show for 1 second before the ragdoll appears, except in GameMode 5, where
        // the ragdoll appears at once.
        if (Constants.GameMode != 5)
        {
            yield return new WaitForSeconds(1);
            CreateRagdoll();
        }
        else
        {
            CreateRagdoll();
        }
    }

    public void CreateRagdoll(bool isDiedWithBlast = false)
    {
        // The prisoner never gets a ragdoll; it goes to the else branch instead.
        if (name != "PrisonerZombieWithoutRagdoll")
        {
            Transform ragdoll = transform.root.GetComponent<InstantiatePoolObject>().SpawnObjectFromPool(zombieRagdoll);

            if (isDiedWithPoison)
            {
                ragdoll.GetComponent<RagdollScript>().StartPoisonEffect();
            }

            if (!name.Contains("HangingZombie-1"))
            {
                ragdoll.rotation = transform.rotation;
                // The ragdoll keeps the zombie's rotation and is placed at z = -5.1.
                ragdoll.position = new Vector3(transform.position.x, transform.position.y,-5.1f);
            }
            else
            {
                // HangingZombie-1 becomes an upside-down ragdoll, lowered by 0.6.
                ragdoll.eulerAngles = new Vector3(0, 0, 180);
                ragdoll.position = new Vector3(transform.position.x, transform.position.y - 0.6f, -5.1f);
            }

            // If the hanging zombie's grandparent holds a BalloonParant, the balloon's tween is
            // stopped and a constant upward force of 50 lets it float away.
            if (transform.parent.name.Contains("Hanging") && transform.parent.parent.FindChild("BalloonParant"))
            {
                GameObject balloon = transform.parent.parent.FindChild("BalloonParant").FindChild("Balloon").gameObject;

                iTween.Stop(balloon);
                balloon.rigidbody.isKinematic = false;
                balloon.AddComponent<ConstantForce>();
                balloon.rigidbody.constantForce.force = new Vector3(0, 50, 0);
            }

            if (isBomb)
            {
                // The ragdoll is thrown away from the explosion's X, with the same kick on either
                // side.
                if (ragdoll.position.x - bombObjectPosition > 0)
                {
                    // VelocityChange adds 20 units per second straight to the velocity, ignoring
                    // mass, so every ragdoll gets the same kick.
                    ragdoll.rigidbody.AddForce(20, 20, 0, ForceMode.VelocityChange);
                }
                else
                {
                    ragdoll.rigidbody.AddForce(-20, 20, 0, ForceMode.VelocityChange);
                }
            }

            if (isDiedWithBlast)
            {
                // Halves the colour of every directly child sprite to show burning.
                foreach (Transform child in ragdoll)
                {
                    if (child.GetComponent<tk2dSprite>())
                    {
                        child.GetComponent<tk2dSprite>().color = new Color(0.5f, 0.5f, 0.5f, 1);
                    }
                }
                Transform fire = InstantiatePoolObject.SpawnPoolObject("ZombieFireParticle");
                fire.name = "ZombieFireParticle";
                fire.parent = ragdoll;
                fire.localPosition = new Vector3(0, -1.0f, -0.1f);
            }
        }
        else
        {
            // Removes the prisoner from the level's zombie counts and refreshes the target text.
            Constants.no_of_zombies--;
            Constants.LevelTotalZombies--;

            DailyChallanges_Manager.UpdateDailyChallengeObjectCounter((int)DailyChallengeModeType.ChallengeType_Prisoner, 1);
            if (Constants.GameMode == 3)
            {
                Achievements_Manager.UpdateAchievementObjectCounter((int)ObjectivesType.ObjectType_DestroyPrisoners, 1);
            }
            ReadFullLevel.UpdateTargetText();
            
            // Completes the level after 2 seconds when the last zombie in normal mode is a
            // prisoner.
            if ((Constants.no_of_zombies <= 0 && Constants.GameMode == (int)Constants.GAMEMODE.NORMAL))
            {
                transform.root.GetComponent<GamePlayCameraScript>().CallLevelCompletedWithDelay(2);
            }
            GameObject explosion = InstantiatePoolObject.SpawnPoolObject("PrisonZombieExplosion").gameObject;
            // The pooled explosion removes itself after 3 seconds and sits at the prisoner's
            // Chest.
            explosion.AddComponent<AutoDestroyScript>().DestoryGameObject(3, null);
            explosion.transform.position = transform.FindChild("Chest").position;
        }
        // Both branches score before the object is destroyed, because CalculateScore reads this
        // object's name.
        CalculateScore(isDiedWithBlast);
        Destroy(gameObject);
    }

    /// <summary>
    /// Moves the zombie in the predicted path
    /// </summary>
    /// <param name="minspeed">Minimum speed of this particular zombie</param>
    /// <param name="maxspeed">Maximum Speed of the zombie</param>
    public void MoveZombie(float minspeed, float maxspeed, List<Vector3> zombiepositionslist, float extraPos)
    {
        // The list needs at least two points, because the first leg reads index 0 and index 1.
        ZombiePositions = zombiepositionslist;
        listStartIndex++;
        rigidbody.isKinematic = true;
        speed = UnityEngine.Random.Range(minspeed, maxspeed);
        walkingSpriteAnimator = transform.FindChild("ZombieAnimations").GetComponent<tk2dSpriteAnimator>();
        walkingSpriteAnimator.Play("ZombieWalking");
        tk2dSpriteAnimationClip clip = walkingSpriteAnimator.CurrentClip;
        // A new clip is built from the current one, so the walk fps of this zombie's playback can
        // change. For example, speed 1.3 gives Floor(5.2) = 5 fps.
        tk2dSpriteAnimationClip newAnim = new tk2dSpriteAnimationClip(clip);
        newAnim.fps = (Mathf.Floor(speed * 4f));
        walkingSpriteAnimator.Play(newAnim);

        flipSprite = transform.FindChild("ZombieAnimations").GetComponent<tk2dSprite>();
        float dx, dy, angle;
        // With extraPos 0, the sprite is flipped and the heading runs from the previous point to
        // the next. From (0,0) to (2,2) that gives 45 degrees. Otherwise the vector is reversed,
        // so the same leg gives -135.
        if (extraPos == 0)
        {
            flipSprite.FlipX = true;
            dx = ZombiePositions[listStartIndex].x - ZombiePositions[listStartIndex - 1].x;
            dy = ZombiePositions[listStartIndex].y - ZombiePositions[listStartIndex - 1].y;
            angle = Mathf.Atan2(dy, dx) * Mathf.Rad2Deg;
        }
        else
        {
            dx = ZombiePositions[listStartIndex - 1].x - ZombiePositions[listStartIndex].x;
            dy = ZombiePositions[listStartIndex - 1].y - ZombiePositions[listStartIndex].y;
            angle = Mathf.Atan2(dy, dx) * Mathf.Rad2Deg;
        }

        transform.rotation = Quaternion.Euler(new Vector3(0, 0, angle));

        extraPos_Test = extraPos;
        // Each target is raised by 1 on Y. The oncomplete callback chains the next leg.
        iTween.MoveTo(gameObject, iTween.Hash("x", ZombiePositions[listStartIndex].x, "y", ZombiePositions[listStartIndex].y + 1, "speed", speed, "easeType", "linear", "oncomplete", "MoveZombieToOtherPoint"));
    }

    /// <summary>
    /// Moves the zombie to other point based on the predicted path
    /// </summary>
    void MoveZombieToOtherPoint()
    {
        // At the last point no new tween starts, so the walk simply ends there.
        if (listStartIndex < ZombiePositions.Count - 1)
        {
            // The fps comes from the leg just finished, measured before the index moves. A 6-unit
            // leg gives 3 fps.
            float walkFps = (Vector3.Distance(ZombiePositions[listStartIndex], ZombiePositions[listStartIndex - 1]) / 2);
            listStartIndex++;
            float dx, dy, angle;
            if (extraPos_Test == 0)
            {
                dx = ZombiePositions[listStartIndex].x - ZombiePositions[listStartIndex - 1].x;
                dy = ZombiePositions[listStartIndex].y - ZombiePositions[listStartIndex - 1].y;
                angle = Mathf.Atan2(dy, dx) * Mathf.Rad2Deg;
            }
            else
            {
                dx = ZombiePositions[listStartIndex - 1].x - ZombiePositions[listStartIndex].x;
                dy = ZombiePositions[listStartIndex - 1].y - ZombiePositions[listStartIndex].y;
                angle = Mathf.Atan2(dy, dx) * Mathf.Rad2Deg;
            }

            // Turns toward the new heading over 0.5 seconds while the move tween runs.
            iTween.RotateTo(gameObject, iTween.Hash("z", angle, "time", 0.5f, "easetype", "linear"));

            // Plays when the new target is the second-to-last point. For example, with 5 points
            // this happens when the index becomes 3, as long as SOUND_STATUS is 0 and the innocent
            // character is not being beaten.
            if ((listStartIndex + 2 == ZombiePositions.Count) && !InnocentBoyScript.isZombieBeating && Constants.SOUND_STATUS == 0)
            {
                audio.clip = a_zombiesound;
                audio.Play();
            }

            // On level 29, the help screen opens once, when the final leg begins; the saved
            // LevelInstruction flag stops it from showing again.
            if (Constants.CURRENT_LEVEL == 29 && (listStartIndex + 1 == ZombiePositions.Count))
            {
                if (PlayerPrefs.GetInt("LevelInstruction", 0) == 0)
                {
                    PlayerPrefs.SetInt("LevelInstruction", 1);
                    transform.root.GetComponent<HelpManager>().ShowHelpLevel29();
                }
            }

            // Sets the fps of the clip the animator is playing now, which after MoveZombie is the
            // clip it built.
            walkingSpriteAnimator.CurrentClip.fps = walkFps;
            iTween.MoveTo(gameObject, iTween.Hash("x", ZombiePositions[listStartIndex].x, "y", ZombiePositions[listStartIndex].y + 1, "speed", speed, "easetype", "linear", "oncomplete", "MoveZombieToOtherPoint"));
        }
    }

    void CalculateScore(bool isDiedWithBlast)
    {
        // Points are chosen by the exact object name, and names not listed score nothing. Each
        // type gives a higher score for a blast death. For example, ZombieWithoutRagdoll gives
        // 347, or 600 when blasted.
        switch (name)
        {
            case "AncientKingZombieWithoutRagdoll":
                if (!isDiedWithBlast)
                {
                    ReadFullLevel.UpdateScore(1818, true, transform.position);
                }
                else
                {
                    ReadFullLevel.UpdateScore(2100, true, transform.position);
                }
                break;
            case "BossZombieWithoutRagdoll":
                if (!isDiedWithBlast)
                {
                    ReadFullLevel.UpdateScore(411, true, transform.position);
                }
                else
                {
                    ReadFullLevel.UpdateScore(600, true, transform.position);
                }
                break;
            case "BridalZombie":
                if (!isDiedWithBlast)
                {
                    ReadFullLevel.UpdateScore(358, true, transform.position);
                }
                else
                {
                    ReadFullLevel.UpdateScore(600, true, transform.position);
                }
                break;
            case "CheerleaderZombieWithoutRagdoll":
                if (!isDiedWithBlast)
                {
                    ReadFullLevel.UpdateScore(358, true, transform.position);
                }
                else
                {
                    ReadFullLevel.UpdateScore(600, true, transform.position);
                }
                break;
            case "ChefZombieWithoutRagdoll":
                if (!isDiedWithBlast)
                {
                    ReadFullLevel.UpdateScore(259, true, transform.position);
                }
                else
                {
                    ReadFullLevel.UpdateScore(600, true, transform.position);
                }
                break;
            case "PrisonerZombieWithoutRagdoll":
                if (!isDiedWithBlast)
                {
                    ReadFullLevel.UpdateScore(1234, true, transform.position);
                }
                else
                {
                    ReadFullLevel.UpdateScore(1750, true, transform.position);
                }
                break;
            case "RichLadyZombieWithoutRagdoll":
                if (!isDiedWithBlast)
                {
                    ReadFullLevel.UpdateScore(1015, true, transform.position);
                }
                else
                {
                    ReadFullLevel.UpdateScore(1300, true, transform.position);
                }
                break;
            case "TaporiZombieWithoutRagdoll":
                if (!isDiedWithBlast)
                {
                    ReadFullLevel.UpdateScore(1551, true, transform.position);
                }
                else
                {
                    ReadFullLevel.UpdateScore(1850, true, transform.position);
                }
                break;
            case "TarzanZombieWithoutRagdoll":
                if (!isDiedWithBlast)
                {
                    ReadFullLevel.UpdateScore(1551, true, transform.position);
                }
                else
                {
                    ReadFullLevel.UpdateScore(1850, true, transform.position);
                }
                break;
            case "TennisZombieWithoutRagdoll":
                if (!isDiedWithBlast)
                {
                    ReadFullLevel.UpdateScore(351, true, transform.position);
                }
                else
                {
                    ReadFullLevel.UpdateScore(600, true, transform.position);
                }
                break;
            case "ZombieWithoutRagdoll":
                if (!isDiedWithBlast)
                {
                    ReadFullLevel.UpdateScore(347, true, transform.position);
                }
                else
                {
                    ReadFullLevel.UpdateScore(600, true, transform.position);
                }
                break;
            // All three hanging variants share one score pair.
            case "HangingBridal":
            case "HangingZombie":
            case "HangingZombie-1":
                if (!isDiedWithBlast)
                {
                    ReadFullLevel.UpdateScore(394, true, transform.position);
                }
                else
                {
                    ReadFullLevel.UpdateScore(650, true, transform.position);
                }
                break;
        }
    }

    /// <summary>
    /// Raises the became invisible event.
    /// </summary>
    void OnBecameInvisible()
    {
        if (gameObject.activeInHierarchy)
        {
            // Only in normal mode, after the 4 second load delay, and never for ghosts.
            if (Constants.GameMode == (int)Constants.GAMEMODE.NORMAL  && isLevelLoaded && !name.Contains("Ghost"))
            {
                // Started by name so that OnBecameVisible can stop it by the same name.
                StartCoroutine("CallLevelFail");
            }
        }
    }

    IEnumerator CallLevelFail()
    {
        // Waits 1 second and then ends.
        yield return new WaitForSeconds(1);
    }

    void OnBecameVisible()
    {
        // Stopping by name works only because CallLevelFail was started with its string name.
        StopCoroutine("CallLevelFail");
    }
}
