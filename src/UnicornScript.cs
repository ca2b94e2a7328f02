/*
 * Flies a unicorn sprite across the screen by tweening its parent object from one horizontal edge
 * to the other. Start reads the parent's rotation to pick the speed and direction, then starts the
 * flight with SetPosition. Partway through, the flight starts a red tint that pulses back and
 * forth. An arrow or blast trigger stops the flight, drops any rope, updates score and challenge
 * counters, and destroys the parent. A zombie unicorn that reaches the far edge in normal mode
 * fails the level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UnicornScript : MonoBehaviour {

    /// <summary>
    /// Horizontal start and end of the flight; endPos is always the mirror of startPos.
    /// </summary>
    private float startPos, endPos;
    private bool isUnicornDied;
    /// <summary>
    /// Divides the base flight time of 40, so a speed of 2 makes the crossing take 20 seconds.
    /// </summary>
    private float speed = 1;
    /// <summary>
    /// Set only on the blast path; it selects 2100 rather than 2000 points for a zombie.
    /// </summary>
    private bool isDiedWithBlast;

    public AudioClip a_angelunicorn, a_zombieunicorn;

    private tk2dSprite spriteUnicorn;


    /// <summary>
    /// The parent's x rotation sets the speed. Any angle at or below 0.5 falls back to 1.
    /// </summary>
    IEnumerator Start() {
        if (transform.parent.eulerAngles.x > 0.5f)
            speed = transform.parent.eulerAngles.x;
        else
            speed = 1f;

        // A y rotation of 179 or more flies right to left. With an aspect of 1.5, startPos is 30
        // and endPos is -30. The particle child is moved to match the flipped facing.
        if (transform.parent.eulerAngles.y >= 179) {
            startPos = 20 * AspectGetter.CurrentAspectRatio;
            endPos = -startPos;
            transform.FindChild("UnicornParticle").localPosition = new Vector3(0.75f, -1f, -0.5f);
        }
        else {
            startPos = -20 * AspectGetter.CurrentAspectRatio;
            endPos = -startPos;
        }

        yield return new WaitForSeconds(0.1f);
        // On level 55 the flight is not started here and waits for MoveAngelUnicorn. The sprite is
        // fetched after this call, but the tint coroutine that uses it starts only after
        // SetPosition's waits.
        if (Constants.CURRENT_LEVEL != 55)  StartCoroutine(SetPosition());

        spriteUnicorn = GetComponent<tk2dSprite>();
    }

    public void MoveAngelUnicorn() {
        StartCoroutine(SetPosition());
    }

    public IEnumerator SetPosition() {
        transform.parent.position = new Vector3(startPos, transform.parent.position.y, -5f);

        if (transform.name == "ZombieUnicorn") {
            PlaySound(a_zombieunicorn);
        }
        else {
            PlaySound(a_angelunicorn);
        }

        // Moves every other child of the grandparent to the unicorn's x. For siblings with four or
        // more children, those children's local x is zeroed so they line up too.
        foreach (Transform sibling in transform.parent.parent) {
            if (sibling.name != transform.parent.name) {
                sibling.position = new Vector3(transform.parent.position.x, sibling.position.y, sibling.position.z);
                if (sibling.childCount >= 4) {
                    foreach (Transform siblingChild in sibling.transform) {
                        siblingChild.localPosition = new Vector3(0, siblingChild.localPosition.y, siblingChild.localPosition.z);
                    }
                }
            }
        }
        yield return new WaitForSeconds(0.2f);
        // The crossing lasts 40/speed seconds, and iTween calls UnicornAnimationComplete on this
        // object when it ends.
        iTween.MoveTo(transform.parent.gameObject, iTween.Hash("x", endPos, "time", 40 / speed, "easetype", "linear", "oncomplete", "UnicornAnimationComplete", "oncompletetarget", this.gameObject));
        // Bobs the sprite 0.2 units up and down in local space every 0.33 seconds, separate from
        // the parent's flight.
        iTween.MoveTo(this.gameObject, iTween.Hash("islocal", true, "y", transform.localPosition.y + 0.2f, "time", 0.33f, "easetype", "linear", "looptype", "pingpong"));
        // Waits half the crossing time before starting the tint.
        yield return new WaitForSeconds(40 / (speed * 2));
        StartCoroutine(StartFadeOutHitEffect());
    }

    /// <summary>
    /// Runs only when the flight tween finishes, which means the unicorn escaped without being hit.
    /// </summary>
    private void UnicornAnimationComplete() {
        if (transform.name == "ZombieUnicorn" && Constants.GameMode == (int)Constants.GAMEMODE.NORMAL) {
            transform.root.GetComponent<GamePlayCameraScript>().CallLevelFailedWithDelay(1, "Zombie Unicorn Flew Away", false);
        }
        Destroy(transform.parent.gameObject);
    }

    /// <summary>
    /// Lowers green and blue from 1 by 0.1 every 0.05 seconds until they reach about 0.5, reddening
    /// the sprite, then hands off to the fade-in. The two coroutines restart each other until the
    /// object is destroyed.
    /// </summary>
    private IEnumerator StartFadeOutHitEffect() {
        if(spriteUnicorn) {
            float colorValue = 1;
            while (true) {
                if (colorValue > 0.5f) {
                    spriteUnicorn.color = new Color(1.0f, colorValue, colorValue, 1.0f);
                    colorValue -= 0.1f;
                    yield return new WaitForSeconds(0.05f);
                } else {
                    break;
                }
            }
            StartCoroutine(StartFadeInHitEffect());
        }
    }

    /// <summary>
    /// Raises green and blue back from 0.5 toward 1 in the same steps, then starts the fade-out
    /// again.
    /// </summary>
    private IEnumerator StartFadeInHitEffect() {
        if (spriteUnicorn) {
            float colorValue = 0.5f;
            while (true) {
                if (colorValue < 1.0f) {
                    spriteUnicorn.color = new Color(1.0f, colorValue, colorValue, 1.0f);
                    colorValue += 0.1f;
                    yield return new WaitForSeconds(0.05f);
                } else {
                    break;
                }
            }
            StartCoroutine(StartFadeOutHitEffect());
        }
    }

    void OnTriggerEnter(Collider c) {
        // isUnicornDied makes only the first arrow or blast count.
        if (c.gameObject.tag.Contains("Arrow") && !isUnicornDied) {
            isUnicornDied = true;
            iTween.Stop(transform.parent.gameObject);
            // Removes the first child's hinge joint and asks the rope script to tear the rope
            // down, so the rope falls away instead of staying attached.
            if (transform.parent.parent.childCount > 1) {
                if (transform.parent.parent.FindChild("RopeParant")) {
                    GameObject ropeParent = transform.parent.parent.FindChild("RopeParant").gameObject;
                    Destroy(ropeParent.transform.GetChild(0).GetComponent<HingeJoint>());
                    ropeParent.GetComponent<RopeParentScript>().CallDestroyRope(string.Empty);
                }
            }
            // Drill, shape-cutter and laser arrows are left alive so they keep flying through.
            if (c.tag != "DrillArrow" && c.tag != "ShapeCutterArrow" && c.tag != "LaserArrow")  Destroy(c.gameObject);

            // The challenge counter is chosen by the tag of the arrow's parent, not of the
            // collider itself.
            if (c.transform.parent.tag == "TrippleShotArrow") {
                DailyChallanges_Manager.UpdateDailyChallengeObjectCounter(4, 1);
            }
            else if (c.transform.parent.tag == "TapArrow") {
                DailyChallanges_Manager.UpdateDailyChallengeObjectCounter(23, 1);
            }
            else if (c.transform.parent.tag == "DrillArrow") {
                DailyChallanges_Manager.UpdateDailyChallengeObjectCounter(5, 1);
                DailyChallanges_Manager.UpdateDailyChallengeObjectCounter(37, 1);
            }
            else if (c.transform.parent.tag == "LaserArrow") {
                DailyChallanges_Manager.UpdateDailyChallengeObjectCounter(12, 1);
                Achievements_Manager.UpdateAchievementObjectCounter(5, 1);
            }
            else if (c.transform.parent.tag == "ShapeCutterArrow") {
                DailyChallanges_Manager.UpdateDailyChallengeObjectCounter(31, 1);
            }
            StartCoroutine(DestroyGameObject());
        }
        else if (c.gameObject.name == "Sphere" && !isUnicornDied) {
            isUnicornDied = true;
            isDiedWithBlast = true;
            iTween.Stop(transform.parent.gameObject);
            if (transform.parent.parent.childCount > 1) {
                // A blast removes the whole rope object at once.
                if (transform.parent.parent.FindChild("RopeParant"))
                    Destroy(transform.parent.parent.FindChild("RopeParant").gameObject);
            }
            if (c.transform.parent.name.Contains("ArrowDetonator")) {
                DailyChallanges_Manager.UpdateDailyChallengeObjectCounter((int)DailyChallengeModeType.ChallengeType_Arrow_Detonator, 1);
            }
            else if (c.transform.parent.name.Contains("HomingMissileExplosion") && Constants.CURRENT_LEVEL != 27) {
                DailyChallanges_Manager.UpdateDailyChallengeObjectCounter((int)DailyChallengeModeType.ChallengeType_HomingMissile, 1);
            }
            else if (c.transform.parent.name.Contains("BlastBoxExplosion")) {
                Achievements_Manager.UpdateAchievementObjectCounter((int)ObjectivesType.ObjectType_BlastZombies, 1);
            }
            else if (c.transform.parent.name.Contains("RedBombExplosion")) {
                Achievements_Manager.UpdateAchievementObjectCounter((int)ObjectivesType.ObjectType_BombZombies, 1);
            }
            // Counted for every blast kill, whatever the explosion source.
            DailyChallanges_Manager.UpdateDailyChallengeObjectCounter((int)DailyChallengeModeType.ChallengeType_ZombieBlast, 1);
            StartCoroutine(DestroyGameObject());
        }
    }

    IEnumerator DestroyGameObject() {
        // Yields once before scoring and destroying.
        yield return new WaitForSeconds(0);
        // An angel unicorn gives 300 points and a new arrow from the bow. Every other unicorn
        // counts as a zombie and lowers the zombie totals.
        if (this.name == "AngelUnicorn") {
            ReadFullLevel.UpdateScore(300, true, transform.position);
            DailyChallanges_Manager.UpdateDailyChallengeObjectCounter(24, 1);
            GameObject.Find("Bow").GetComponent<BowScript>().CreateNewArrowFromAngelUnicorn();
        }
        else {
            DailyChallanges_Manager.UpdateDailyChallengeObjectCounter(28, 1);
            if (!isDiedWithBlast)
                ReadFullLevel.UpdateScore(2000, true, transform.position);
            else
                ReadFullLevel.UpdateScore(2100, true, transform.position);

            Constants.no_of_zombies -= 1;
            Constants.LevelTotalZombies -= 1;
            ReadFullLevel.UpdateTargetText();
            // The last zombie killed in normal mode completes the level after 2 seconds.
            if (Constants.no_of_zombies <= 0 && Constants.GameMode == (int)Constants.GAMEMODE.NORMAL) {
                transform.root.GetComponent<GamePlayCameraScript>().CallLevelCompletedWithDelay(2f);
            }
        }
        Achievements_Manager.UpdateAchievementObjectCounter(15, 1);
        DailyChallanges_Manager.UpdateDailyChallengeObjectCounter(1, 1);
        DailyChallanges_Manager.UpdateDailyChallengeObjectCounter(44, 1);
        // The pooled effect is looked up by this object's name plus "Destroy". It is reparented to
        // the root so it survives the parent's destruction.
        Transform destroyEffect = InstantiatePoolObject.SpawnPoolObject(name + "Destroy");
        destroyEffect.position = transform.position;
        // A SOUND_STATUS of 0 means sound is on, as in PlaySound.
        if (Constants.SOUND_STATUS == 0) {
            destroyEffect.audio.Play();
        }
        destroyEffect.parent = transform.root;
        Destroy(transform.parent.gameObject);
    }

    public void SendUnicornOutOfScreen() {
        // Moves at 2 units per second from the current x. For example, x = 10 and endPos = -30
        // take 20 seconds. No completion callback is set, so this exit never fails the level.
        iTween.MoveTo(transform.parent.gameObject, iTween.Hash("x", endPos, "time", Mathf.Abs(endPos - transform.position.x) / 2, "easetype", "linear", "looptype", "none"));
    }

    void PlaySound(AudioClip clip) {
        // Swaps the clip on the object's AudioSource and plays it, only while sound is on.
        if (Constants.SOUND_STATUS == 0) {
            audio.clip = clip;
            audio.Play();
        }
    }
}
