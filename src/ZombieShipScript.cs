using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// This Script will play zombieship prepare animation and play zombieship ending animation.
/// </summary>

public class ZombieShipScript : MonoBehaviour
{
    private float destinationPoint;//Used to get camera move destination point.
    private float addValueOnComplete = 5;//Used to get camera move addition value.
    private ParticleEmitter ParticleWaterSplash;
    private GameObject ZombieShip;
    private Transform Anchor, DynamicRope;
    private List<Vector3> ZombiePositions;
    private int waypointIndex;
    private bool isLeftToRight;
    public float speed = 2;
    public AudioClip a_leveltimeout;
    public AudioClip a_shipblast1, a_shipblast2;//Used to paly audio

    void Start()
    {
        ZombieShip = transform.gameObject;
        DynamicRope = ZombieShip.transform.FindChild("DynamicRope");
        ZombiePositions = new List<Vector3>();
        // Every sibling except the last is a waypoint. The ship is assumed to be the last child.
        for (int i = 0; i < transform.parent.childCount - 1; i++)///Get zombieship ending position
        {
           Vector3 pos = transform.parent.GetChild(i).position;
            ZombiePositions.Add(pos);
        }

        // Waypoint 0 with X below zero means the ship sails left to right, so it is mirrored and
        // its depths are swapped.
        if (ZombiePositions[0].x < 0)///Check whetther zombie moving from right to left or left to right
        {
            isLeftToRight = true;
            transform.eulerAngles = new Vector3(0, 180, 0);//Change zombieship direction
            // Only 3 and 4 screens set a camera target. Any other count leaves it at 0.
            if (GamePlayCameraScript.totalScreen == 3)//Get destinmation point
            {
                destinationPoint = 24;
            }
            else if (GamePlayCameraScript.totalScreen == 4)
            {
                destinationPoint = 48;
            }
            Transform ship = ZombieShip.transform.FindChild("ShipZombie");
            ship.localPosition = new Vector3(ship.localPosition.x, ship.localPosition.y, -ship.localPosition.z);
            Vector3 ropePosition = DynamicRope.localPosition;
            DynamicRope.localPosition = new Vector3(ropePosition.x, ropePosition.y, 0.1f);
        }
        else
        {
            transform.eulerAngles = new Vector3(0, 0, 0);
            if (GamePlayCameraScript.totalScreen == 3)
            {
                destinationPoint = -24;
            }
            else if (GamePlayCameraScript.totalScreen == 4)
            {
                destinationPoint = -48;
            }
            // addValueOnComplete becomes -5 for right to left, so the final camera nudge follows
            // the ship.
            addValueOnComplete = addValueOnComplete * -1;
        }

        // The waypoint parent is removed only after its positions have been copied.
        GameObject waypointParent = transform.parent.gameObject;
        transform.parent = transform.root;
        Destroy(waypointParent);

        // waypointIndex starts at 1 because waypoint 0 is only used for the direction.
        waypointIndex++;
        Anchor = DynamicRope.FindChild("Anchor");
        Anchor.transform.localScale = new Vector3(1, 1, 1);
        // On level 17, StartLevel is called from elsewhere.
        if (Constants.CURRENT_LEVEL != 17)//If Level is not 17
        {
            StartLevel();
        }

        if (Constants.SOUND_STATUS == 0)
        {
            audio.Play();
        }
    }

    /// <summary>
    /// Start to move from current position
    /// </summary>
    public void StartLevel()
    {
        iTween.MoveTo(gameObject, iTween.Hash("x", ZombiePositions[waypointIndex].x, "y", ZombiePositions[waypointIndex].y, "speed", 1.5f, "easetype", "linear" , "oncomplete", "ChangeMovement", "oncompletetarget", gameObject));
    }

