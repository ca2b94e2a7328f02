using UnityEngine;

/// <summary>
/// Platform that ping-pongs along a path encoded in its editor rotation: small X/Y tilts set the
/// travel distance and duration, then the tilt is cleared so the platform renders flat.
/// </summary>
public class ZombieWithPlatformScript : MonoBehaviour 
{
	private	float waitTime,rotationX,rotationY;
	private bool isJetFiring;
	private ParticleSystem leftFire,rightFire,downFire1,jet1,jet2;

	void Start()
	{
		// Getting the jet fire gameobjects(used in animation) 
		leftFire = transform.FindChild("SideJetFire1").GetComponent<ParticleSystem>();
		rightFire = transform.FindChild("SideJetFire2").GetComponent<ParticleSystem>();
		downFire1 = transform.FindChild("DownJetFire1").GetComponent<ParticleSystem>();

		// Euler angles come back in 0..360, so a small negative tilt reads as 350..360 and is
		// handled by the "360 - angle" branches.
		rotationX = transform.eulerAngles.x;
		rotationY = transform.eulerAngles.y;

		// when user edited platform in such way that it had to move in 45-degree angle
		if(0.5f<rotationX && rotationX<10 && 0.5f<rotationY && rotationY<10)
		{
			jet1 = rightFire;
			jet2 = downFire1;

			// Duration is the mean of both offsets; e.g. tilts of 4 and 6 move the platform +4 x
			// and +6 y over 5 seconds each way.
			waitTime = (rotationX+rotationY)/2;
			iTween.MoveTo(gameObject,iTween.Hash("x",rotationX+transform.position.x
		                                     ,"y",rotationY+transform.position.y
		                                     ,"loopType", "PingPong",
		                                     "time", waitTime,
		                                     "delay",1,
		                                     "easeType", "linear",
		                                     "onstart","BothJetFire",
		                                     "oncomplete","SetActiveFalse"));
			// The tilt is only a path setting, so X and Y rotation are zeroed once the move is
			// queued; Z is kept.
			transform.eulerAngles = new Vector3(0,0,transform.eulerAngles.z);
		}

		// when user edited platform in such way that it had to move in 315(360-45)-degree angle
		else if(350<rotationX && rotationX<360 && 350<rotationY && rotationY<360)
		{
			jet1 = leftFire;
			jet2 = downFire1;
			
			// Starting with isJetFiring true makes the first BothJetFire call stop the jets rather
			// than start them.
			isJetFiring = true;
			// A tilt of 355 on both axes gives offsets of 5 and a 5-second leg toward negative x
			// and y.
			waitTime = ((360-rotationX)+(360-rotationY))/2;
			iTween.MoveTo(gameObject,iTween.Hash("x",transform.position.x-(360-rotationX)
			                                     ,"y",transform.position.y-(360-rotationY)
			                                     ,"loopType", "PingPong",
			                                     "time", waitTime,
			                                     "delay",1,
			                                     "easeType", "linear",
			                                     "onstart","BothJetFire",
			                                     "oncomplete","SetActiveFalse"));
			transform.eulerAngles = new Vector3(0,0,transform.eulerAngles.z);
		}

		// when user edited platform in such way that it had to move in 45(360-315)-degree angle
		else if(0.5f<rotationX && rotationX<10 && 350<rotationY && rotationY<360)
		{
			jet1 = rightFire;
			jet2 = downFire1;

			isJetFiring = true;
			waitTime = (rotationX+(360-rotationY))/2;
			iTween.MoveTo(gameObject,iTween.Hash("x",rotationX+transform.position.x
			                                     ,"y",transform.position.y-(360-rotationY)
			                                     ,"loopType", "PingPong",
			                                     "time", waitTime,
			                                     "delay",1,
			                                     "easeType", "linear",
			                                     "onstart","BothJetFire",
			                                     "oncomplete","SetActiveFalse"));
			transform.eulerAngles = new Vector3(0,0,transform.eulerAngles.z);
		}

		// when user edited platform in such way that it had to move in 360-45 -degree angle
		else if(350<rotationX && rotationX<360 && 0.5f<rotationY && rotationY<10)
		{
			jet1 = leftFire;
			jet2 = downFire1;

			waitTime = ((360-rotationX)+rotationY)/2;
			iTween.MoveTo(gameObject,iTween.Hash("x",transform.position.x-(360-rotationX)
			                                     ,"y",rotationY+transform.position.y
			                                     ,"loopType", "PingPong",
			                                     "time", waitTime,
			                                     "delay",1,
			                                     "easeType", "linear",
			                                     "onstart","BothJetFire",
			                                     "oncomplete","SetActiveFalse"));
			transform.eulerAngles = new Vector3(0,0,transform.eulerAngles.z);
		}

		// when user edited platform in such way that it had to move only on X-axis (0-degree angle)
		else if(0.5f<rotationX && rotationX<10)
		{
			// Single-axis moves use the offset directly as seconds, so a tilt of 3 means 3 units
			// in 3 seconds.
			waitTime = rotationX;
			jet1 = rightFire;
			jet2 = leftFire;
			iTween.MoveTo(gameObject,iTween.Hash("x",rotationX+transform.position.x
			                                     ,"loopType", "PingPong",
			                                     "time", rotationX,
			                                     "delay",1,
			                                     "easeType", "linear",
			                                     "onstart","DownJetFire",
			                                     "oncomplete","SetActiveFalse"));
			transform.eulerAngles = new Vector3(0,0,transform.eulerAngles.z);
		}

		// when user edited platform in such way that it had to move only on X-axis (360-degree angle)
		else if(350<rotationX && rotationX<360)
		{
			waitTime = 360-rotationX;
			jet1 = leftFire;
			jet2 = rightFire;
			iTween.MoveTo(gameObject,iTween.Hash("x",transform.position.x-waitTime
			                                     ,"loopType", "PingPong",
			                                     "time", waitTime,
			                                     "delay",1,
			                                     "easeType", "linear",
			                                     "onstart","DownJetFire",
			                                     "oncomplete","SetActiveFalse"));
			transform.eulerAngles = new Vector3(0,0,transform.eulerAngles.z);
		}

		// when user edited platform in such way that it had to move only in Y-axis (90-degree angle)
		else if(0.5f<rotationY && rotationY<10)
		{
			waitTime = rotationY;
			jet1 = downFire1;
			// Only one jet fires on this axis; jet2 stays null and DownJetFire skips it on the
			// alternate legs.
			jet2 = null;
			iTween.MoveTo(gameObject,iTween.Hash("y",rotationY+transform.position.y
			                                     ,"loopType", "PingPong",
			                                     "time", rotationY,
			                                     "delay",1,
			                                     "easeType", "linear",
			                                     "onstart","DownJetFire",
			                                     "oncomplete","SetActiveFalse"));
			transform.eulerAngles = new Vector3(0,0,transform.eulerAngles.z);
		}

		else if(350<rotationY && rotationY<360)
		{// when user edited platform in such way that it had to move only in Y-axis (270-degree angle)
			jet2 = downFire1;
			jet1 = null;
			waitTime = 360-rotationY;
			iTween.MoveTo(gameObject,iTween.Hash("y",transform.position.y-waitTime
			                                     ,"loopType", "PingPong",
			                                     "time", waitTime,
			                                     "delay",1,
			                                     "easeType", "linear",
			                                     "onstart","DownJetFire",
			                                     "oncomplete","SetActiveFalse"));
			transform.eulerAngles = new Vector3(0,0,transform.eulerAngles.z);
		}
		// Runs for every platform, moving or not, so the scale is always reset to one.
		transform.localScale = Vector3.one;
		// The jets are kept only through jet1/jet2; these fields are not used after Start.
		leftFire = null;
		rightFire = null;
		downFire1 = null;
	}

