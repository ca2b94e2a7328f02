/*
 * Drives a bat enemy. Start turns the parent's authored X or Y rotation into a ping-pong patrol of
 * the parent with iTween, adds a small local bob on the bat, and blinks the eye on a timer.
 * Horizontal patrols mirror the four sprites through ChangeDirection, and vertical patrols pause
 * and restart the bob through StopAnimation and StartAnimation. Collisions and triggers set isDied
 * once, award score and counters based on what hit the bat, then schedule DestroyBat. DestroyBat
 * updates the shared zombie counts, may finish the level, spawns a particle and destroys the
 * parent.
 */
using System.Collections;
using UnityEngine;

public class BatScript : MonoBehaviour
{
    /// <summary>
    /// Set by the first hit that counts, so later hits within the same life add no score or
    /// counters.
    /// </summary>
    bool isDied;
    /// <summary>
    /// Chooses the direction of the next bob in StartAnimation. The positive Y branch sets it, so
    /// that bat's first restarted bob goes down.
    /// </summary>
    bool isUpDown;
    tk2dSprite bodySprite, eyeSprite, wing1Sprite, wing2Sprite;
    tk2dSpriteAnimator EyeAnimationSprite;
    Transform Eye;

    void Start()
    {
        Eye = transform.FindChild("Eye");
        bodySprite = transform.GetComponent<tk2dSprite>();
        eyeSprite = Eye.GetComponent<tk2dSprite>();
        EyeAnimationSprite = Eye.GetComponent<tk2dSpriteAnimator>();
        wing1Sprite = transform.FindChild("FrontWing").GetComponent<tk2dSprite>();
        wing2Sprite = transform.FindChild("BackWing").GetComponent<tk2dSprite>();
        if (transform.parent.eulerAngles.x > 0.5f && transform.parent.eulerAngles.x < 10)
        {
            // Tilting the parent on X between 0.5 and 10 degrees encodes a rightward patrol of
            // that many units. For example, 4 degrees at x = 2 ping-pongs the parent between x = 2
            // and x = 6. The tween reads the angles before the lines below zero them.
            iTween.MoveTo(transform.parent.gameObject, iTween.Hash("oncomplete", "ChangeDirection", "oncompletetarget",
                 gameObject, "x", transform.parent.eulerAngles.x + transform.parent.position.x, "loopType", "PingPong", "time", transform.eulerAngles.x, "delay", 1f, "easeType", "linear"));
            transform.parent.eulerAngles = new Vector3(0, 0, transform.parent.eulerAngles.z);
            // Bobs the bat 0.2 units up and down in local space, independent of the parent's
            // patrol tween.
            iTween.MoveTo(gameObject, iTween.Hash("islocal", true, "y", transform.localPosition.y + 0.2f, "time", 0.2f, "easetype", "linear", "looptype", "pingpong"));
            // Starts one flip immediately. ChangeDirection is also named as the oncomplete message
            // of the patrol tween above.
            StartCoroutine("ChangeDirection");
        }
        else if (transform.parent.eulerAngles.x > 354 && transform.parent.eulerAngles.x < 360)
        {
            // Angles just under 360 encode a leftward patrol of 360 minus the angle. For example,
            // 357 degrees at x = 2 ping-pongs the parent between x = 2 and x = -1.
            iTween.MoveTo(transform.parent.gameObject, iTween.Hash("oncomplete", "ChangeDirection", "oncompletetarget",
                gameObject, "x", transform.parent.position.x - (360f - transform.parent.eulerAngles.x), "loopType", "PingPong", "time", 360 - transform.eulerAngles.x, "delay", 1f, "easeType", "linear"));
            transform.parent.eulerAngles = new Vector3(0, 0, transform.parent.eulerAngles.z);
            iTween.MoveTo(gameObject, iTween.Hash("islocal", true, "y", transform.localPosition.y + 0.2f, "time", 0.2f, "easetype", "linear", "looptype", "pingpong"));
        }
        else if (transform.parent.eulerAngles.y > 0.5f && transform.parent.eulerAngles.y < 10)
        {
            // Vertical patrol of the parent. Each leg stops the bat's own tweens when it starts
            // and restarts a bob when it completes, and no sprite flip happens.
            iTween.MoveTo(transform.parent.gameObject, iTween.Hash("onstart", "StopAnimation", "onstarttarget",
                gameObject, "y", transform.parent.eulerAngles.y + transform.parent.position.y, "loopType", "PingPong", "time", transform.eulerAngles.y, "delay", 1f, "easeType", "linear",
                "oncomplete", "StartAnimation", "oncompletetarget", gameObject));
            transform.parent.eulerAngles = new Vector3(0, 0, transform.parent.eulerAngles.z);
            // Makes the first StartAnimation call take the downward branch.
            isUpDown = true;
        }
        else if (transform.parent.eulerAngles.y > 354 && transform.parent.eulerAngles.y < 360)
        {
            // Downward patrol. The distance and the time both come from 360 minus the bat's world
            // Y angle, so 356 moves the parent 4 units down in 4 seconds.
            iTween.MoveTo(transform.parent.gameObject, iTween.Hash("onstart", "StopAnimation", "onstarttarget",
                gameObject, "y", transform.parent.position.y - (360 - transform.eulerAngles.y), "loopType", "PingPong", "time", 360 - transform.eulerAngles.y, "delay", 1f, "easeType",
                "linear", "oncomplete", "StartAnimation", "oncompletetarget", gameObject));
            transform.parent.eulerAngles = new Vector3(0, 0, transform.parent.eulerAngles.z);
        }

        // Clears the bat's own X and Y tilt once it has been read, keeping Z, and resets scale so
        // the sprites show unrotated.
        transform.eulerAngles = new Vector3(0, 0, transform.eulerAngles.z);
        transform.localScale = Vector3.one;
        // The random first delay of 1 to 2 seconds desynchronises blinking between bats, and each
        // blink then repeats every 2.5 seconds.
        InvokeRepeating("EyeAnimation", Random.Range(1f, 2f), 2.5f);
    }