    /// <summary>
    /// Will be called while sepought reach destination
    /// </summary>
    void ChangeMovement()
    {
        // Waypoint 6 is the last one used, so the list needs at least seven entries.
        if (waypointIndex < 6)
        {
            waypointIndex++;
            if (waypointIndex == 6)
            {
                // The distance to the last point over the speed gives the time left at the
                // current speed. If more than 10 seconds remain, the timeout sound starts 10
                // seconds before arrival.
                float waittime = Mathf.Abs(transform.position.x - ZombiePositions[waypointIndex].x * AspectGetter.CurrentAspectRatio);
                waittime = waittime / speed;
                if (waittime > 10)
                {
                    StartCoroutine(StartLevelEndSound(waittime - 10));
                }
                else
                {
                    StartCoroutine(StartLevelEndSound(0));
                }
                // The final X is scaled by the aspect ratio so the ship leaves the wider screens.
                iTween.MoveTo(gameObject, iTween.Hash("x", ZombiePositions[waypointIndex].x * AspectGetter.CurrentAspectRatio, "y", ZombiePositions[waypointIndex].y, "speed", speed, "easetype", "linear", "oncomplete", "ChangeMovement", "oncompletetarget", gameObject));
                iTween.MoveTo(Camera.main.gameObject, iTween.Hash("x", destinationPoint, "speed", speed, "easetype", "linear"));
              
                GameObject.Find("BackgroundCamera").GetComponent<BackgroundCameraScript>().StopShipModeAnimation();
            }
            else
            {
                iTween.MoveTo(gameObject, iTween.Hash("x", ZombiePositions[waypointIndex].x, "y", ZombiePositions[waypointIndex].y , "speed", speed, "easetype", "linear", "oncomplete", "ChangeMovement", "oncompletetarget", gameObject));
                iTween.MoveTo(Camera.main.gameObject, iTween.Hash("x", ZombiePositions[waypointIndex].x, "speed", speed, "easetype", "linear"));

                // Background scrolling starts at the second waypoint and stops at the last.
                if (waypointIndex == 2)
                {
                    GameObject.Find("BackgroundCamera").GetComponent<BackgroundCameraScript>().StartShipModeAnimation(speed , isLeftToRight);
                }
            }
        }
    }

    /// <summary>
    /// Play end sound.
    /// </summary>

    IEnumerator StartLevelEndSound(float delay)
    {
        yield return new WaitForSeconds(delay);
        if (Constants.SOUND_STATUS == 0)
        {
            audio.PlayOneShot(a_leveltimeout);
        }
    }

    public void CheckForLevelFail(bool isMoveCamera = true)
    {
        // Any zombie still alive fails the level. Otherwise the ship explodes for a level
        // completion.
        if (Constants.no_of_zombies > 0)
        {
            transform.root.gameObject.GetComponent<GamePlayCameraScript>().CallLevelFailedWithDelay(0.5f, null, false);
        }
        else
        {
            StartCoroutine(LevelCompleteParticle(isMoveCamera));
        }
    }

    void OnBecameInvisible()
    {
        // Only a ship past waypoint 5 can end the level by leaving the view. Resetting waypointIndex stops
        // a repeat.
        if (waypointIndex > 5 && gameObject.activeSelf)
        {
            waypointIndex = 0;
            CheckForLevelFail();
        }
    }

    IEnumerator LevelCompleteParticle(bool isMoveCamera)
    {
        iTween.Stop(gameObject);
        // Sets the bow flag as the ending sequence begins.
        Constants.isBowClicked = true;
        if (isMoveCamera)
        {
            iTween.MoveTo(Camera.main.gameObject, iTween.Hash("x", Camera.main.transform.position.x + addValueOnComplete, "time", 0.5f, "easetype", "linear"));
        }
        yield return new WaitForSeconds(1);
        Transform ShipDieEffect = UIManager.UIinstance.SpawnObjectFromResource("Prefabs", "ZombieShipExplosion").transform;
        ShipDieEffect.position = new Vector3(transform.position.x, transform.position.y + 1, -5.1f);
        if (Constants.SOUND_STATUS == 0)
        {
            //Ship blast sound
            if (Random.Range(0.0f, 1.0f) < 0.5f)
            {
                ShipDieEffect.audio.PlayOneShot(a_shipblast1);
            }
            else
            {
                ShipDieEffect.audio.PlayOneShot(a_shipblast2);
            }
        }

        ShipDieEffect.parent = transform.root;

        tk2dSprite ship = GetComponent<tk2dSprite>();
        ship.spriteId = ship.GetSpriteIdByName("zombie-ship-blast");
        transform.FindChild("Glass").renderer.enabled = false;

        transform.root.GetComponent<GamePlayCameraScript>().CallLevelCompletedWithDelay(1.5f);
    }
}
