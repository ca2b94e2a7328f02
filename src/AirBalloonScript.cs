/*
 * Flies a balloon carrying a passenger or dynamite into place, then reacts to the first arrow hit.
 * Outside game modes 4 and 5, Start tweens the balloon in from an offset read from its own
 * starting rotation, and MakeDynamic runs when that flight ends. In every mode, Start then adds an
 * endless sway. OnTriggerEnter frees or kills the passenger, or drops the dynamite, then scores
 * and destroys the balloon. Child counts stand in for what the balloon carries.
 */
using System.Collections;
using UnityEngine;

public class AirBalloonScript : MonoBehaviour
{
    /// <summary>
    /// Set on the first arrow or Sphere hit so later triggers cannot score or spawn twice.
    /// </summary>
    bool isArrowCollide;
    IEnumerator Start()
    {
        yield return new WaitForSeconds(0.1f);

        if (Constants.GameMode != 5 && Constants.GameMode != 4)
        {
            // The starting rotation doubles as tween settings: the x tilt gives a horizontal start
            // offset, and the y angle is both the start height and the flight time. For x = 10 the
            // balloon starts 10 units right of its placed position.
            if (transform.eulerAngles.x >= 0.5f && transform.eulerAngles.x <= 15f)
            {
                iTween.MoveFrom(gameObject, iTween.Hash("x", transform.position.x + transform.eulerAngles.x, "y", transform.eulerAngles.y, "time", transform.eulerAngles.y, "easetype", "linear", "oncomplete", "MakeDynamic", "oncompletetarget", gameObject));
            }
            else if (transform.eulerAngles.x >= 345f && transform.eulerAngles.x < 360f)
            {
                // Angles just under 360 are small negative tilts: for x = 350 the start is 360 -
                // 350 = 10 units to the left.
                iTween.MoveFrom(gameObject, iTween.Hash("x", transform.position.x - (360f - transform.eulerAngles.x), "y", transform.eulerAngles.y, "time", transform.eulerAngles.y, "easetype", "linear", "oncomplete", "MakeDynamic", "oncompletetarget", gameObject));
            }
            else
            {
                // Any other tilt gives a purely vertical flight starting from y = 13.
                iTween.MoveFrom(gameObject, iTween.Hash("y", 13, "time", transform.eulerAngles.y, "easetype", "linear", "oncomplete", "MakeDynamic", "oncompletetarget", gameObject));
            }
            transform.eulerAngles = new Vector3(0f, 0f, -8f);
        }
        // The ping-pong tween rocks z between -5 and 5 in one-second swings forever.
        transform.eulerAngles = new Vector3(0f, 0f, -5f);
        iTween.RotateTo(gameObject, iTween.Hash("z", 5, "time", 1f, "easetype", "linear", "looptype", "pingpong"));
    }
    /// <summary>
    /// Called by the MoveFrom oncomplete. With a passenger aboard (over two children), it drops it
    /// as a loose physics body under the scene root with its own animation script, then removes the
    /// balloon.
    /// </summary>
    void MakeDynamic()
    {
        iTween.Stop(gameObject);
        if (transform.childCount > 2)
        {
            Transform passenger = transform.FindChild("ZombieWithoutRagdoll");
            passenger.rigidbody.isKinematic = false;
            passenger.parent = transform.root;
            passenger.gameObject.AddComponent<ZombieAnimationScript>();
        }
        Destroy(gameObject);
    }
    void OnTriggerEnter(Collider c)
    {
        // This hand-off to AngelModeScript does not stop the arrow handling below.
        if (Constants.GameMode == 4 && c.name.Contains("Shape"))
        {
            if (transform.childCount > 3)
            {
                transform.root.GetComponent<AngelModeScript>().MoveParachuteZombie(transform);
            }
        }
        if ((c.tag.Contains("Arrow") || c.name == "Sphere") && !isArrowCollide)
        {
            isArrowCollide = true;
            // Outside modes 4 and 5 the passenger survives and falls once its FixedJoint is
            // deleted.
            if (transform.childCount > 2 && Constants.GameMode != 5 && Constants.GameMode != 4)
            {
                Transform passenger = transform.FindChild("ZombieWithoutRagdoll");
                passenger.parent = transform.root;
                passenger.rigidbody.isKinematic = false;
                Destroy(passenger.GetComponent<FixedJoint>());
            }
            else if (transform.childCount > 3)
            {
                // Otherwise a hit kills the passenger outright, or drops the dynamite if there is
                // no passenger.
                if (transform.FindChild("ZombieWithoutRagdoll"))
                {
                    Transform passenger = transform.FindChild("ZombieWithoutRagdoll");
                    ZombieScript zomScript = passenger.GetComponent<ZombieScript>();
                    // isZombieDied keeps one kill from counting twice. The passenger is destroyed
                    // either way.
                    if (zomScript && !zomScript.isZombieDied)
                    {
                        zomScript.isZombieDied = true;
                        if (c.tag == "NormalArrow")
                        {

                            DailyChallanges_Manager.UpdateDailyChallengeObjectCounter(9, 1);
                        }
                        else if (c.tag == "BounceArrow" && Constants.GameMode == 5)
                        {

                            DailyChallanges_Manager.UpdateDailyChallengeObjectCounter(14, 1);
                            Achievements_Manager.UpdateAchievementObjectCounter(14, 1);
                        }
                        else if (c.tag == "TrippleShotArrow")
                        {

                            DailyChallanges_Manager.UpdateDailyChallengeObjectCounter(4, 1);
                        }
                        else if (c.tag == "TapArrow")
                        {

                            DailyChallanges_Manager.UpdateDailyChallengeObjectCounter(23, 1);
                        }
                        else if (c.tag == "DrillArrow")
                        {

                            DailyChallanges_Manager.UpdateDailyChallengeObjectCounter(5, 1);
                            DailyChallanges_Manager.UpdateDailyChallengeObjectCounter(37, 1);
                        }
                        else if (c.tag == "LaserArrow")
                        {

                            DailyChallanges_Manager.UpdateDailyChallengeObjectCounter(12, 1);
                            Achievements_Manager.UpdateAchievementObjectCounter(5, 1);
                        }
                        else if (c.tag == "ShapeCutterArrow")
                        {

                            DailyChallanges_Manager.UpdateDailyChallengeObjectCounter(31, 1);
                        }
                        // A pooled "Zombie" replaces the passenger at its position, worth 500
                        // points.
                        Transform zombie = InstantiatePoolObject.SpawnPoolObject("Zombie");
                        zombie.position = passenger.position;
                        ReadFullLevel.UpdateScore(500, true, passenger.position);
                        zombie.name = "Zombie";
                        // Spear hits are also credited to the object that fired them, read from
                        // the spear's parent name.
                        if (c.name == "Spear")
                        {
                            if (c.transform.parent.name.Contains("DynamiteExplosion") && Constants.GameMode == 4)
                            {

                                DailyChallanges_Manager.UpdateDailyChallengeObjectCounter((int)DailyChallengeModeType.ChallengeType_Angel_Dynamite, 1);
                            }
                            else if (c.transform.parent.name.Contains("ArrowDetonator"))
                            {

                                DailyChallanges_Manager.UpdateDailyChallengeObjectCounter((int)DailyChallengeModeType.ChallengeType_Arrow_Detonator, 1);
                            }
                        }
                    }
                    Destroy(passenger.gameObject);
                }
                else
                {
                    // The dynamite moves under the scene root before its former parent is
                    // destroyed, so it outlives the balloon.
                    Transform dynamite = transform.FindChild("Dynamite");
                    Transform dynamiteParent = dynamite.parent;
                    dynamite.rigidbody.isKinematic = false;
                    dynamite.parent = transform.root;
                    Destroy(dynamiteParent.gameObject);
                }
            }

            // Every first hit scores 253 one unit above the balloon.
            ReadFullLevel.UpdateScore(253, true, transform.position + new Vector3(0, 1f, 0));
            Destroy(gameObject);
        }
    }
}