	// Used in animation to Start/Stop jet fire
	private void SetActiveFalse()
	{
		// Either jet can be null on a single-axis path.
		if(jet1 != null)
			jet1.Stop();
		if(jet2 != null)
			jet2.Stop();
	}

	// Used in animation to alterante jet fire.
	private void DownJetFire()
	{
		// Called at each leg start; flips so that jet1 fires on one direction and jet2 on the
		// return.
		if(!isJetFiring)
		{
			isJetFiring = true;
			if(jet1 != null)
				jet1.Play();
		}else
		{
			isJetFiring = false;
			if(jet2 != null)
				jet2.Play();
		}
	}

	// Used in animation to Start/Stop both jet fire.
	private void BothJetFire()
	{
		// Unlike DownJetFire this has no null checks; it relies on the diagonal branches, which
		// always set both jets.
		if(!isJetFiring)
		{
			isJetFiring = true;
			jet1.Play();
			jet2.Play();
		}else
		{
			jet1.Stop();
			jet2.Stop();
			isJetFiring = false;
		}
	}


	// a zombie/angel landing on the platform sticks to it and moves along; an arrow hitting the platform adds score.
	private void OnCollisionEnter(Collision c) 
	{
		if(c.gameObject.name.Contains("ZombieWithoutRagdoll") || c.transform.name == "Angel")
		{
			// Rotation is zeroed and physics frozen before parenting so the rider moves rigidly
			// with the platform instead of sliding or tipping.
			c.transform.eulerAngles = Vector3.zero;
			c.gameObject.rigidbody.isKinematic = true;
			c.gameObject.transform.parent = transform;
		}
		else if(c.gameObject.name.Contains("Arrow")){
			ReadFullLevel.UpdateScore(138);
		}
	}
}
