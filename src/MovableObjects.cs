/*
 * Freezes physics props that stay off screen and reacts to their collisions. Leaving view starts
 * the FreezeObject coroutine by name, and coming back into view stops it by the same name. Only an
 * object that stays off screen for the whole ten seconds gets all its rigidbody constraints
 * frozen. Collisions play the prop's sound, spawn a pooled ground effect for stones, and add an
 * arrow-hit score that depends on the object's name.
 */
using System.Collections;
using UnityEngine;

public class MovableObjects : MonoBehaviour
{
    void OnBecameVisible()
    {
        StopCoroutine("FreezeObject");

    }

    void OnBecameInvisible()
    {
        if (gameObject.activeInHierarchy)
        {
            // The activeInHierarchy check keeps StartCoroutine from being called on an object that
            // is being disabled.
            StartCoroutine("FreezeObject");
        }
    }

    IEnumerator FreezeObject()
    {
        yield return new WaitForSeconds(10f);
        // Freezing happens only in normal mode and never to objects under a DynamicRope. A missing
        // parent makes transform.parent.name throw.
        if (rigidbody && !transform.parent.name.Contains("DynamicRope") && Constants.GameMode == (int)Constants.GAMEMODE.NORMAL)
        {
            rigidbody.constraints = RigidbodyConstraints.FreezeAll;
        }
    }

    void OnCollisionEnter(Collision c)
    {
        if (name == "StoneCircle")
        {
            // The effect spawns only for a contact on layer 13 while the stone moves upward faster
            // than 1. It is placed 0.5 below the stone's centre.
            if (c.gameObject.layer == 13)
            {
                if (rigidbody.velocity.y > 1)
                {
                    Transform particle = InstantiatePoolObject.SpawnPoolObject("StoneGroundCollision");
                    particle.position = new Vector3(transform.position.x, transform.position.y - 0.5f, transform.position.z);
                }
            }
            PlaySound();
        }
        // Scores by name are 83, 123, 65, 95 and 111; any other name scores nothing. An arrow
        // hitting a RollingBall takes this branch, so the ball plays no sound for that hit.
        if (c.gameObject.name.Contains("Arrow"))
        {
            if (name == "StoneCircle")
            {

                ReadFullLevel.UpdateScore(83, true, c.transform.position);


            }
            else if (name == "RollingBall")
            {

                ReadFullLevel.UpdateScore(123, true, c.transform.position);

            }
            else if (name == "WoodenBox")
            {

                ReadFullLevel.UpdateScore(65, true, c.transform.position);

            }
            else if (name == "WoodMetalBox")
            {

                ReadFullLevel.UpdateScore(95, true, c.transform.position);

            }
            else if (name == "MetalBox")
            {

                ReadFullLevel.UpdateScore(111, true, c.transform.position);

            }

        }
        else if (name == "RollingBall")
        {
            PlaySound();
        }
    }

    void PlaySound()
    {
        // Plays only when SOUND_STATUS is 0 and the clip isn't already playing, so repeated
        // contacts don't restart it.
        if (Constants.SOUND_STATUS == 0 && !audio.isPlaying)
        {
            audio.Play();
        }
    }
}
