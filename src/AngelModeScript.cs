/*
 * Runs an Angel Mode level. Start reads the level's row from the setup XML into fields and shared
 * ReadFullLevel and Constants values, builds the scene from a second XML, fills the HUD arrow bag,
 * then starts the CreateZombies coroutine. That coroutine shuffles walkers and parachuters into
 * one spawn order, holds back spawns by an on-screen limit, and drops parachute bombs at a fixed
 * zombie interval. Each parachute drop ends in MoveParachuteZombie through an iTween callback,
 * which gives the landed zombie a trimmed copy of the walk path. OnDisable removes the camera
 * components Start added.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using System;

public class AngelModeScript : MonoBehaviour {

	/// <summary>
	/// Speed ranges per spawn kind, read in Start from SpeedMin and SpeedMax and passed as the min
	/// and max to MoveZombie or drawn with Random.Range for iTween falls.
	/// </summary>
	float ZombieType1SpeedMin, ZombieType1SpeedMax, ZombieType2SpeedMin, ZombieType2SpeedMax, BombSpeedMin, BombSpeedMax;
	
	/// <summary>
	/// Parallel lists: Arrows[i] is an arrow type and ArrowsCount[i] is its count, in XML order.
	/// SortArrows consumes both and then sets them to null.
	/// </summary>
	List<string> Arrows = new List<string>();
	
	List<int> ArrowsCount = new List<int>();
	
	GameObject BackgroundCamera;
	
	/// <summary>
	/// Walk path points in XML order; zombies walking with direction 1 follow it from its first
	/// point.
	/// </summary>
	List<Vector3> ZombiePositions = new List<Vector3>();
	
	/// <summary>
	/// The path in reverse order, built at the start of CreateZombies and used for direction 0.
	/// </summary>
	List<Vector3> ReverseZombiePositions = new List<Vector3>();
	
	/// <summary>
	/// Only x values; each parachute zombie or bomb drops from one of them, picked at random.
	/// </summary>
	List<float> ParachuteZombiePositions = new List<float>();
	
	/// <summary>
	/// Counts zombies spawned so far. It is compared with kills for the on-screen limit and with
	/// zombiesPerBomb for bomb drops.
	/// </summary>
	int ZombieCounter = 0;
	
	float leftLimit, rightLimit;
	
	/// <summary>
	/// The boy's x from the Angel element. When the direction is random, landed parachute zombies
	/// pick their walk direction by which side of this x they land on.
	/// </summary>
	float angelPosition;
	Vector3 bowPosition;
	
	public Ferr2DT_TerrainMaterial shapeMaterial;
	
	/// <summary>
	/// Reads the level's line in XML/AngelMode/AngelModeLevel-Setup (zombies, bombs, rules, the
	/// boy's x and limits, the walk path, the parachute drops, arrows), places the layout
	/// XML/NormalMode/Level-id, then starts the intro, the arrow bag and the zombies.
	/// </summary>
	void Start()
	{
		BackgroundCamera = GameObject.Find("BackgroundCamera");
		// First() picks the Level element whose No equals the current level. Each child element's
		// tag selects which fields the switch fills, and unknown tags are ignored.
		XElement level = XDocument.Parse(Resources.Load("XML/AngelMode/AngelModeLevel-Setup").ToString()).Descendants("Level").First(l => (int)l.Attribute("No") == Constants.CURRENT_LEVEL);
		foreach(XElement e in level.Elements())
		{
			switch(e.Name.LocalName)
			{
				case "Zombie1": ReadFullLevel.ZombieType1 = (int)e.Attribute("Type1"); ZombieType1SpeedMin = (float)e.Attribute("SpeedMin"); ZombieType1SpeedMax = (float)e.Attribute("SpeedMax"); break;
				case "Zombie2": ReadFullLevel.ZombieType2 = (int)e.Attribute("Type2"); ZombieType2SpeedMin = (float)e.Attribute("SpeedMin"); ZombieType2SpeedMax = (float)e.Attribute("SpeedMax"); break;
				case "Bomb": ReadFullLevel.bombcount = (int)e.Attribute("Type3"); BombSpeedMin = (float)e.Attribute("SpeedMin"); BombSpeedMax = (float)e.Attribute("SpeedMax"); break;
				case "Rules": ReadFullLevel.MinimumOnScreenZombie = (int)e.Attribute("OnScreen"); Constants.no_of_zombies = (int)e.Attribute("KillZombie"); ReadFullLevel.zombieDirection = (int)e.Attribute("Direction"); break;
				case "Angel": angelPosition = (float)e.Attribute("x"); leftLimit = (float)e.Attribute("Left"); rightLimit = (float)e.Attribute("Right"); break;
				// Path and Parachute elements may repeat, each adding one entry in document order.
				case "Path": ZombiePositions.Add(new Vector3((float)e.Attribute("x"), (float)e.Attribute("y"), (float)e.Attribute("z"))); break;
				case "Parachute": ParachuteZombiePositions.Add((float)e.Attribute("x")); break;
				case "Weapon":
					int count = (int)e.Attribute("Count");
					Arrows.Add((string)e.Attribute("Arrow"));
					ArrowsCount.Add(count);
					// The count is added rather than assigned, so the total is the sum over all
					// Weapon elements on top of whatever Constants already held.
					Constants.total_no_of_arrows += count;
					switch((string)e.Attribute("Arrow"))
					{
						case "NormalArrow": ReadFullLevel.normalArrowCnt = count; break;
						case "TrippleShotArrow": ReadFullLevel.trippleshotArrowCnt = count; break;
						case "TapArrow": ReadFullLevel.tapArrowCnt = count; break;
						case "DrillArrow": ReadFullLevel.drillArrowCnt = count; break;
						case "BounceArrow": ReadFullLevel.bounceArrowCnt = count; break;
						case "BombArrow": ReadFullLevel.bombArrowCnt = count; break;
						case "LaserArrow": ReadFullLevel.laserArrowCnt = count; break;
						case "PoisonArrow": ReadFullLevel.poisonArrowCnt = count; break;
						case "ShapeCutterArrow": ReadFullLevel.shapeCutterArrowCnt = count; break;
					}
					break;
			}
		}
		// The layout comes from the Normal Mode level file chosen by LevelEditor.EditLevel_ID, not
		// by CURRENT_LEVEL.
		XMLParser.XMLInst.FillData(XDocument.Parse(Resources.Load("XML/NormalMode/Level-" + LevelEditor.EditLevel_ID).ToString()));
		foreach(XMLParser.ObjectData o in XMLParser.data)
		{
			if(o.Name == "cameraXml")
			{
				// The invariant culture makes a value like 1.5 parse the same on devices whose
				// locale uses a comma as the decimal separator.
				Constants.CameraCurrentSize = float.Parse(o._Default.Size, CultureInfo.InvariantCulture);
				Constants.CameraMaxZoom = float.Parse(o._MaxCameraSize.Size, CultureInfo.InvariantCulture);
				// Falls back to 5 remaining arrows when the layout has no RemainingArrow entry.
				Constants.RemainingArrow = o._RemainingArrow != null ? int.Parse(o._RemainingArrow.Value) : 5;
				continue;
			}
			// Names containing p_Shape load from Resources/Shapes and all others from
			// Resources/Prefabs. The object is renamed to the XML name and made a child of this
			// object.
			GameObject obj = (GameObject)Instantiate(Resources.Load((o.Name.Contains("p_Shape") ? "Shapes/" : "Prefabs/") + o.Name, typeof(GameObject)));
			obj.name = o.Name;
			obj.transform.parent = transform;
			obj.transform.position = new Vector3(float.Parse(o._Position.x, CultureInfo.InvariantCulture), float.Parse(o._Position.y, CultureInfo.InvariantCulture), float.Parse(o._Position.z, CultureInfo.InvariantCulture));
			obj.transform.localEulerAngles = new Vector3(float.Parse(o._Rotation.x, CultureInfo.InvariantCulture), float.Parse(o._Rotation.y, CultureInfo.InvariantCulture), float.Parse(o._Rotation.z, CultureInfo.InvariantCulture));
			obj.transform.localScale = new Vector3(float.Parse(o._Scale.x, CultureInfo.InvariantCulture), float.Parse(o._Scale.y, CultureInfo.InvariantCulture), float.Parse(o._Scale.z, CultureInfo.InvariantCulture));
		}
		StartCoroutine(Camera.main.gameObject.AddComponent<CameraZoomInOut>().LevelStartAnimation());
		BackgroundCamera.AddComponent<BackgroundCameraScript>();
		// SortArrows must run after the Weapon elements are read, since it consumes the arrow
		// lists and then nulls them.
		SortArrows();
		StartCoroutine("CreateZombies");
	}
	
	/// <summary>
	/// Fills HUD slot j with the j-th arrow type that has a nonzero count, so slots stay packed
	/// from the left. Example: Normal 5, Laser 0, Bomb 2 puts Normal in slot 0 and Bomb in slot 1,
	/// with j ending at 2.
	/// </summary>
	void SortArrows()
	{
		Transform arrowContainer = GameObject.Find("GamePlayHUD").transform.FindChild("ArrowContainer").transform;
	
		int j=0;
		for(int i=0; i<Arrows.Count;i++)
		{
			if(ArrowsCount[i] > 0)
			{
				// Only the first listed type that has arrows becomes current, and only when no
				// arrow is selected yet. The SelectedArrow marker moves under that slot and keeps
				// its local offset.
				if(ReadFullLevel.CurrentArrow == string.Empty)
				{
					ReadFullLevel.CurrentArrow = Arrows[i]; // assigning current arrow type
				
					Transform selectedArrow = arrowContainer.FindChild("SelectedArrow").transform;
					selectedArrow.GetChild(0).gameObject.SetActive(true);
					Vector3 selectedArrowPos = selectedArrow.localPosition;
					selectedArrow.parent = arrowContainer.GetChild(j).transform;
					selectedArrow.localPosition = selectedArrowPos;
				}
				
				tk2dSprite arrowSprite = arrowContainer.GetChild(j).FindChild("Arrow"+(j+1)).GetComponent<tk2dSprite>();
				arrowSprite.gameObject.SetActive(true);
				arrowSprite.spriteId = arrowSprite.GetSpriteIdByName(Arrows[i]+"-Small-1");
				// The sprite's tag carries the arrow type name.
				arrowSprite.tag = Arrows[i];
			
				if(Arrows[i] == "DrillArrow" || Arrows[i] == "BombArrow" || Arrows[i] == "ShapeCutterArrow")
				{
					arrowContainer.GetChild(j).FindChild("SpecialArrow").gameObject.SetActive(true);
				}
				
				TextMesh count = arrowContainer.GetChild(j).FindChild("Count").GetComponent<TextMesh>();
				count.gameObject.SetActive(true);
				count.text = ArrowsCount[i].ToString();
				j++;
			}
		}
		
		// With fewer than five filled slots, bags j+1 to 5 are hidden and EndPart is placed at a
		// fixed offset from bag j, then returned to the container. The parent setter keeps its
		// world position, so it stays where it was placed. Example: j 2 hides ArrowBag3 to
		// ArrowBag5.
		if(j<5)
		{
			Transform endArrow = arrowContainer.FindChild("EndPart");
			for(int i=j+1;i<=5;i++)
			{
				arrowContainer.FindChild("ArrowBag"+i).gameObject.SetActive(false);
			}
			endArrow.parent = arrowContainer.FindChild("ArrowBag"+j);
			if(j == 1)
			{
				endArrow.localPosition = new Vector3(0.55f,-0.075f,0);
			}
			else
			{
				endArrow.localPosition = new Vector3(0.625f,-0.075f,0);
			}
			endArrow.parent = arrowContainer;
		}
		
		Arrows = null;
		ArrowsCount = null;
		
		Constants.LevelTotalArrows =  Constants.total_no_of_arrows;
	}
	
	/// <summary>
	/// Shuffles in place and returns the same list. Walking n down from the last index, it swaps
	/// list[n] with a random index from n to Count-1. Example with three items: n 2 draws only 2, n
	/// 1 draws 1 or 2, and n 0 draws 0, 1 or 2.
	/// </summary>
	List<int> ShuffleGenericList(List<int> list)
    {
        System.Random r = new System.Random();
        int n = list.Count;
        int value = 0;
        int k = 0;
        while (n >= 1)
        {
            --n;
            k = r.Next(n, list.Count);
            value = list[k];
            list[k] = list[n];
            list[n] = value;
        }
        return list;
    }
	
	/// <summary>
	/// Stopping by name works because CreateZombies is started with the string overload of
	/// StartCoroutine.
	/// </summary>
	public void StopCreateZombies()
	{
		StopCoroutine("CreateZombies");
	}
	
	public IEnumerator CreateZombies()
	{
		yield return new WaitForSeconds(1);
		float loopWaitTime = 0;
		
		// The totals come from the counts read in Start, and RemainZombies starts equal to the
		// total.
		ReadFullLevel.LevelTotalZombies = ReadFullLevel.ZombieType1 + ReadFullLevel.ZombieType2;
		Constants.LevelTotalZombies = ReadFullLevel.LevelTotalZombies; // Declared here for changing zombie count in shoe pick up
		
		ReadFullLevel.RemainZombies = ReadFullLevel.LevelTotalZombies;
		
		int zombiesPerBomb = 0;
		// Bombs drop after every zombiesPerBomb spawns. Example: 10 zombies and 3 bombs give 3, so
		// bombs follow the 3rd, 6th and 9th zombie. With 2 zombies and 5 bombs the result is 1, so
		// only 2 bombs drop, because the loop ends at the last zombie.
		if(ReadFullLevel.bombcount > 0)
		{
			zombiesPerBomb = Math.Max(1, ReadFullLevel.RemainZombies/ReadFullLevel.bombcount);
		}
		
		// Type 1 walkers are entered as 1 and type 2 parachuters as 2, then shuffled so the two
		// kinds are mixed randomly.
		List<int> ZombieList = new List<int>();
		for(int i=0;i<ReadFullLevel.ZombieType1; i++)
		{
			ZombieList.Add(1);
		}
		
		for(int i=0;i<ReadFullLevel.ZombieType2; i++)
		{
			ZombieList.Add(2);
		}
		yield return new WaitForSeconds(0.1f);
		//instantiate zombies randomly
		ZombieList = ShuffleGenericList(ZombieList);

		for(int i=ZombiePositions.Count - 1;i>=0;i--)
		{
			ReverseZombiePositions.Add(ZombiePositions[i]);
		}

		/*
		 * zombieDirection = 0 for left to right action, 1 for right to left direction and 2 for random direction
		 * 
		 */
		for(int i=0;i<ReadFullLevel.LevelTotalZombies;i++)
		{
			// Spawned minus gone (total minus remaining) is the number on screen. A zombie spawns
			// only while that number is below MinimumOnScreenZombie and the level is neither
			// completed nor failed.
			if((ZombieCounter - (ReadFullLevel.LevelTotalZombies - ReadFullLevel.RemainZombies) < ReadFullLevel.MinimumOnScreenZombie) && ! Constants.isLevelCompleted && !Constants.isLevelFailed)
			{
				if(ZombieList[i] == 1)
				{
					ReadFullLevel.ZombieType1--;
					GameObject Zombie = UIManager.UIinstance.SpawnObjectFromResource("Prefabs","ZombieWithoutRagdoll");
					Zombie.transform.parent = transform;
					if(ReadFullLevel.zombieDirection == 0)
					{
						// Direction 0 starts one unit above the last path point and walks the
						// reversed path. The animation component is removed before MoveZombie
						// takes over.
						Zombie.transform.position = new Vector3(ReverseZombiePositions[0].x,ReverseZombiePositions[0].y+1,ReverseZombiePositions[0].z);
						Destroy( Zombie.GetComponent<ZombieAnimationScript>());
						Zombie.GetComponent<ZombieScript>().MoveZombie(ZombieType1SpeedMin, ZombieType1SpeedMax,ReverseZombiePositions, 0);
					}
					else if(ReadFullLevel.zombieDirection == 1)
					{
						Zombie.transform.position = new Vector3(ZombiePositions[0].x,ZombiePositions[0].y+1,ZombiePositions[0].z);
						Destroy( Zombie.GetComponent<ZombieAnimationScript>());
						Zombie.GetComponent<ZombieScript>().MoveZombie(ZombieType1SpeedMin, ZombieType1SpeedMax, ZombiePositions, 1);
					}
					else
					{
						// Random direction alternates by spawn index: even indexes walk the
						// reversed path and odd indexes the forward one.
						if(i%2 == 0)
						{
							Zombie.transform.position = new Vector3(ReverseZombiePositions[0].x,ReverseZombiePositions[0].y+1,ReverseZombiePositions[0].z);
							Destroy( Zombie.GetComponent<ZombieAnimationScript>());
							Zombie.GetComponent<ZombieScript>().MoveZombie(ZombieType1SpeedMin, ZombieType1SpeedMax, ReverseZombiePositions, 0);
						}
						else
						{
							Zombie.transform.position = new Vector3(ZombiePositions[0].x,ZombiePositions[0].y+1,ZombiePositions[0].z);
							Destroy( Zombie.GetComponent<ZombieAnimationScript>());
							Zombie.GetComponent<ZombieScript>().MoveZombie(ZombieType1SpeedMin, ZombieType1SpeedMax, ZombiePositions, 1);
						}
					}
					// A walker is followed by a 0.5 to 2 second pause and a parachuter by 0.75 to
					// 1 second.
					loopWaitTime = UnityEngine.Random.Range(0.5f, 2);
				}
				else if(ZombieList[i] == 2)
				{
					ReadFullLevel.ZombieType2--;
					GameObject fZombie = UIManager.UIinstance.SpawnObjectFromResource("Prefabs","FlyingZombie2");
					fZombie.transform.parent = transform;
					// Parachuters start at y 10, z -5 above a random drop x and fall linearly to y
					// -2. iTween then calls MoveParachuteZombie on this object with the wrapper's
					// transform.
					fZombie.transform.position = new Vector3(ParachuteZombiePositions[UnityEngine.Random.Range(0,ParachuteZombiePositions.Count) ], 10 ,-5);
					iTween.MoveTo(fZombie, iTween.Hash("y",-2,"speed", UnityEngine.Random.Range(ZombieType2SpeedMin, ZombieType2SpeedMax),"easetype", "linear", "oncomplete", "MoveParachuteZombie", "oncompletetarget", gameObject,"oncompleteparams", fZombie.transform));
					loopWaitTime = UnityEngine.Random.Range(0.75f, 1);
				
				}
				ZombieCounter++;
				if(ReadFullLevel.bombcount > 0)
				{
					if(ZombieCounter % zombiesPerBomb == 0)
					{
						ReadFullLevel.bombcount--;
						GameObject ParachuteBomb = UIManager.UIinstance.SpawnObjectFromResource("Prefabs","ParachuteBomb");
						ParachuteBomb.transform.parent = transform;
						ParachuteBomb.transform.position = new Vector3(ParachuteZombiePositions[UnityEngine.Random.Range(0,ParachuteZombiePositions.Count) ], 10 ,-5);
						// Bombs use the same drop and callback but stop at y -2.75.
						iTween.MoveTo(ParachuteBomb, iTween.Hash("y",-2.75f,"speed", UnityEngine.Random.Range(BombSpeedMin, BombSpeedMax),"easetype", "linear", "oncomplete", "MoveParachuteZombie", "oncompletetarget", gameObject,"oncompleteparams", ParachuteBomb.transform));
					}
				}
				yield return new WaitForSeconds(loopWaitTime);
			}
			else
			{
				// Decrementing i retries the same list entry after a one second wait. While the
				// level is completed or failed, this keeps polling until the coroutine is stopped.
				i--;
				yield return new WaitForSeconds(1);
			}
		}
	}
	
	/// <summary>
	/// parachute is the landed parachute wrapper. Its zombie or dynamite is moved under this object before
	/// the wrapper is destroyed.
	/// </summary>
	public void MoveParachuteZombie(Transform parachute)
	{
		// 2 means no side chosen, so for directions 0 and 1 only zombieDirection decides the
		// branch.
		int angelSide =2;
		if(parachute.FindChild("ZombieWithoutRagdoll"))
		{
			Transform zombie = parachute.FindChild("ZombieWithoutRagdoll");
			Transform parent = zombie.parent;
			// The zombie moves under this object with its rotation reset before the wrapper is
			// destroyed, so it outlives the wrapper.
			zombie.parent = transform;
			zombie.eulerAngles = Vector3.zero;
			Destroy(parent.gameObject);
			List<Vector3> tempList = new List<Vector3>();
			
			if(ReadFullLevel.zombieDirection == 2)
			{
				// Landing right of the boy picks the forward path (direction 1); landing left of
				// him or at his x picks the reversed path (direction 0).
				if(zombie.position.x - angelPosition > 0) 
				{
					angelSide = 1;
				}
				else
				{
					angelSide =0;
				}
					
			}
			
			if(ReadFullLevel.zombieDirection == 0 || angelSide == 0)
			{
				for(int j=0; j <ReverseZombiePositions.Count; j++)
				{
					tempList.Add(ReverseZombiePositions[j]);
				}
				
				
				// Finds the first point past the landing x and keeps the list from the point
				// before it onward. Example: points at x -8, -3, 2, 7 and a landing at 0 give m 2,
				// one point removed, and a walk of -3, 2, 7. If no point lies beyond the landing
				// x, no walk is started.
				for(int m=0; m<tempList.Count; m++)
				{
					if(parachute.position.x < tempList[m].x)
					{
						Vector3 startPoint = tempList[m-1];
						for(int removed=0; removed<m-1; removed++)
						{
							tempList.RemoveAt(0);
						}
						tempList[0] = startPoint;
						zombie.GetComponent<ZombieScript>().MoveZombie(ZombieType2SpeedMin, ZombieType2SpeedMax,tempList, 0);
						break;
					}
				}
			}
			else if(ReadFullLevel.zombieDirection == 1 || angelSide == 1) // from right to left
			{
				// if original list is modified after random part, it uses same positions for next 
				//falling zombies so it creates the zombies within 25 to 3.5 ranges, so temproray list is created
				for(int j=0; j <ZombiePositions.Count; j++)
				{
					tempList.Add(ZombiePositions[j]);
				}
				// This mirrors the branch above: it looks for the first point with x below the
				// landing x and starts the walk from the point before it.
				for(int m=0; m<tempList.Count; m++)
				{
					if(parachute.position.x > tempList[m].x)
					{
						Vector3 startPoint = tempList[m-1];
						for(int removed=0; removed<m-1; removed++)
						{
							tempList.RemoveAt(0);
						}
						tempList[0] = startPoint;
						zombie.GetComponent<ZombieScript>().MoveZombie(ZombieType2SpeedMin, ZombieType2SpeedMax, tempList, 1);
						break;
					}
				}
			}
		}
		else  if(parachute.FindChild("Dynamite"))
		{
			Transform Dynamite = parachute.FindChild("Dynamite");
			Transform parent = Dynamite.parent;
			// Turning kinematic off hands the dynamite to physics, so it keeps falling once freed
			// from the wrapper.
			Dynamite.rigidbody.isKinematic = false;
			Dynamite.parent =  transform;
			
			Destroy(parent.gameObject);
		}
		else
		{
			// A wrapper with neither child is simply destroyed.
			Destroy( parachute.gameObject);
		}
	}

	/// <summary>
	/// Removes the zoom and background components Start added, resets the background camera's
	/// orthographic size to 5, destroys the first child of its first child, and clears
	/// isPlayingGame. Each camera step is skipped when that camera is gone.
	/// </summary>
	void OnDisable()
	{
		if(Camera.main)
		{
			Destroy(Camera.main.GetComponent<CameraZoomInOut>());
		}
		
		if(BackgroundCamera)
		{
			BackgroundCamera.camera.orthographicSize = 5;
			Destroy(BackgroundCamera.GetComponent<BackgroundCameraScript>());
			Destroy(BackgroundCamera.transform.GetChild(0).GetChild(0).gameObject);
		}
		
		Constants.isPlayingGame = false;
	}
}
