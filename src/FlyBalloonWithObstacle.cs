/*
 * Runs a balloon that takes a random colour, then either bobs on ping-pong tweens or floats up
 * under a constant force, and pops once when hit. The Y euler angle serves as a setting: above 0.5
 * it gives both the bob distance and its duration, and is then zeroed. A hit from an Arrow-tagged
 * collider (which also scores) or a "Sphere" sets isBalloonDestroyed so it pops only once. It may
 * release the rope under a sibling "RopeParant", spawns a blast particle, and destroys the balloon
 * or its whole "BalloonParent".
 */
using UnityEngine;

public class FlyBalloonWithObstacle : MonoBehaviour {

	private bool isBalloonDestroyed;

	void Start()
	{
		tk2dSprite sprite = GetComponent<tk2dSprite>();

		if(name == "Balloon")
		{
			// Rolls below 1 give orange and rolls from 1 to 2 give red; rolls of 2 or more keep
			// the prefab's own sprite.
			float colorRoll = Random.Range(0.1f, 2.9f);
			if(colorRoll < 1.0f)
			{
				sprite.spriteId = sprite.GetSpriteIdByName("OrangeBalloon-1");
				transform.GetComponent<tk2dSpriteAnimator>().Play("OrangeBalloonAnimation");
			}
			else if(colorRoll < 2.0f)
			{
				sprite.spriteId = sprite.GetSpriteIdByName("RedBalloon-1");
				transform.GetComponent<tk2dSpriteAnimator>().Play("RedBalloonAnimation");
			}
		}

		if(transform.eulerAngles.y > 0.5f)
		{
			// Shakes the parent 0.03 units along x every 0.1 s.
			iTween.MoveTo(transform.parent.gameObject,
			              iTween.Hash(
					"x", transform.parent.position.x + 0.03f,
					"time", 0.1f,
					"easeType", "linear",
					"loopType", "PingPong"));
			
			// Example: a Y angle of 2 makes it rise 2 units above its local y over 2 s, then
			// return.
			iTween.MoveTo(gameObject,
			              iTween.Hash(
					"y", transform.eulerAngles.y + transform.localPosition.y,
					"loopType", "PingPong",
					"time", transform.eulerAngles.y,
					"easeType", "linear",
					"islocal", true));
			// Must follow both tweens, which read the Y angle first; clearing it keeps the setting
			// from turning the sprite.
			transform.eulerAngles = new Vector3(0, 0, transform.eulerAngles.z);
		}
		else
		{
			if(name == "Balloon")
			{
				// Balloons that don't bob become dynamic and drift upward under a constant force
				// of 1 unit along y.
				rigidbody.isKinematic = false;
				gameObject.AddComponent<ConstantForce>().force = new Vector3(0f, 1f, 0f);
			}
		}
	}

	void OnBecameVisible()
	{
		if(Constants.SOUND_STATUS == 0)
			audio.Play();
	}

	void OnBecameInvisible() 
	{
		// Stops the sound even when sound is switched off.
		audio.Stop();
	}

	void GiveGravity()
	{
		rigidbody.isKinematic = false;
	}

	void OnTriggerEnter(Collider c)
	{
		if(c.tag.Contains("Arrow") && !isBalloonDestroyed)
		{
			// Set first so a second arrow or sphere touching it later can't pop it again.
			isBalloonDestroyed = true;
			ReadFullLevel.UpdateScore(277, true, transform.position);

			// With another child under the same parent, an arrow releases the rope in every game
			// mode. Destroying the hinge on the rope's first child before CallDestroyRope detaches
			// the chain from the balloon.
			if(transform.parent.childCount > 1 && Constants.GameMode == (int)Constants.GAMEMODE.NORMAL)
			{
				if(transform.parent.FindChild("RopeParant"))
				{
					GameObject ropeParent = transform.parent.FindChild("RopeParant").gameObject;
					Object.Destroy(ropeParent.transform.GetChild(0).GetComponent<HingeJoint>());
					ropeParent.GetComponent<RopeParentScript>().CallDestroyRope();
				}
			}
			else if(transform.parent.childCount > 1)
			{
				if(transform.parent.FindChild("RopeParant"))
				{
					GameObject ropeParent = transform.parent.FindChild("RopeParant").gameObject;
					Object.Destroy(ropeParent.transform.GetChild(0).GetComponent<HingeJoint>());
					ropeParent.GetComponent<RopeParentScript>().CallDestroyRope();
				}
			}

			DestroyGameObject();
		}
		else if(c.name == "Sphere" && !isBalloonDestroyed)
		{
			isBalloonDestroyed = true;

			// A sphere releases the rope only in normal mode, and leaves the hinge in place.
			if(transform.parent.childCount > 1 && Constants.GameMode == (int)Constants.GAMEMODE.NORMAL)
			{
				if(transform.parent.FindChild("RopeParant"))
					transform.parent.FindChild("RopeParant").GetComponent<RopeParentScript>().CallDestroyRope();
			}
			
			DestroyGameObject();
		}
	}

	private void DestroyGameObject()
	{
		Transform blastParticle = InstantiatePoolObject.SpawnPoolObject("BalloonBlastParticle");
		blastParticle.position = transform.position;
		// The pooled particle removes itself after 3 s.
		blastParticle.gameObject.AddComponent<AutoDestroyScript>().DestoryGameObject(3f);
		
		// Under a "BalloonParent" the whole group goes, including its siblings.
		if(transform.parent.name == "BalloonParent")
		{
			Object.Destroy(transform.parent.gameObject);
		}
		else
			Object.Destroy(gameObject);
	}
}
