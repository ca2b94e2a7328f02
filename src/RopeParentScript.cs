/*
 * Tears down a rope once something cuts it. A coroutine credits challenge, achievement and score
 * counters for the cutting arrow's tag, then frees what the rope held, which depends on the parent
 * and its named children: a zeppelin basket, balloons, unicorns or a hanging zombie. It then fades
 * the rope pieces out, releases siblings or dynamite depending on game mode, and destroys the rope
 * object. Callers go through CallDestroyRope, and the isReleaseStarted flag makes every call after
 * the first do nothing.
 */
using UnityEngine;
using System.Collections;

public class RopeParentScript : MonoBehaviour {

/// <summary>
/// Both flags are only ever set from false to true here, so each rope runs its release and its
/// hanging-zombie handling at most once.
/// </summary>
bool isReleaseStarted, isHangingZombieFound;
	public void CallDestroyRope(string arrowTag= "")
    {
		// Starts the coroutine by name with the tag as its single argument; an empty tag skips
		// every arrow-specific counter and goes straight to the shared steps.
		StartCoroutine("DestroyRope",arrowTag);
	}
	
	IEnumerator DestroyRope(string arrowTag=""){
		// A zero-second wait still defers the rest of the work by one frame, so the caller returns
		// before any reparenting or destruction happens.
		yield return new WaitForSeconds(0.0f);
		
        // Guards against a second cut of the same rope, for example two pieces hit in one frame;
        // later calls skip the whole body.
        if(!isReleaseStarted)
        {
		isReleaseStarted = true;
        // Each arrow tag bumps its own counter ids by one. The bounce arrow updates its
        // daily-challenge counter only in game mode 5, while the other tags update theirs in every
        // mode.
        if(arrowTag == "BounceArrow")
        {
            if(Constants.GameMode == 5)
            {
                DailyChallanges_Manager.UpdateDailyChallengeObjectCounter(14,1);
            }
            Achievements_Manager.UpdateAchievementObjectCounter(14,1);
        }
        else if(arrowTag == "TrippleShotArrow")
        {
            DailyChallanges_Manager.UpdateDailyChallengeObjectCounter(4,1);
        }
        else if(arrowTag == "TapArrow")
        {
            DailyChallanges_Manager.UpdateDailyChallengeObjectCounter(23,1);
        }
        else if(arrowTag == "DrillArrow")
        {
            DailyChallanges_Manager.UpdateDailyChallengeObjectCounter(5,1);
            DailyChallanges_Manager.UpdateDailyChallengeObjectCounter(37,1);
        }
        else if(arrowTag == "LaserArrow")
        {
            DailyChallanges_Manager.UpdateDailyChallengeObjectCounter(12,1);
            Achievements_Manager.UpdateAchievementObjectCounter(5,1);
        }
        else if(arrowTag == "ShapeCutterArrow")
        {
            DailyChallanges_Manager.UpdateDailyChallengeObjectCounter(31,1);
        }
        // In game mode 5 this achievement counter rises for every rope cut, whatever the arrow
        // tag.
        if(Constants.GameMode == 5)
        {
            Achievements_Manager.UpdateAchievementObjectCounter(9,1);
        }
        
        // Score depends on the parent's name: one containing Rope gives 44, otherwise one
        // containing Climber gives 37, and any other parent scores nothing.
        if(transform.parent.name.Contains("Rope"))
        {
            ReadFullLevel.UpdateScore(44,true,transform.position);
        }
        else if(transform.parent.name.Contains("Climber"))
        {
            ReadFullLevel.UpdateScore(37,true,transform.position);
        }

        if(transform.parent.name == "Zeppelin")
        {
            Transform zeppelin = transform.parent;
            // The count is copied into a local, so the decrement only takes effect once it is
            // written back to the balloon script.
            float no_of_ropes = zeppelin.GetComponent<ZeppelineBalloonScript>().no_of_ropes;
            // Only the left and right ropes lower the zeppelin's front and back colliders by 0.25
            // each and reduce the count; other rope names leave both unchanged but still reach the
            // zero check.
            if (name == "RopeLeft" || name == "RopeRight")
            {
				no_of_ropes--;
				Transform colliderTransform=zeppelin.FindChild("FrontCollider");
				colliderTransform.position = new Vector3 (colliderTransform.position.x, colliderTransform.position.y - 0.25f, colliderTransform.position.z);
				colliderTransform=zeppelin.FindChild("BackCollider");
				colliderTransform.position = new Vector3 (colliderTransform.position.x, colliderTransform.position.y - 0.25f, colliderTransform.position.z);
				zeppelin.GetComponent<ZeppelineBalloonScript>().no_of_ropes = no_of_ropes;
            }
            if (no_of_ropes == 0)
            {
				// Setting the count to -1 after it reaches zero keeps later cuts from detaching
				// the basket again.
				no_of_ropes=-1;
				zeppelin.GetComponent<ZeppelineBalloonScript>().no_of_ropes = no_of_ropes;
                Transform basket = zeppelin.FindChild("Zeppelin-Basket-front");
                basket.parent = transform.root;
                // Walks the basket's children backwards because moving a zombie to the root
                // removes it from the basket and shifts the indices of the children after it.
                for (int i = basket.childCount - 1; i >= 0; i--)
                {
                    Transform child = basket.GetChild(i);
                    if (child.name.Contains("Zombie"))
                    {
                        child.parent = transform.root;
                    }
                }
            }
        }
        else
        {
            // Only the first matching holder is handled. A FlyBalloon gets an upward constant
            // force of 1. A balloon under BalloonParant is stopped, made non-kinematic and given
            // an upward force of 3 if it has no ConstantForce yet. A unicorn has the parent's
            // tween stopped before it is sent off screen.
            if (transform.parent.FindChild("FlyBalloon"))
            {
                GameObject balloon = transform.parent.FindChild("FlyBalloon").gameObject;
                balloon.GetComponent<ConstantForce>().force = new Vector3(0, 1, 0);
            }
            else if (transform.parent.FindChild("BalloonParant"))
            {
                if (transform.parent.FindChild("BalloonParant").childCount > 0)
                {
                    GameObject balloon = transform.parent.FindChild("BalloonParant").FindChild("Balloon").gameObject;
                    iTween.Stop(balloon);
                    balloon.rigidbody.isKinematic = false;
                    if (!balloon.rigidbody.constantForce)
                    {
                        balloon.AddComponent<ConstantForce>();
                        balloon.rigidbody.constantForce.force = new Vector3(0, 3, 0);
                    }
                }
            }
            else if (transform.parent.FindChild("ZombieUnicorn"))
            {
                iTween.Stop(transform.parent.gameObject);
                transform.parent.FindChild("ZombieUnicorn").FindChild("ZombieUnicorn").GetComponent<UnicornScript>().SendUnicornOutOfScreen();
            }
            else if (transform.parent.FindChild("AngelUnicorn"))
            {
                iTween.Stop(transform.parent.gameObject);
                transform.parent.FindChild("AngelUnicorn").FindChild("AngelUnicorn").GetComponent<UnicornScript>().SendUnicornOutOfScreen();
            }
        }

        // The three hanging variants are checked in order and only the first one found is handled.
        // Outside game mode 5, a zombie that is still alive is replaced by a ragdoll-free copy at
        // the same position under the scene root. In game mode 5 a full zombie is spawned lying on
        // its side (z rotation 90) and 500 points are awarded. The hanging object is destroyed in
        // both cases.
        if (transform.parent.FindChild("HangingZombie") && !isHangingZombieFound)
        {
                isHangingZombieFound = true;
                if (Constants.GameMode != 5)
                {
                    Transform HangingZombie = transform.parent.FindChild("HangingZombie");
                    HangingZombie.collider.enabled = false;
                    if (!HangingZombie.GetComponent<ZombieScript>().isZombieDied)
                    {
                        GameObject zombie = UIManager.UIinstance.SpawnObjectFromResource("Prefabs", "ZombieWithoutRagdoll");
                        zombie.transform.parent = transform.root;
                        zombie.transform.position = HangingZombie.position;
                        zombie.name = "ZombieWithoutRagdoll";
                    }
           
                    Destroy(HangingZombie.gameObject);
                }
                else
                {
                    DailyChallanges_Manager.UpdateDailyChallengeObjectCounter(42,1);
                    Transform HangingZombie = transform.parent.FindChild("HangingZombie");
                    if (!HangingZombie.GetComponent<ZombieScript>().isZombieDied)
                    {
                        GameObject zombie = UIManager.UIinstance.SpawnObjectFromResource("Prefabs", "Zombie");
                        zombie.transform.parent = transform.root;
                        zombie.transform.position = HangingZombie.position;
                        zombie.transform.eulerAngles = new Vector3(0, 0, 90);
                        zombie.name = "Zombie";
                        ReadFullLevel.UpdateScore(500,true,HangingZombie.position);
                    }
                    Destroy(HangingZombie.gameObject);
                }
            }
       else if (transform.parent.FindChild("HangingZombie-1") && !isHangingZombieFound)
        {
                isHangingZombieFound = true;
                Transform HangingZombie = transform.parent.FindChild("HangingZombie-1");
                HangingZombie.collider.enabled = false;
                if (!HangingZombie.GetComponent<ZombieScript>().isZombieDied)
                {
                    GameObject zombie = UIManager.UIinstance.SpawnObjectFromResource("Prefabs", "ZombieWithoutRagdoll");
                    zombie.transform.parent = transform.root;
                    zombie.transform.position = HangingZombie.position;
                    // Unlike the other variants, this copy is turned 180 degrees around z.
                    zombie.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 180));
                    zombie.name = "ZombieWithoutRagdoll";
                 }
           
                Destroy(HangingZombie.gameObject);
           }
       else if (transform.parent.FindChild("HangingBridal") && !isHangingZombieFound)
        {
                isHangingZombieFound = true;
                Transform HangingZombie = transform.parent.FindChild("HangingBridal");
                HangingZombie.collider.enabled = false;
                if (!HangingZombie.GetComponent<ZombieScript>().isZombieDied)
                {
                   GameObject zombie = UIManager.UIinstance.SpawnObjectFromResource("Prefabs", "BridalZombieWithoutRagdoll");
                   zombie.transform.parent = transform.root;
                   zombie.transform.position = HangingZombie.position;
                    zombie.name = "BridalZombieWithoutRagdoll";
                }
                Destroy(HangingZombie.gameObject);
        }
        // Collisions and gravity are turned off on every piece first, so the fading rope no longer
        // collides or falls.
        foreach (Transform ropePiece in transform)
        {
            ropePiece.collider.enabled = false;
            ropePiece.rigidbody.useGravity = false;
        }
        float alpha = 1.0f;
        // Lowers alpha by 0.2 per step while it is above 0.2, waiting 0.05 s between steps, so the
        // pieces fade out in a fraction of a second.
        while (alpha > 0.2f)
        {
            alpha -= 0.2f;
            foreach (Transform ropePiece in transform)
            {

                ropePiece.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, alpha);

            }
            yield return new WaitForSeconds(0.05f);
        }
        // In the normal game mode, every other child of a non-zeppelin parent moves to the scene
        // root, walking backwards so reparenting does not shift the indices still to visit.
        if (transform.parent.name != "Zeppelin" && Constants.GameMode == (int)Constants.GAMEMODE.NORMAL)
        {
            for (int i = transform.parent.childCount - 1; i >= 0; i--)
            {
                Transform child = transform.parent.GetChild(i);
                if (child != transform)
                    child.parent = transform.root;
            }
        }
        // In game mode 5, dynamite under the same parent becomes a solid collider and moves to the
        // scene root.
        if (transform.parent.FindChild("Dynamite") && Constants.GameMode == 5)
        {
            transform.parent.FindChild("Dynamite").collider.isTrigger = false;
            transform.parent.FindChild("Dynamite").parent = transform.root;
        }
        Destroy(gameObject);
	}
}

    
}