    void EyeAnimation()
    {
        EyeAnimationSprite.Play();
    }

    IEnumerator ChangeDirection()
    {
        // Waits one second before flipping, matching the one-second delay given to the patrol
        // tween.
        yield return new WaitForSeconds(1);
        if (!bodySprite.FlipX)
        {
            bodySprite.FlipX = true;
            eyeSprite.FlipX = true;
            // Mirrors the eye across the body's origin, so an eye at local x 0.3 moves to -0.3.
            // Both branches negate it, so flipping twice restores the original position.
            Eye.localPosition = new Vector3(Eye.localPosition.x * -1, Eye.localPosition.y, Eye.localPosition.z);
            wing1Sprite.FlipX = true;
            wing2Sprite.FlipX = true;
        }
        else
        {
            bodySprite.FlipX = false;
            eyeSprite.FlipX = false;
            Eye.localPosition = new Vector3(Eye.localPosition.x * -1, Eye.localPosition.y, Eye.localPosition.z);
            wing1Sprite.FlipX = false;
            wing2Sprite.FlipX = false;
        }
    }

    void StopAnimation()
    {
        // Stops only the tweens on the bat itself, which is the bob. The parent's patrol tween
        // keeps running.
        iTween.Stop(gameObject);
    }

    void StartAnimation()
    {
        // Alternates the sign of the bob offset on each call, so successive legs start from
        // opposite sides.
        if (!isUpDown)
        {
            isUpDown = true;
            iTween.MoveTo(gameObject, iTween.Hash("islocal", true, "y", transform.localPosition.y + 0.2f, "time", 0.2f, "easetype", "linear", "looptype", "pingpong"));
        }
        else
        {
            isUpDown = false;
            iTween.MoveTo(gameObject, iTween.Hash("islocal", true, "y", transform.localPosition.y - 0.2f, "time", 0.2f, "easetype", "linear", "looptype", "pingpong"));
        }
    }

    void OnCollisionEnter(Collision c)
    {
        // Any nonzero relative speed on X or Y counts as a kill, including very light contacts.
        if (Mathf.Abs(c.relativeVelocity.x) > 0 || Mathf.Abs(c.relativeVelocity.y) > 0)
        {
            if (!isDied)
            {
                isDied = true;

                // Contacts from layer 13 still kill the bat but do not advance the zombie-died
                // daily challenge.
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

                iTween.Stop(gameObject);
                ReadFullLevel.UpdateScore(1151, true, transform.position);
                // Schedules DestroyBat with zero delay instead of calling it directly inside the
                // collision callback.
                Invoke("DestroyBat", 0);
            }
        }
    }

