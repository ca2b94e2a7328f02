/*
 * Drives one arrow in a 2D physics level. Start sets its score values and bounciness from its tag,
 * then FireArrow or FireTapArrow detaches it from the bow and turns on flight tracking.
 * FixedUpdate turns the sprite along its path and retires it once it stalls. Collision and trigger
 * handlers apply per-type effects such as blasts, rope cutting, wood drilling and a line trail.
 * StuckArrow ends flight by removing the rigidbody and this component, and OnDestroy passes camera
 * focus on through FocusBow. CalculateAngle starts one named Angle coroutine that steps velocity
 * toward targets taken from the velocity captured at that call.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ArrowScript : MonoBehaviour {
	
	
	void Start () {
		
		// Cached for later: fired arrows, split copies and trail lines are re-parented under this
		// root, and FocusBow reads the camera script from it.
		GamePlayRootObject = transform.root;
		
		// Arrows with more than one child start with the tail collider off. StuckArrow or the
		// stall branch in FixedUpdate enables it later. Laser arrows are skipped.
		if(transform.childCount > 1 && tag != "LaserArrow")
		{
			transform.FindChild("BlankCollider").collider.enabled = false;
		}
		// Split copies spawned by FireTrippleShotArrow never pass through FireArrow, so they start
		// tracking flight here.
		if(name.Contains("TrippleArrows"))
		{
			trackFlight = 1;
			isStuckAnimation = true;
		}
		
		// arrowCollisionScore is added on each stone hit in OnCollisionEnter. Tags not listed
		// leave both scores at zero, and the laser case leaves arrowCollisionScore at zero.
		switch(tag)
		{
		case "NormalArrow":
			isStuckAnimation = true;
			arrowScore = 500;
			arrowCollisionScore = 177;
			break;
		case "BounceArrow":
			isStuckAnimation = true;
			// Both the extra sphere collider and the main collider get the bounce value.
			// SetBouceArrowCollider later removes the sphere after the first qualifying hit.
			transform.FindChild("ArrowExtraCollider").GetComponent<SphereCollider>().material.bounciness = 0.6f;
			collider.material.bounciness = 0.6f;
			arrowScore = 700;
			arrowCollisionScore = 222;
			break;
		case "BombArrow":
			arrowScore = 1700;
			arrowCollisionScore = 579;
			break;
		case "TrippleShotArrow":
			arrowScore = 1200;
			arrowCollisionScore = 100;
			break;
		case "DrillArrow":
			isStuckAnimation = true;
			arrowScore = 1500;
			arrowCollisionScore = 467;
			break;
		case "ShapeCutterArrow":
			arrowScore = 2000;
			arrowCollisionScore = 627;
			break;
		case "TapArrow":
			arrowScore = 1000;
			collider.material.bounciness = 0.8f;
			arrowCollisionScore = 345;
			break;
		case "PoisonArrow":
			isStuckAnimation = true;
			arrowScore = 2200;
			arrowCollisionScore = 543;
			break;
		case "LaserArrow":
			arrowScore = 2500;
			break;
		}
		// Making both positions equal gives a zero delta on the first tracked step. Atan2(0,0) is
		// 0, so the rotation is left alone.
		newPos = transform.position;
		oldPos = newPos;
	}
	
	Transform GamePlayRootObject;
	//return arrow position
	void FixedUpdate ()
	{
		
	// trackFlight is 1 only between EnableFixedUpdate (or Start for split copies) and StuckArrow
	// or the stall branch below.
	if(trackFlight == 1)	{		
		
		if(rigidbody)
		{
			// Z is dropped so the heading comes from x-y motion only.
			oldPos = new Vector3(newPos.x,newPos.y,0);
			newPos = new Vector3(transform.position.x,transform.position.y,0);
		
			//calcu arrow tip direction
			float angle = Mathf.Atan2(newPos.y - oldPos.y, newPos.x - oldPos.x) * Mathf.Rad2Deg;
			// The subtraction of 90 points the sprite's local up along the motion. For example,
			// moving left gives an angle of 180 and a z rotation of 90. An angle of exactly 0 is
			// skipped, so a frame with no movement keeps the last heading.
			if(angle != 0)
				rigidbody.rotation = Quaternion.Euler( new Vector3(0,0,angle-90));
		
			// X is compared at two decimals, so 1.231 and 1.234 both read "1.23" and count as
			// stopped. More than two collisions are also required, so a near-vertical shot with no
			// x motion is not retired mid-flight.
			if(newPos.x.ToString("F2") == oldPos.x.ToString("F2") &&  no_of_collision > 2)//no speed
			{
				// Stall branch: the rigidbody is kept but locked to z rotation and a fixed z
				// position. The main collider gives way to the tail collider before FadeOut
				// removes the object.
				trackFlight = 0;
			
				transform.FindChild("BlankCollider").collider.enabled = true;
				Destroy(transform.FindChild("ArrowTip").gameObject);
				collider.enabled = false;
				rigidbody.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;	
			
				StartCoroutine(FadeOut());	
			
			}
		}
	}
	}
		
	IEnumerator FadeOut()
	{
		
		// Alpha drops by 0.05 every 0.1 s, so the fade takes about 20 steps, roughly 2 seconds,
		// before the object is destroyed.
		float alpha = 1;
		tk2dSprite tk2dsprite = GetComponent<tk2dSprite>();
		while(alpha > 0)
		{
			tk2dsprite.color = new Color(1,1,1,alpha);
			alpha -= 0.05f;
			
			yield return new WaitForSeconds(0.1f);
		}
		Destroy(this.gameObject);
				
				
	}
	
	/// <summary>
	/// Unity calls OnBecameInvisible as a coroutine. After 0.1 s, if still out of view, it starts a
	/// 4 s destroy timer, so an arrow is removed about 4.1 s after leaving view.
	/// </summary>
	private IEnumerator OnBecameInvisible() {
		yield return new WaitForSeconds(0.1f); 
		if(!renderer.isVisible)
			StartCoroutine("DestroyObject");
	}
	
	private void OnBecameVisible() {
		// StopCoroutine with a string only stops coroutines started by that string, which is why
		// DestroyObject is started by name.
		StopCoroutine("DestroyObject");
	}
	
	private IEnumerator DestroyObject() {
		yield return new WaitForSeconds(4);
		Destroy(this.gameObject);
	}
	/*arrow logic start for destruction start*/
	
	//Note:-   isEnableTail:-to enable or diable tail(true/false), isStuckedInShape:-Arrow is stuck in a shape or not (true/false)
	
	//stucked arrow before stik to the wall or fish. 
	public void StuckArrow(bool isEnableTail = true,bool isStuckedInShape = false)
	{
		// Stops flight tracking and any Angle coroutine, which CalculateAngle starts by name. It
		// then removes the rigidbody so physics no longer moves the arrow, and disables the main
		// collider.
		trackFlight = 0;
		audio.Stop();
		StopCoroutine("Angle0");
		StopCoroutine("Angle1");
		StopCoroutine("Angle2");
		StopCoroutine("Angle3");
		StopCoroutine("Angle270");
		if(rigidbody)
		{
			Destroy(rigidbody);
		}
		
		collider.enabled = false;
		
		// Each tag gets its own cleanup. A triple-shot arrow clears the bow's flag, while poison
		// and tap arrows lose their particle child.
		if(transform.tag == "TrippleShotArrow" && ParentBow)
		{
			ParentBow.GetComponent<BowScript>().isTrippleShotArrow = false;
		}
		else if(tag == "PoisonArrow")
		{
			Destroy(transform.FindChild("PoisonArrowParticle").gameObject);
		}
		else if(tag == "TapArrow")
		{
			Destroy(transform.FindChild("TapArrowParticle").gameObject);
		}
		
		// When isEnableTail is false, the tail collider keeps whatever state it already had.
		if(isEnableTail){
			transform.FindChild("BlankCollider").collider.enabled = true;
		}
		// The tip may already be gone, for example after the stall branch, so its presence is
		// checked first.
		if(transform.FindChild("ArrowTip")){
			Destroy(transform.FindChild("ArrowTip").gameObject);
		}
		
		Vector3 myPosion = transform.position;
		// A stuck arrow sits at z -4.5, unlike the -5 used in flight and for blast effects.
		transform.position = new Vector3(myPosion.x,myPosion.y,-4.5f);
		
		//to play arrow stuck animation after it stick to wall
		
		if(isStuckAnimation && isStuckedInShape)
		{
			// Animated path: the stuck clip plays only when Constants.SOUND_STATUS is 0, but the
			// sprite animation always plays. This component is removed after the clip's length
			// through DestroyThisScript, which adds a miss sound. Without a clip, it is removed at
			// once and no miss sound plays.
			audio.clip = a_arrowstuck;
			if(Constants.SOUND_STATUS == 0)
			{
				audio.Play();
			}
			GetComponent<tk2dSpriteAnimator>().Play();
			if(audio.clip != null)
			Invoke("DestroyThisScript",audio.clip.length);
			
			else
			Destroy(this);	
		}
		else
		{
			// The miss sound plays here only for hits inside a shape.
			if(isStuckedInShape)
			{
				PlayZombieMissSound();
			}
			// Only this component is destroyed and the GameObject stays in the scene. OnDestroy
			// still runs and calls FocusBow.
			Destroy(this);
		}
		
	}
	
	private void DestroyThisScript()
	{
		PlayZombieMissSound();
		Destroy(this);
	}
	
	//Bow mechnaism handle before destroy the arrow.
	public void FocusBow()
	{
		// FocusBow runs from OnDestroy and acts only for the arrow flagged last once the arrow
		// count reaches zero. Clearing the flag stops a second call from repeating the work.
		// StartCalculation is called only in NORMAL mode.
		if(Constants.total_no_of_arrows == 0 && isLastArrow)
		{	
			isLastArrow = false;//may be redudant..
			
			if(Constants.GameMode == (int)Constants.GAMEMODE.NORMAL)
				GamePlayRootObject.GetComponent<GamePlayCameraScript>().StartCalculation();
		}
	}
	
	void OnDestroy()
	{
		FocusBow();
	}
	
		
	/*arrow logic end for destruction end*/
	//#################################################################################################################################################
	//#################################################################################################################################################
	
	
	//#################################################################################################################################################
	//#################################################################################################################################################
	
	/*Arrow Types   start*/
	public void FireTrippleShotArrow()
	{
		//to create clone of trippleShor Arrow
		Transform splitArrow;
		
		// Spawns three copies for i = -1, 0 and 1, offsetting vertical velocity by -2.5, 0 and
		// +2.5. For a velocity of (6,3), the copies get (6,0.5), (6,3) and (6,5.5). Only the
		// middle copy becomes the bow's Arrow and inherits isLastArrow.
		for(int i = -1;i <2;i++)
		{
			splitArrow = InstantiatePoolObject.SpawnPoolObject("TrippleArrows");
			
			    
			//To set Tripple arrow's position and velocity
			splitArrow.rotation = transform.rotation;
			// These lines make the pooled copy physical and collidable whatever state it was
			// pooled in.
			splitArrow.rigidbody.isKinematic = false;
			splitArrow.rigidbody.velocity = new Vector3(rigidbody.velocity.x,rigidbody.velocity.y + (i * 2.5f),0);
			splitArrow.position = transform.position;
			
			splitArrow.collider.enabled = true;
			splitArrow.GetChild(0).collider.enabled = true;
			
			splitArrow.parent = GamePlayRootObject;			
			
			if(i == 0)
			{
				if(ParentBow)
				{
					ParentBow.GetComponent<BowScript>().Arrow = splitArrow.gameObject;
				}
				
				if(isLastArrow)
				{
					splitArrow.GetComponent<ArrowScript>().isLastArrow = true;	
				}
			}
		}
		// isLastArrow is cleared before Destroy, so this object's own FocusBow does nothing. The
		// middle copy carries the flag instead.
		isLastArrow = false;
		Destroy(gameObject);
	}
	public void FireTapArrow()//tap arrow fire
	{
		// Same as FireArrow, except that the tip is always shown and only the tap particle is
		// enabled.
		collider.enabled = true;
		transform.FindChild("ArrowTip").gameObject.SetActive(true);
		if(tag ==  "TapArrow")
		{
			transform.FindChild("TapArrowParticle").gameObject.SetActive(true);
		}
		//to get parent Bow Object of arrow
		if(transform.parent.parent.tag == "Bow")
		{
			// Requires the arrow to have both a parent and a grandparent, because the bow is
			// looked up two levels above.
			ParentBow = transform.parent.parent;
		}
		transform.parent = GamePlayRootObject;
		
		StartCoroutine("EnableFixedUpdate");
	}
	
	public void FireArrow()//normal,bounce,drill,poison,shape arrow fire
	{
		collider.enabled = true;//this is necessary let it be here
		// A bounce arrow keeps its tip hidden until SetBouceArrowCollider shows it after the first
		// hit.
		if(transform.childCount>0 && transform.tag != "BounceArrow")
		transform.FindChild("ArrowTip").gameObject.SetActive(true);
			
		if(tag ==  "BombArrow")
		{
			transform.FindChild("BombArrowParticle").gameObject.SetActive(true);
		}
		else if(tag ==  "PoisonArrow")
		{
			transform.FindChild("PoisonArrowParticle").gameObject.SetActive(true);
		}
		
		//to get parent Bow Object of arrow
		if(transform.parent.parent.tag == "Bow")
		{
			ParentBow = transform.parent.parent;
		}
		transform.parent = GamePlayRootObject;
		
		StartCoroutine("EnableFixedUpdate");
	}
	
	IEnumerator EnableFixedUpdate()
	{	
		// Waiting zero seconds still resumes on a later frame, after re-parenting. Positions are
		// then reset so the first heading is not computed from the pre-fire position held since
		// Start.
		yield return new WaitForSeconds(0.0f);
		
		transform.position = new Vector3(transform.position.x,transform.position.y,-5f);
		newPos = transform.position;
		oldPos = newPos;
		trackFlight = 1;
	}
	
	
	//Arrow type end
	//#################################################
	IEnumerator SetBouceArrowCollider()
	{
		// Runs once per bounce arrow, guarded by isCollide. isArrowBounce is set one frame after
		// the extra collider is destroyed.
		if(transform.FindChild("ArrowTip"))
		transform.FindChild("ArrowTip").gameObject.SetActive(true);
		
		Destroy(transform.FindChild("ArrowExtraCollider").gameObject);
		yield return new WaitForSeconds(0.0f);
		isArrowBounce = true;
	}
	//#################################################
	//Arrow colider start
	//#################################################
	//#################################################################################################################################################
	//#################################################################################################################################################
	//#################################################################################################################################################
	bool isArrowParticle;
	void SetCollisionParticleZBoolean()
	{
		// Cleared 0.05 s after a stone hit, so a burst of stone contacts inside that window scores
		// and spawns a particle only once.
		isArrowParticle = false;
	}	
	
	//On collsion enter..., insideStone stuff
	void OnCollisionEnter(Collision c)
	{
		// Every collision is counted, and FixedUpdate's stall test needs more than two.
		no_of_collision ++;
		
		// A stone hit adds arrowCollisionScore and spawns a particle at the first contact point.
		// Bomb arrows are excluded. Because of the else, a stone hit never triggers the bounce or
		// cutter logic below.
		if(c.gameObject.name.Contains("Stone") && tag != "BombArrow" && !isArrowParticle)
		{
			isArrowParticle = true;
			Invoke("SetCollisionParticleZBoolean",0.05f);
			
			ReadFullLevel.UpdateScore(arrowCollisionScore,false);	
			Transform tr = InstantiatePoolObject.SpawnPoolObject("ArrowCollisionParticle");
			tr.position = c.contacts[0].point;			
		}
		else
		{
		// A bounce arrow reacts to the first collision with layer 12 or 13, or with an object
		// named WoodStick or sea-saw. isCollide keeps it from running again.
		if(tag == "BounceArrow" && !isCollide)
		{
			if(c.gameObject.layer == 12 || c.gameObject.layer == 13 || c.gameObject.name.Contains("WoodStick") || c.gameObject.name.Contains("sea-saw"))
			{
				isCollide = true;
				StartCoroutine("SetBouceArrowCollider");	
			}
		}

		// A shape cutter blasts on any Floor or on any object outside layer 13, while layer 13
		// contacts go through OnTriggerEnter. arrowBlast blocks a second detonator before the
		// deferred Destroy takes effect.
		if(tag == "ShapeCutterArrow" && !arrowBlast)
		{
		
			if(c.transform.name.Contains("Floor") || c.gameObject.layer != 13)
			{
				arrowBlast = true;
			
				//to instantiate arrow blast particle from pool 
				Transform tr = InstantiatePoolObject.SpawnPoolObject("ArrowDetonator"); 
				
				//to add AutoDestroyScript on gameObject
				tr.gameObject.AddComponent<AutoDestroyScript>().DestoryGameObject(2,null);
				tr.position = new Vector3(transform.position.x,transform.position.y,-5f);
				
				Destroy(gameObject);
			}
		}
		}
	}
	
	/// <summary>
	/// Holds the trail object that OnTriggerEnter creates for the shape cutter.
	/// </summary>
	GameObject line_arrow;
	//On colsison enter..., ontop of shape
	void OnTriggerEnter(Collider c)
	{	
		// A bomb arrow detonates on any trigger not excluded by this name and layer list. The
		// detonator gets a 2-second auto-destroy and the arrow is removed.
		if(tag == "BombArrow" && c.name.Contains("PoisonSphere") == false && c.name != "Anchor" && !c.name.Contains("Bow") && c.name != "Sphere" && c.gameObject.layer != 14 && !c.name.Contains("Arrow") && !c.name.Contains("Collider"))
		{
		if(!arrowBlast)
		{
			arrowBlast = true;
			
			//to instantiate arrow blast particle from pool 
			Transform tr = InstantiatePoolObject.SpawnPoolObject("ArrowDetonator"); 
			
			//to add AutoDestroyScript on gameObject
			tr.gameObject.AddComponent<AutoDestroyScript>().DestoryGameObject(2,null);
			tr.position = new Vector3(transform.position.x,transform.position.y,-5f);
		
			Destroy(gameObject);
		}
		}
		else if(c.tag == "Rope")
		{
			if(!isRopeBreak)
			{
				// isRopeBreak is cleared 0.01 s later, so overlapping rope triggers at the same
				// moment cut only one segment. The touched segment needs a parent holding an
				// AudioSource and a RopeParentScript.
				isRopeBreak = true;
				Invoke("SetRopeValue",0.01f);
				
				// Disabling the collider first stops further trigger events from this segment
				// before its deferred Destroy runs.
				c.collider.enabled = false;
				Destroy(c.gameObject);
				
				if(Constants.SOUND_STATUS == 0)
				{
					c.transform.parent.audio.Play();
				}
				c.transform.parent.GetComponent<RopeParentScript>().CallDestroyRope(string.Empty);
				
			}		
		}
		else//drill arrow hit logic (wood block)
		{
			// Drill and shape-cutter arrows destroy wooden boxes and wood sticks outright and
			// spawn a particle there. A WoodenBox also adds 1 to daily challenge counter 21. The
			// return skips the cutter logic.
			if(tag == "DrillArrow" || tag == "ShapeCutterArrow")
			{
				if(c.name == "WoodenBox" || c.name.Contains("WoodStick"))//drill and destroy
				{			
					Destroy(c.gameObject);//need to change (pooling)
					Transform transf = InstantiatePoolObject.SpawnPoolObject("WoodBlastParticle");
					transf.position = c.transform.position;
					//deduct mission value
					
					if(c.name == "WoodenBox")
					{	DailyChallanges_Manager.UpdateDailyChallengeObjectCounter(21,1);
						
					}
					return;
				}
			}
			
			//ShapeCutterArrow detonator logic
			if(c.gameObject.layer == 13 && tag == "ShapeCutterArrow")
			{//box become empty
				// A shape cutter entering a layer 13 object other than Floor starts one trail. The
				// flag blocks new trails until StopLineEffect clears it 20 s later.
				if(c.name != "Floor"  && !isShapeCutterArrowEffect){
					isShapeCutterArrowEffect = true;//this var to chech creating line is running....if true coroutine calling will not be happen...
					
					// The line is parented under the level root rather than the arrow, so
					// destroying the arrow does not remove it.
					line_arrow = new GameObject();
					line_arrow.name="ArrowLineRenderer";
					line_arrow.transform.parent = GamePlayRootObject;	
					line_arrow.AddComponent<LineRenderer>();				
					LineRenderer ln = line_arrow.GetComponent<LineRenderer>();
					
					ln.SetWidth(0.3f,0.3f);					
					ln.material = shapeMaterial;
					StartCoroutine("UpdateShapeTajectory",ln);
					
					Invoke("StopLineEffect",20);
				}
				else if(!arrowBlast && c.name.Contains("Floor"))
				{	arrowBlast = true;
					//if hit in floor then call detonator effect
					//to instantiate arrow blast particle from pool 
					Transform tr = InstantiatePoolObject.SpawnPoolObject("ArrowDetonator"); 
					
					//to add AutoDestroyScript on gameObject
					tr.gameObject.AddComponent<AutoDestroyScript>().DestoryGameObject(2,null);
					tr.position = new Vector3(transform.position.x,transform.position.y,-5f);//Tweak to -5f so that the detonator effect will not placed over the arrow because the arrow will soon destroy.
					
					//Destroy the arrow
					Destroy(gameObject);
				}
			}
		}
	}
	
	void StopLineEffect()
	{
		// Clears the flag and stops the trail coroutine by name, matching how OnTriggerEnter
		// started it.
		isShapeCutterArrowEffect = false;
		StopCoroutine("UpdateShapeTajectory");
	}
	IEnumerator UpdateShapeTajectory(LineRenderer ln)
	{	if(Constants.SOUND_STATUS == 0)
		audio.Play();
		
		// Starts with no vertices and hands the line to ReadFullLevel. It then adds the arrow's
		// position every 0.1 s. With i running from 0 to 20, the loop adds 21 points over about
		// 2.1 s.
		int i = 0;
		ln.SetVertexCount(i);
		
		transform.root.GetComponent<ReadFullLevel>().DestroyShapeCutterArrowLine(ln);
		
		while(i <=20)
		{	i++;
			ln.SetVertexCount(i);
			ln.SetPosition(i-1,new Vector3(transform.position.x,transform.position.y,-5f));
			
			yield return new WaitForSeconds(0.1f);
		}
		
	}
	
	void SetRopeValue()
	{
		// Invoked 0.01 s after a rope cut to allow the next cut.
		isRopeBreak = false;
	}
	
	public void CalculateAngle(Transform t)
	{
		// Picks a coroutine by the quadrant of t's z angle, with exactly 270 handled by its own.
		// Exactly 0, 90 or 180 starts nothing and clears the flag. The velocity captured here sets
		// each coroutine's targets, and the flag blocks another call until that coroutine ends.
		if(!isMagnetEffectRunning)
		{
			isMagnetEffectRunning = true;
			velocityX = rigidbody.velocity.x;
			velocityY = rigidbody.velocity.y;
			if(t.eulerAngles.z > 0 && t.eulerAngles.z < 90)
			{
				StartCoroutine("Angle0");
			}
			else if(t.eulerAngles.z > 90 && t.eulerAngles.z < 180)
			{
				StartCoroutine("Angle1");
			}
			else if(t.eulerAngles.z > 180 && t.eulerAngles.z < 270)
			{
				StartCoroutine("Angle2");
			}
			else if(t.eulerAngles.z == 270)
			{
				StartCoroutine("Angle270");
			}
			else if(t.eulerAngles.z > 270 && t.eulerAngles.z < 360)
			{
				StartCoroutine("Angle3");
			}
			else
				isMagnetEffectRunning = false;
			
		}
	}
	
	IEnumerator Angle0()
	{
		// Each axis is stepped every tick until it passes its target, and the loop ends when both
		// have stopped. For "left", x drops by 0.5 toward the mirror of the captured x: a captured
		// and current x of 4 reaches -4 in 16 steps, about 0.48 s. Meanwhile y drops by 0.8 to -5.
		// Otherwise x drops by 1 and y rises to 7. A destroyed rigidbody ends both axes at once.
		bool isLoop = true;
		bool isVelocityXChange = true;
		bool isVelocityYChange = true;
		
		if(hitDirection == "left")
		{	
			while(isLoop)
			{	
				if(rigidbody && rigidbody.velocity.x > -velocityX && isVelocityXChange)
				{	
					rigidbody.velocity = new Vector3(rigidbody.velocity.x-0.5f,rigidbody.velocity.y,rigidbody.velocity.z);
				}
				else
				{
					isVelocityXChange = false;
				}
				
				if(rigidbody && rigidbody.velocity.y > -5 && isVelocityYChange)
				{	
					rigidbody.velocity = new Vector3(rigidbody.velocity.x,rigidbody.velocity.y-0.8f,rigidbody.velocity.z);
				}
				else
				{
					isVelocityYChange = false;
				}
				
				if(!isVelocityXChange && !isVelocityYChange)
				{
					isLoop = false;
					StopCoroutine("Angle0");
				}
				
				yield return new WaitForSeconds(0.03f);
			}
		}
		else
		{
			while(isLoop)
			{
				if(rigidbody && rigidbody.velocity.x > -velocityX && isVelocityXChange)
				{	
					rigidbody.velocity = new Vector3(rigidbody.velocity.x-1,rigidbody.velocity.y,rigidbody.velocity.z);
				}
				else
				{
					isVelocityXChange = false;
				}
				
				if(rigidbody && rigidbody.velocity.y < 7 && isVelocityYChange)
				{	
					rigidbody.velocity = new Vector3(rigidbody.velocity.x,rigidbody.velocity.y+0.8f,rigidbody.velocity.z);
				}
				else
				{
					isVelocityYChange = false;
				}
				
				if(!isVelocityXChange && !isVelocityYChange)
				{
					isLoop = false;
					StopCoroutine("Angle0");
				}
				
				yield return new WaitForSeconds(0.03f);
			}
		}
		hitDirection = null;
		isMagnetEffectRunning = false;
	}
	
	IEnumerator Angle1()
	{
		// Mirror of Angle0: x rises toward the negated captured x. "right" steps 0.5 and lowers y
		// to -5 every 0.03 s. Otherwise it steps 1 and raises y to 7 every 0.01 s.
		bool isLoop = true;
		bool isVelocityXChange = true;
		bool isVelocityYChange = true;
		
		if(hitDirection == "right")
		{	
			while(isLoop)
			{
				if(rigidbody && rigidbody.velocity.x < -velocityX && isVelocityXChange)
				{	
					rigidbody.velocity = new Vector3(rigidbody.velocity.x+0.5f,rigidbody.velocity.y,rigidbody.velocity.z);
				}
				else
				{
					isVelocityXChange = false;
				}
				
				if(rigidbody && rigidbody.velocity.y > -5 && isVelocityYChange)
				{	
					rigidbody.velocity = new Vector3(rigidbody.velocity.x,rigidbody.velocity.y-0.8f,rigidbody.velocity.z);
				}
				else
				{
					isVelocityYChange = false;
				}
				
				if(!isVelocityXChange && !isVelocityYChange)
				{
					isLoop = false;
					StopCoroutine("Angle0");
				}
				
				yield return new WaitForSeconds(0.03f);
			}
		}
		else
		{
			while(isLoop)
			{
				if(rigidbody && rigidbody.velocity.x < -velocityX && isVelocityXChange)
				{	
					rigidbody.velocity = new Vector3(rigidbody.velocity.x+1,rigidbody.velocity.y,rigidbody.velocity.z);
				}
				else
				{
					isVelocityXChange = false;
				}
				
				if(rigidbody && rigidbody.velocity.y < 7 && isVelocityYChange)
				{	
					rigidbody.velocity = new Vector3(rigidbody.velocity.x,rigidbody.velocity.y+0.8f,rigidbody.velocity.z);
				}
				else
				{
					isVelocityYChange = false;
				}
				
				if(!isVelocityXChange && !isVelocityYChange)
				{
					isLoop = false;
					StopCoroutine("Angle0");
				}
				
				yield return new WaitForSeconds(0.01f);
			}
		}
		hitDirection = null;
		isMagnetEffectRunning = false;
	}
	
	IEnumerator Angle2()
	{
		// Raises x toward the negated captured x. "right" uses steps of 1.1 and raises y by 0.5 to
		// 10. Otherwise it uses steps of 0.8 and raises y by 1.5 to 8.
		bool isLoop = true;
		bool isVelocityXChange = true;
		bool isVelocityYChange = true;
		
		if(hitDirection == "right")
		{	
			while(isLoop)
			{
				if(rigidbody && rigidbody.velocity.x < -velocityX && isVelocityXChange)
				{	
					rigidbody.velocity = new Vector3(rigidbody.velocity.x+1.1f,rigidbody.velocity.y,rigidbody.velocity.z);
				}
				else
				{
					isVelocityXChange = false;
				}
				
				if(rigidbody && rigidbody.velocity.y < 10 && isVelocityYChange)
				{	
					rigidbody.velocity = new Vector3(rigidbody.velocity.x,rigidbody.velocity.y+0.5f,rigidbody.velocity.z);
				}
				else
				{
					isVelocityYChange = false;
				}
				
				if(!isVelocityXChange && !isVelocityYChange)
				{
					isLoop = false;
					StopCoroutine("Angle2");
				}
				
				yield return new WaitForSeconds(0.01f);
			}
		}
		else
		{
			while(isLoop)
			{
				if(rigidbody && rigidbody.velocity.x < -velocityX && isVelocityXChange)
				{	
					rigidbody.velocity = new Vector3(rigidbody.velocity.x+0.8f,rigidbody.velocity.y,rigidbody.velocity.z);
				}
				else
				{
					isVelocityXChange = false;
				}
				
				if(rigidbody && rigidbody.velocity.y < 8 && isVelocityYChange)
				{	
					rigidbody.velocity = new Vector3(rigidbody.velocity.x,rigidbody.velocity.y+1.5f,rigidbody.velocity.z);
				}
				else
				{
					isVelocityYChange = false;
				}
				
				if(!isVelocityXChange && !isVelocityYChange)
				{
					isLoop = false;
					StopCoroutine("ChangeDirectionRight");
				}
				
				yield return new WaitForSeconds(0.03f);
			}
		}
		hitDirection = null;
		isMagnetEffectRunning = false;
	}
	
	IEnumerator Angle3()
	{
		// Lowers x toward the negated captured x. "left" uses steps of 1.1 and raises y to 10
		// every 0.008 s. Otherwise it uses steps of 0.8 and raises y by 1.5 to 8.
		bool isLoop = true;
		bool isVelocityXChange = true;
		bool isVelocityYChange = true;
		
		if(hitDirection == "left")
		{	
			while(isLoop)
			{
				if(rigidbody && rigidbody.velocity.x > -velocityX && isVelocityXChange)
				{	
					rigidbody.velocity = new Vector3(rigidbody.velocity.x-1.1f,rigidbody.velocity.y,rigidbody.velocity.z);
				}
				else
				{
					isVelocityXChange = false;
				}
				
				if(rigidbody && rigidbody.velocity.y < 10 && isVelocityYChange)
				{	
					rigidbody.velocity = new Vector3(rigidbody.velocity.x,rigidbody.velocity.y+0.5f,rigidbody.velocity.z);
				}
				else
				{
					isVelocityYChange = false;
				}
				
				if(!isVelocityXChange && !isVelocityYChange)
				{
					isLoop = false;
					StopCoroutine("Angle3");
				}
				
				yield return new WaitForSeconds(0.008f);
			}
		}
		else
		{
			while(isLoop)
			{
				if(rigidbody && rigidbody.velocity.x > -velocityX && isVelocityXChange)
				{	
					rigidbody.velocity = new Vector3(rigidbody.velocity.x-0.8f,rigidbody.velocity.y,rigidbody.velocity.z);
				}
				else
				{
					isVelocityXChange = false;
				}
				
				if(rigidbody && rigidbody.velocity.y < 8 && isVelocityYChange)
				{	
					rigidbody.velocity = new Vector3(rigidbody.velocity.x,rigidbody.velocity.y+1.5f,rigidbody.velocity.z);
				}
				else
				{
					isVelocityYChange = false;
				}
				
				if(!isVelocityXChange && !isVelocityYChange)
				{
					isLoop = false;
					StopCoroutine("ChangeDirectionRight");
				}
				
				yield return new WaitForSeconds(0.03f);
			}
		}
		hitDirection = null;
		isMagnetEffectRunning = false;
	}
	
	IEnumerator Angle270()
	{
		bool isLoop = false;
		bool isVelocityXChange = false;
		bool isVelocityYChange = false;
		
		if(hitDirection == "right")
		{	
			// The captured y is negated, and y rises until it reaches 70% of that value. For
			// example, a captured y of -10 becomes 10, giving a target of 7.
			velocityY = -velocityY;
			isLoop = true;
			isVelocityXChange = true;
			isVelocityYChange = true;
			
			while(isLoop)
			{
				if(rigidbody && rigidbody.velocity.x > velocityX && isVelocityXChange)
				{	
					rigidbody.velocity = new Vector3(rigidbody.velocity.x+0.8f,rigidbody.velocity.y,rigidbody.velocity.z);
				}
				else
				{
					isVelocityXChange = false;
				}
				
				if(rigidbody && rigidbody.velocity.y < velocityY*0.7f && isVelocityYChange)
				{	
					rigidbody.velocity = new Vector3(rigidbody.velocity.x,rigidbody.velocity.y+0.8f,rigidbody.velocity.z);
				}
				else
				{
					isVelocityYChange = false;
				}
				
				if(!isVelocityXChange && !isVelocityYChange)
				{
					isLoop = false;
					StopCoroutine("Angle3");
				}
				
				yield return new WaitForSeconds(0.01f);
			}
		}
		else
		{
			velocityY = -velocityY;
			isLoop = true;
			isVelocityXChange = true;
			isVelocityYChange = true;
			while(isLoop)
			{
				if(rigidbody && rigidbody.velocity.x > -velocityX && isVelocityXChange)
				{	
				rigidbody.velocity = new Vector3(rigidbody.velocity.x-0.8f,rigidbody.velocity.y,rigidbody.velocity.z);
				}
				else
				{
					isVelocityXChange = false;
				}
				
				if(rigidbody && rigidbody.velocity.y < velocityY*0.7f && isVelocityYChange)
				{	
					rigidbody.velocity = new Vector3(rigidbody.velocity.x,rigidbody.velocity.y+1.8f,rigidbody.velocity.z);
				}
				else
				{
					isVelocityYChange = false;
				}
				
				if(!isVelocityXChange && !isVelocityYChange)
				{
					isLoop = false;
					StopCoroutine("ChangeDirectionRight");
				}
				
				yield return new WaitForSeconds(0.03f);
			}
		}
		hitDirection = null;
		isMagnetEffectRunning = false;
	}

	void PlayZombieMissSound()
	{
		// When sound status is 0, plays one of the two miss clips with even odds through
		// ReadFullLevel with no delay.
		if(Constants.SOUND_STATUS == 0)
		{
			if(Random.Range(0f,1f)>0.5f){
				transform.root.GetComponent<ReadFullLevel>().PlaySoundWithDelay(a_zombiemiss1,0);
			}else{
				transform.root.GetComponent<ReadFullLevel>().PlaySoundWithDelay(a_zombiemiss2,0);
			}
		}
	}
	
	bool arrowBlast;
	bool isRopeBreak;
	/// <summary>
	/// Stays 0 until flight starts, then 1 while FixedUpdate tracks the heading.
	/// </summary>
	int trackFlight = 0;
	
	Vector3 oldPos;
	Vector3 newPos;
	
	//bool to check its bounce arrow and object hit
	public bool isArrowBounce;
	//bool to check collider arrow is collided or not
	bool isCollide;
	
	//to check how many object collider aerrow collides
	int no_of_collision;
	
	public Transform ParentBow;
	
	public Material shapeMaterial;
	
	/// <summary>
	/// Velocity captured by CalculateAngle, from which each Angle coroutine derives its targets.
	/// </summary>
	float velocityX,velocityY;//trajactory
	
	/// <summary>
	/// This file only reads it, comparing it with "left" or "right", and resets it to null when an
	/// Angle coroutine ends. Any other value picks each coroutine's second branch.
	/// </summary>
	public string hitDirection;
	
	bool isMagnetEffectRunning;
	
	/// <summary>
	/// Marks the arrow whose destruction may trigger camera focus in FocusBow, and is passed to the
	/// middle split copy.
	/// </summary>
	public bool isLastArrow;//bow and camera focus point..
	
	
	//ShapeCutterArrow logic
	bool isShapeCutterArrowEffect;
	
	//to check zombie is on arrow or not
	public bool isZombieOnArrow;
	
	//To setup combo value of arrow
	public int comboCount;
	
	//To set arrow initial score
	public int arrowScore;
	
	//To set point of arrow collision
	int arrowCollisionScore;

	/// <summary>
	/// Set in Start for normal, bounce, drill and poison tags and for split copies. It selects the
	/// animated path in StuckArrow.
	/// </summary>
	bool isStuckAnimation;
	
	public AudioClip a_zombiemiss1;
	public AudioClip a_zombiemiss2;
	public AudioClip a_arrowstuck;
}
