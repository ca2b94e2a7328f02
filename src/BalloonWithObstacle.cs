/*
 * A balloon picks a colour variant, sets up its motion and pops when hit. Motion is either a tween
 * sway and bob when spawned with a y rotation, or an upward constant force in normal mode. An
 * "Arrow"-tagged collider or one named "Sphere" pops it. A pop releases any attached rope and
 * spawns a tinted pooled particle burst. It then destroys the balloon, or its "BalloonParent".
 * isBalloonDestroyed makes a balloon pop at most once.
 */
using UnityEngine;

public class BalloonWithObstacle : MonoBehaviour {
	
	bool isBalloonDestroyed = false;
    /// <summary>
    /// Purple default. It is kept for the particle tint when no orange or red variant is chosen.
    /// </summary>
    Color balloonColor = new Color(0.8f, 0.38f, 0.93f);

	// Use this for initialization
	void Start ()
    {
		tk2dSprite sprt = GetComponent<tk2dSprite>();
		if(name == "Balloon" && transform.parent.name != "FlyingBomb"){
			// Values below 1 become orange, values from 1 to below 2 become red, and the rest stay
			// purple. This applies only to objects named "Balloon" that are not under
			// "FlyingBomb".
			float random = UnityEngine.Random.Range(0.1f,2.9f);
			if(random < 1)
			{
				sprt.spriteId = sprt.GetSpriteIdByName("OrangeBalloon-1");
				transform.GetComponent<tk2dSpriteAnimator>().Play("OrangeBalloonAnimation");
                balloonColor = new Color(1, 0.75f, 0);
			} else if(random < 2){
				sprt.spriteId = sprt.GetSpriteIdByName("RedBalloon-1");
				transform.GetComponent<tk2dSpriteAnimator>().Play("RedBalloonAnimation");
                balloonColor = new Color(1, 0.39f, 0.16f);
            }else{
                balloonColor = new Color(0.8f, 0.38f, 0.93f);
            }
		}
		// The y angle serves as a parameter here. For example, y = 2 makes the balloon bob 2 local
		// units upward over 2 s, ping-pong, while its parent sways 0.03 on x every 0.1 s. The
		// angle is then zeroed so the sprite is not shown turned.
		if(transform.eulerAngles.y > 0.5f)
		{
			iTween.MoveTo(transform.parent.gameObject, iTween.Hash("x", transform.parent.position.x + 0.03f, "time", 0.1f,"easeType", "linear","loopType", "PingPong"));
			iTween.MoveTo(gameObject, iTween.Hash("y", transform.eulerAngles.y + transform.localPosition.y,  "loopType", "PingPong","time",transform.eulerAngles.y,"easeType", "linear",  "islocal", true));
			transform.eulerAngles = new Vector3(0,0,transform.eulerAngles.z);
		}else if(name == "Balloon" && Constants.GameMode == (int)Constants.GAMEMODE.NORMAL){
			// The rigidbody becomes dynamic, and a constant force of 1 on y lifts it.
			GetComponent<Rigidbody>().isKinematic = false;
			gameObject.AddComponent<ConstantForce>().force = new Vector3(0,1,0);
		}
	}
	
	void OnTriggerEnter(Collider c)
    {
		// The flag is set first so that later triggers are ignored. Only arrow hits call
		// UpdateScore.
		if(c.tag.Contains("Arrow") && !isBalloonDestroyed)
		{
            isBalloonDestroyed = true;
            ReadFullLevel.UpdateScore(227, true, transform.position);
            DestroyRope(c.tag);
            DestroyGameObject();
		}
		else if(c.name == "Sphere" && !isBalloonDestroyed)
        {
            isBalloonDestroyed = true;
            DestroyRopeOnSphereHit();
			DestroyGameObject();
		}
    }

    /// <summary>
    /// There are two layouts. In normal mode with more than one sibling of the parent, "RopeParant"
    /// is looked up under the grandparent; otherwise it is looked up under the parent. The first
    /// rope child's HingeJoint is removed before CallDestroyRope receives the arrow's tag.
    /// </summary>
    private void DestroyRope(string tag) {
        if (transform.parent.parent.childCount > 1 && Constants.GameMode == (int)Constants.GAMEMODE.NORMAL)
        {
            if(transform.parent.parent.FindChild("RopeParant"))
			{
				GameObject RopeParant = transform.parent.parent.FindChild("RopeParant").gameObject;
				Destroy(RopeParant.transform.GetChild(0).GetComponent<HingeJoint>());
				RopeParant.GetComponent<RopeParentScript>().CallDestroyRope(tag);
			}
        }
        else if (transform.parent.childCount > 1 && transform.parent.FindChild("RopeParant"))
        {
			GameObject RopeParant = transform.parent.FindChild("RopeParant").gameObject;
			Destroy(RopeParant.transform.GetChild(0).GetComponent<HingeJoint>());
			RopeParant.GetComponent<RopeParentScript>().CallDestroyRope(tag);            
        }
    }

    /// <summary>
    /// Same lookup but with an empty tag. In the grandparent case no HingeJoint is removed here.
    /// </summary>
    private void DestroyRopeOnSphereHit() {
        if (transform.parent.parent.childCount > 1 && Constants.GameMode == (int)Constants.GAMEMODE.NORMAL)
        {
            if(transform.parent.parent.FindChild("RopeParant"))
				transform.parent.parent.FindChild("RopeParant").GetComponent<RopeParentScript>().CallDestroyRope(string.Empty);
        }
        else if (transform.parent.childCount > 1 && transform.parent.FindChild("RopeParant"))
        {
			Transform RopeParant = transform.parent.FindChild("RopeParant");
			if(RopeParant && RopeParant.childCount > 0)
				Destroy(RopeParant.GetChild(0).GetComponent<HingeJoint>());
			RopeParant.GetComponent<RopeParentScript>().CallDestroyRope(string.Empty);
        }
    }

    /// <summary>
    /// The pooled burst and three named children get balloonColor. The added AutoDestroyScript
    /// destroys the burst after 3 s.
    /// </summary>
    private void DestroyGameObject() {
        Transform t = InstantiatePoolObject.SpawnPoolObject("BalloonBlastParticle");
        t.position = transform.position;
        if (Constants.SOUND_STATUS == 0)
            t.GetComponent<AudioSource>().Play();
        t.GetComponent<ParticleSystem>().startColor = balloonColor;
        t.FindChild("blood-2").GetComponent<ParticleSystem>().startColor = balloonColor;
        t.FindChild("blood-1").GetComponent<ParticleSystem>().startColor = balloonColor;
        t.FindChild("PumpkinPieces").GetComponent<ParticleSystem>().startColor = balloonColor;
        t.gameObject.AddComponent<AutoDestroyScript>().DestoryGameObject(3.0f);
        if (transform.parent.name == "BalloonParent")
			Destroy (transform.parent.gameObject);
		else
        	Destroy (gameObject);
    }	
}