    void OnTriggerEnter(Collider c)
    {
        if (c.name == "ArrowTip")
        {
            if (!isDied)
            {
                isDied = true;
                iTween.Stop(gameObject);
                // The score adds the arrow's own arrowScore to 1250, which requires the ArrowTip's
                // parent to carry an ArrowScript.
                ReadFullLevel.UpdateScore(1250 + c.transform.parent.GetComponent<ArrowScript>().arrowScore, true, transform.position);

                // Drill, shape-cutter, bomb and laser arrows are left alive so they can keep
                // flying. Every other arrow is destroyed on hitting the bat.
                if (c.transform.parent.tag != "DrillArrow" && c.transform.parent.tag != "ShapeCutterArrow" && c.transform.parent.tag != "BombArrow" && c.transform.parent.tag != "LaserArrow")
                {
                    Destroy(c.transform.parent.gameObject);
                }

                if (c.transform.parent.tag == "TrippleShotArrow")
                {
                    DailyChallanges_Manager.UpdateDailyChallengeObjectCounter(4, 1);
                }
                else if (c.transform.parent.tag == "TapArrow")
                {
                    DailyChallanges_Manager.UpdateDailyChallengeObjectCounter(23, 1);
                }
                else if (c.transform.parent.tag == "DrillArrow")
                {
                    DailyChallanges_Manager.UpdateDailyChallengeObjectCounter(5, 1);
                    DailyChallanges_Manager.UpdateDailyChallengeObjectCounter(37, 1);
                }
                else if (c.transform.parent.tag == "LaserArrow")
                {
                    DailyChallanges_Manager.UpdateDailyChallengeObjectCounter(12, 1);
                    Achievements_Manager.UpdateAchievementObjectCounter(5, 1);
                }

                else if (c.transform.parent.tag == "ShapeCutterArrow")
                {
                    DailyChallanges_Manager.UpdateDailyChallengeObjectCounter(31, 1);
                }

                Invoke("DestroyBat", 0);
            }
        }
        else if (c.name == "Sphere")
        {
            if (!isDied)
            {
                isDied = true;

                if (c.transform.parent.name.Contains("ArrowDetonator"))
                {
                    DailyChallanges_Manager.UpdateDailyChallengeObjectCounter((int)DailyChallengeModeType.ChallengeType_Arrow_Detonator, 1);
                }
                else if (c.transform.parent.name.Contains("HomingMissileExplosion") && Constants.CURRENT_LEVEL != 27)
                {
                    DailyChallanges_Manager.UpdateDailyChallengeObjectCounter((int)DailyChallengeModeType.ChallengeType_HomingMissile, 1);
                }
                else if (c.transform.parent.name.Contains("BlastBoxExplosion"))
                {
                    Achievements_Manager.UpdateAchievementObjectCounter((int)ObjectivesType.ObjectType_BlastZombies, 1);
                }
                else if (c.transform.parent.name.Contains("RedBombExplosion"))
                {
                    Achievements_Manager.UpdateAchievementObjectCounter((int)ObjectivesType.ObjectType_BombZombies, 1);
                }

                // Every explosion kill advances the blast challenge, in addition to any
                // source-specific counter above.
                DailyChallanges_Manager.UpdateDailyChallengeObjectCounter((int)DailyChallengeModeType.ChallengeType_ZombieBlast, 1);
                ReadFullLevel.UpdateScore(1350, true, transform.position);

                Invoke("DestroyBat", 0);
            }
        }

        else if (c.name == "PoisionSphere")
        {
            if (!isDied)
            {
                isDied = true;
                ReadFullLevel.UpdateScore(1350, true, transform.position);
                // Poison kills the bat one second after contact instead of immediately. isDied
                // blocks any other hit in the meantime.
                Invoke("DestroyBat", 1);

            }
        }
    }

    void DestroyBat()
    {
        // Both shared counters drop by one per bat. no_of_zombies going to zero or below is what
        // ends the level.
        Constants.no_of_zombies = Constants.no_of_zombies - 1;
        Constants.LevelTotalZombies = Constants.LevelTotalZombies - 1;
        if (Constants.no_of_zombies <= 0)
        {
            if (Constants.GameMode == (int)Constants.GAMEMODE.NORMAL)
            {
                // Only normal mode completes the level here. The call goes through the camera
                // script on the scene root and fires after a delay of 2.
                transform.root.GetComponent<GamePlayCameraScript>().CallLevelCompletedWithDelay(2);
            }
        }

        ReadFullLevel.UpdateTargetText();

        iTween.Stop(gameObject);
        transform.GetComponent<tk2dSpriteAnimator>().Stop();

        DailyChallanges_Manager.UpdateDailyChallengeObjectCounter(22, 1);
        Achievements_Manager.UpdateAchievementObjectCounter(4, 1);
        Achievements_Manager.UpdateAchievementObjectCounter(15, 1);
        DailyChallanges_Manager.UpdateDailyChallengeObjectCounter(1, 1);
        DailyChallanges_Manager.UpdateDailyChallengeObjectCounter(44, 1);
        // Mode 2 advances counter 8 only while ReadFullLevel.isBowAttached is true. Mode 3
        // advances counter 15.
        if (Constants.GameMode == 2 && ReadFullLevel.isBowAttached)
        {
            DailyChallanges_Manager.UpdateDailyChallengeObjectCounter(8, 1);
        }
        else if (Constants.GameMode == 3)
        {
            DailyChallanges_Manager.UpdateDailyChallengeObjectCounter(15, 1);
        }

        GameObject _batParticle = UIManager.UIinstance.SpawnObjectFromResource("Prefabs", "BatParticle");
        _batParticle.transform.position = transform.position;
        // Reparenting the particle to the root keeps it alive when the bat's parent is destroyed
        // below.
        _batParticle.transform.parent = transform.root;
        if (Constants.SOUND_STATUS == 0)
        {
            _batParticle.audio.Play();
        }
        // Destroying the parent also removes the bat and its patrol tween.
        Destroy(transform.parent.gameObject);
    }
}
