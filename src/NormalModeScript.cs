/*
 * Builds a Normal Mode level when the scene starts, using an XML resource picked by
 * LevelEditor.EditLevel_ID, and then fills the arrow HUD. Start resets the shared points list and
 * calls SetupLevel. SetupLevel parses the file through XMLParser and walks XMLParser.data in
 * order, spawning prefabs, path-driven enemies, Ferr2D terrain shapes and camera settings, and
 * collecting arrow entries into two parallel lists. SortArrows then orders those arrows left to
 * right, publishes them into Constants.ArrowTags and resizes the arrow bag HUD. OnDisable removes
 * the camera components that setup added.
 */
using System.Linq;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Linq;
using UnityEngine;

public class NormalModeScript : MonoBehaviour
{

	XDocument xml;
	GameObject levelObject;
	/// <summary>
	/// Public and static, so other classes read the LinePoints coordinates of the current level; a
	/// LinePoints entry replaces the whole list.
	/// </summary>
	public static List<Vector3> points;
	/// <summary>
	/// Kept parallel to ArrowsPostions: index i of both lists describes the same arrow, and
	/// SortArrows swaps them together.
	/// </summary>
	private List<GameObject> Arrows = new List<GameObject>();
	private List<Vector3> ArrowsPostions = new List<Vector3>();
	public Ferr2DT_TerrainMaterial shapeMaterial;
	GameObject BackgroundCamera;
	Vector2 scrollPos;
	/// <summary>
	/// Assigned in the inspector and read by fixed index: 0 Bomb, 1 Bounce, 2 Drill, 3 Normal, 4
	/// Tap, 5 TrippleShot, 6 Laser, 7 Poison, 8 ShapeCutter.
	/// </summary>
	public List<Transform> arrowTransforms = new List<Transform>();
	/// <summary>
	/// Set only when a Bow entry is read; the cameraXml branch uses it, so it holds the zero vector
	/// unless Bow comes earlier in XMLParser.data.
	/// </summary>
	Vector3 bowPosition;
	/// <summary>
	/// Picks the nth GhostZombiePoints element in the XML, so the nth ghost entry reads its own
	/// point list.
	/// </summary>
	int ghostzombiecount=0;
	int zombieshipcount=0;
	#region start
	void Start()
	{
		points = new List<Vector3>();
		BackgroundCamera = GameObject.Find("BackgroundCamera");
		SetupLevel();
	}
	#endregion start

	#region SetupLevel
	void SetupLevel()
	{	
		GameObject.Find ("GamePlayHUD").SetActive(true);

		// Resets the arrow lists and hides the icon child of every HUD slot, so SortArrows
		// re-enables only the slots this level uses.
		Arrows.Clear();
		Constants.ArrowTags.Clear();
		Transform hud = GameObject.Find("ArrowContainer").transform;
		hud.FindChild ("SelectedArrow").gameObject.SetActive(false);
		for (int i = 0; i < hud.childCount; i++)
		{
			if(	hud.GetChild(i).childCount > 0)
				hud.GetChild(i).GetChild(0).gameObject.SetActive(false);
		}
		Camera.main.transform.parent = null;

		// int.Parse throws if the editor ID is not numeric; the parsed value also names the
		// resource file and the analytics keys below.
		Constants.CURRENT_LEVEL = int.Parse(LevelEditor.EditLevel_ID);
		xml = XDocument.Parse(Resources.Load("XML/NormalMode/Level-" + Constants.CURRENT_LEVEL).ToString());
		XMLParser.XMLInst.FillData(xml);

		// Dispatches on each entry's element name. The branches are tested in order, so the named
		// path types are handled before the catch-all prefab branch, which excludes shapes,
		// Platform2, arrows and camera entries.
		for (int i = 0; i < XMLParser.data.Count; i++)
		{
			string type = XMLParser.data[i].Name.ToString();
			if(type=="LinePoints"){
				
				points=null;
				points = new List<Vector3>();
				Vector3 pos;
				int size = 0;
				// Every element below LinePoints must carry x, y and z attributes, because here,
				// unlike the enemy branches, no first element is skipped.
				XElement outerCoord = XMLParser.XMLInst.GetDataFromField(xml, "Object", "name", "LinePoints", 0);
				foreach(var node in outerCoord.DescendantNodes())
				{
					if(node is XElement)
					{
						XElement element = (XElement)node;
						
						pos = new Vector3(float.Parse(element.Attribute("x").Value, CultureInfo.InvariantCulture),float.Parse(element.Attribute("y").Value, CultureInfo.InvariantCulture),float.Parse(element.Attribute("z").Value, CultureInfo.InvariantCulture));
						points.Add(pos);
					}
					size++;
						   continue;
				}	
				
			}
			else if(type=="GhostZombiePoints"){	
				Constants.no_of_zombies++;
				// The path prefab is placed at the entry position, and its children serve as the
				// waypoints that the XML points overwrite.
				levelObject = (GameObject)Instantiate(Resources.Load("Prefabs/" + type, typeof(GameObject)));
				levelObject.transform.position = new Vector3(float.Parse(XMLParser.data[i]._Position.x, CultureInfo.InvariantCulture),float.Parse(XMLParser.data[i]._Position.y, CultureInfo.InvariantCulture),float.Parse(XMLParser.data[i]._Position.z, CultureInfo.InvariantCulture));
				Vector3 pos;
				XElement outerCoord = XMLParser.XMLInst.GetDataFromField(xml, "Object", "name", "GhostZombiePoints", ghostzombiecount);
				// Here start is the number of children the prefab had. Because start drops by one
				// per point, childIndex counts 0, 1, 2 and so on. The first descendant element is skipped
				// by size>0, so point k after it goes to child k-1.
				int start=levelObject.transform.childCount;
				int childIndex=0;
				int size = 0;
				foreach(var node in outerCoord.DescendantNodes())
				{
					if(node is XElement)
					{
						if(size>0)
						{
							XElement element = (XElement)node;
							childIndex = levelObject.transform.childCount - start;
					pos = new Vector3(float.Parse(element.Attribute("x").Value, CultureInfo.InvariantCulture),float.Parse(element.Attribute("y").Value, CultureInfo.InvariantCulture),float.Parse(element.Attribute("z").Value, CultureInfo.InvariantCulture));
					// Points beyond the prefab's child count fail this range check and are
					// dropped, so the XML can't add waypoints.
					if(childIndex>=0 && childIndex<levelObject.transform.childCount)
					if(levelObject.transform.GetChild(childIndex)!=null)
						levelObject.transform.GetChild(childIndex).localPosition = pos;
						
							start=start-1;	
						}
						size++;
						continue;
					}
					
				}	
				ghostzombiecount++;
				levelObject.name = 	type;
				// The path object is parented under this level root. The spawned GhostZombie is
				// then placed at the path origin and parented to the path.
				levelObject.transform.parent = this.transform;

				GameObject ZombieObj = (GameObject)Instantiate(Resources.Load("Prefabs/GhostZombie", typeof(GameObject)));
				ZombieObj.name = "GhostZombie";
				ZombieObj.transform.position  = levelObject.transform.position;
				ZombieObj.transform.parent = levelObject.transform;
			}	
			else if(type=="ZombieShipPoints"){	
				// Unlike GhostZombiePoints, this branch does not add to Constants.no_of_zombies.
				levelObject = (GameObject)Instantiate(Resources.Load("Prefabs/" + type, typeof(GameObject)));
				levelObject.transform.position = new Vector3(float.Parse(XMLParser.data[i]._Position.x, CultureInfo.InvariantCulture),float.Parse(XMLParser.data[i]._Position.y, CultureInfo.InvariantCulture),float.Parse(XMLParser.data[i]._Position.z, CultureInfo.InvariantCulture));
				Vector3 pos;
				// zombieshipcount selects which ZombieShipPoints element belongs to this entry, so
				// each ship in a level gets its own element's points.
				XElement outerCoord = XMLParser.XMLInst.GetDataFromField(xml, "Object", "name", "ZombieShipPoints", zombieshipcount);
				int start=levelObject.transform.childCount;
				int childIndex=0;
				int size = 0;
				// Same child mapping as the ghost branch: the first descendant element is skipped,
				// and point k goes to child k-1.
				foreach(var node in outerCoord.DescendantNodes())
				{
					if(node is XElement)
					{
						if(size>0)
						{
							XElement element = (XElement)node;
							childIndex = levelObject.transform.childCount - start;
							pos = new Vector3(float.Parse(element.Attribute("x").Value, CultureInfo.InvariantCulture),float.Parse(element.Attribute("y").Value, CultureInfo.InvariantCulture),float.Parse(element.Attribute("z").Value, CultureInfo.InvariantCulture));
							if(childIndex>=0 && childIndex<levelObject.transform.childCount)
								if(levelObject.transform.GetChild(childIndex)!=null)
								levelObject.transform.GetChild(childIndex).localPosition = pos;
						
							start=start-1;	
						}
						size++;
						continue;
					}
					
				}	
				zombieshipcount++;
				levelObject.name = 	type;
				levelObject.transform.parent = this.transform;
				GameObject ZombieObj = (GameObject)Instantiate(Resources.Load("Prefabs/ZombieShip", typeof(GameObject)));
				ZombieObj.name = "ZombieShip";
				// The ship starts at the first waypoint, not at the path origin, so the prefab
				// needs at least one child.
				ZombieObj.transform.position  = levelObject.transform.GetChild(0).position; 
				ZombieObj.transform.parent = levelObject.transform;
			}			
			else if(!type.Contains("p_Shape") && type != "Platform2" && !type.Contains("Arrow") && !type.Contains("cameraXml")){

				// The object stays inactive while its transform is set, so activating it later
				// runs OnEnable on it and on its children with the final position, rotation and
				// scale.
				levelObject = (GameObject)Instantiate(Resources.Load("Prefabs/" + type, typeof(GameObject)));
				levelObject.SetActive(false);
				levelObject.transform.parent = this.transform;
               
                // Children are switched off here and back on below, so they too are re-enabled
                // only after the transform is final.
                if (levelObject.transform.childCount > 0)
                {

                    foreach (Transform child in levelObject.transform)
                    {
                        child.gameObject.SetActive(false);
                    }
                    levelObject.transform.position = new Vector3(float.Parse(XMLParser.data[i]._Position.x, CultureInfo.InvariantCulture), float.Parse(XMLParser.data[i]._Position.y, CultureInfo.InvariantCulture), float.Parse(XMLParser.data[i]._Position.z, CultureInfo.InvariantCulture));
                    levelObject.transform.localEulerAngles = new Vector3(float.Parse(XMLParser.data[i]._Rotation.x, CultureInfo.InvariantCulture), float.Parse(XMLParser.data[i]._Rotation.y, CultureInfo.InvariantCulture), float.Parse(XMLParser.data[i]._Rotation.z, CultureInfo.InvariantCulture));
                    levelObject.transform.localScale = new Vector3(float.Parse(XMLParser.data[i]._Scale.x, CultureInfo.InvariantCulture), float.Parse(XMLParser.data[i]._Scale.y, CultureInfo.InvariantCulture), float.Parse(XMLParser.data[i]._Scale.z, CultureInfo.InvariantCulture));
                    levelObject.name = type;

                    foreach (Transform child in levelObject.transform)
                    {
                        child.gameObject.SetActive(true);
                    }
                    levelObject.SetActive(true);
                    // Only these enemy names add to the zombie total. A Bow records its position
                    // so that a later cameraXml entry can centre the camera on it.
                    if (levelObject.name.Contains("ZombieWithoutRagdoll") || levelObject.name.Contains("Hanging") || levelObject.name == "Bat" || levelObject.name == "ZombieWithAirBalloon" || levelObject.name == "ZombieUnicorn")
                    {
                        Constants.no_of_zombies++;
                    }
                    else if (levelObject.name == "Bow")
                    {
                        bowPosition = levelObject.transform.position;
                    }
                }
                else
                {
                    levelObject.transform.position = new Vector3(float.Parse(XMLParser.data[i]._Position.x, CultureInfo.InvariantCulture), float.Parse(XMLParser.data[i]._Position.y, CultureInfo.InvariantCulture), float.Parse(XMLParser.data[i]._Position.z, CultureInfo.InvariantCulture));
                    levelObject.transform.localEulerAngles = new Vector3(float.Parse(XMLParser.data[i]._Rotation.x, CultureInfo.InvariantCulture), float.Parse(XMLParser.data[i]._Rotation.y, CultureInfo.InvariantCulture), float.Parse(XMLParser.data[i]._Rotation.z, CultureInfo.InvariantCulture));
                    levelObject.transform.localScale = new Vector3(float.Parse(XMLParser.data[i]._Scale.x, CultureInfo.InvariantCulture), float.Parse(XMLParser.data[i]._Scale.y, CultureInfo.InvariantCulture), float.Parse(XMLParser.data[i]._Scale.z, CultureInfo.InvariantCulture));
                    levelObject.name = type;
                    levelObject.SetActive(true);
                }
			}
			else if(type.Contains("Arrow"))
			{
				// The total counts every entry whose name contains Arrow. Only the nine listed
				// names add a HUD object to Arrows.
				Constants.total_no_of_arrows++;
				ArrowsPostions.Add(new Vector3(float.Parse(XMLParser.data[i]._Position.x, CultureInfo.InvariantCulture), float.Parse(XMLParser.data[i]._Position.y, CultureInfo.InvariantCulture), float.Parse(XMLParser.data[i]._Position.z, CultureInfo.InvariantCulture)));
				if(type=="BombArrow")
				{	
					Arrows.Add(arrowTransforms[0].gameObject);
				}
				else if(type == "BounceArrow")
				{
					Arrows.Add(arrowTransforms[1].gameObject);
				}
				else if(type == "DrillArrow")
				{
					Arrows.Add(arrowTransforms[2].gameObject);
				}
				else if(type == "NormalArrow")
				{
					Arrows.Add(arrowTransforms[3].gameObject);
				}
				else if(type == "TapArrow")
				{
					Arrows.Add(arrowTransforms[4].gameObject);
				}
				else if(type == "TrippleShotArrow")
				{
					Arrows.Add(arrowTransforms[5].gameObject);
				}
				else if(type == "LaserArrow")
				{
					Arrows.Add(arrowTransforms[6].gameObject);
				}
				else if(type == "PoisonArrow")
				{
					Arrows.Add(arrowTransforms[7].gameObject);
				}
				else if(type == "ShapeCutterArrow")
				{
					Arrows.Add(arrowTransforms[8].gameObject);
				}
			}
			else if(type.Contains("p_Shape")||type=="Platform2"){
				
				// Terrain shapes load from the Shapes folder. Their Ferr2D data builds the
				// collider, the mesh and the material once, and then the path components are
				// destroyed so the result stays fixed.
				levelObject = (GameObject)Instantiate(Resources.Load("Shapes/" + type, typeof(GameObject)));	
				
				levelObject.transform.parent = this.transform;
				
				float depth = float.Parse(XMLParser.data[i]._Position.z, CultureInfo.InvariantCulture);
					levelObject.transform.position = new Vector3(float.Parse(XMLParser.data[i]._Position.x, CultureInfo.InvariantCulture),float.Parse(XMLParser.data[i]._Position.y, CultureInfo.InvariantCulture),depth);
				levelObject.transform.localEulerAngles = new Vector3(float.Parse(XMLParser.data[i]._Rotation.x, CultureInfo.InvariantCulture), float.Parse(XMLParser.data[i]._Rotation.y, CultureInfo.InvariantCulture),float.Parse(XMLParser.data[i]._Rotation.z, CultureInfo.InvariantCulture));

				levelObject.transform.localScale = new Vector3(float.Parse(XMLParser.data[i]._Scale.x, CultureInfo.InvariantCulture),float.Parse(XMLParser.data[i]._Scale.y, CultureInfo.InvariantCulture),float.Parse(XMLParser.data[i]._Scale.z, CultureInfo.InvariantCulture));
								
				levelObject.GetComponent<Ferr2DT_PathTerrain>().RecreateCollider();
				// Turns off convex on the rebuilt MeshCollider, so the collider follows the
				// shape's real outline rather than its convex hull.
				levelObject.GetComponent<MeshCollider>().convex = false;
								
				levelObject.GetComponent<Ferr2DT_PathTerrain>().RecreatePath();
								
				levelObject.GetComponent<Ferr2DT_PathTerrain>().ForceMaterial(shapeMaterial,false,true);
				
				// Destroy is deferred to the end of the frame, so the calls above still finish on
				// live components.
				Destroy(levelObject.GetComponent<Ferr2DT_PathTerrain>());
				Destroy(levelObject.GetComponent<Ferr2D_Path>());
				
				levelObject.name = type;
				levelObject.isStatic = true;
			} 
			else if(type.Contains("cameraXml"))
			{
				// Applies defaults when optional fields are missing: maximum zoom 8 and 5
				// remaining arrows. A two-screen level then raises maximum zoom to 14, overriding
				// the XML value.
				Constants.CameraCurrentSize = float.Parse(XMLParser.data[i]._Default.Size, CultureInfo.InvariantCulture);
                if(XMLParser.data[i]._MaxCameraSize != null ){
                    Constants.CameraMaxZoom =  float.Parse(XMLParser.data[i]._MaxCameraSize.Size, CultureInfo.InvariantCulture);
                }
                else
                {
                    Constants.CameraMaxZoom = 8;
                }
				if(XMLParser.data[i]._RemainingArrow != null)
				Constants.RemainingArrow = int.Parse(XMLParser.data[i]._RemainingArrow.Value);
				else
				Constants.RemainingArrow = 5;

				if(XMLParser.data[i]._MultiScreen != null)
				{
					GamePlayCameraScript.totalScreen = int.Parse(XMLParser.data[i]._MultiScreen.Value);

					if(GamePlayCameraScript.totalScreen == 2)
						Constants.CameraMaxZoom = 14f;
					
				}

				// The zoom component is added here and removed again in OnDisable.
				Camera.main.gameObject.AddComponent<CameraZoomInOut>();
				// Level 39 starts at maximum zoom with x fixed at 0. Its y is 1.5 for size 7 and 2
				// for size 8.
				if (Constants.CURRENT_LEVEL == 39)
				{
						Camera.main.orthographicSize = Constants.CameraMaxZoom;
					
						if (Constants.CameraCurrentSize == 7)
						{
							Camera.main.transform.position = new Vector3(0,1.5f,Camera.main.transform.position.z);
						}
						else if (Constants.CameraCurrentSize == 8)
						{
							Camera.main.transform.position = new Vector3(0,2f,Camera.main.transform.position.z);
						}
					
				}
				else	
				{
				// For sizes 7 and 8 the camera centres on bowPosition; for any other size it keeps
				// its current position.
				if(Constants.CameraCurrentSize == 7)
				{
					Camera.main.transform.position = new Vector3(bowPosition.x,bowPosition.y, Camera.main.transform.position.z);
				}
				else if (Constants.CameraCurrentSize == 8)
				{
					Camera.main.transform.position = new Vector3(bowPosition.x,bowPosition.y, Camera.main.transform.position.z);
				}
				}
				StartCoroutine( Camera.main.GetComponent<CameraZoomInOut>().LevelStartAnimation());
				// Added on every cameraXml entry, and removed again in OnDisable.
				BackgroundCamera.AddComponent<BackgroundCameraScript>();
				
			}
		}
		ReadFullLevel.UpdateTargetText();
		// The parsed document is no longer needed once all entries are placed.
		xml = null;

		// Runs after the loop, because it needs every arrow entry collected and bowPosition
		// settled.
		SortArrows();
		// The PlayerPrefs flag makes the start event log only the first time each level is started
		// on this device.
		if(PlayerPrefs.GetInt("loggedStartSP" + Constants.CURRENT_LEVEL, 0) == 0)
		{
			PlayerPrefs.SetInt("loggedStartSP" + Constants.CURRENT_LEVEL, 1);
			UIManager.FLURRYHELPER("SP_Level_" + Constants.CURRENT_LEVEL + "_Start", string.Empty, string.Empty);
		}		
	}

	#endregion SetupLevel
	/// <summary>
	/// Sorts the collected arrows by x, maps each one to a transform in Constants.ArrowTags and to
	/// a HUD icon, and trims unused arrow bags.
	/// </summary>
	void SortArrows()
	{
		if(Constants.ArrowTags == null)
			Constants.ArrowTags = new List<Transform>();
		Constants.ArrowTags.Clear();

		// A pairwise exchange sort, ascending by x. For example, x values 3, 1, 2 become 1, 3, 2
		// after i=0, then 1, 2, 3 after i=1. Each swap moves the matching position too.
		for(int i = 0; i <= Arrows.Count - 1; i++)
		{
			for(int j = i + 1; j <= Arrows.Count - 1; j++)
			{
				if(ArrowsPostions[i].x > ArrowsPostions[j].x)
				{
					GameObject sp = Arrows[i];
					Arrows[i] = Arrows[j];
					Arrows[j] = sp;
					
					Vector3 pos = ArrowsPostions[i];
					ArrowsPostions[i] = ArrowsPostions[j];
					ArrowsPostions[j] = pos;
				}
			}
		}

		// HUD slot i shows the ith arrow from the left, so the container needs at least as many
		// children as there are arrows.
		Transform HUD = transform.root.FindChild("GamePlayHUD").transform.FindChild("ArrowContainer").transform;
		int count = 0;
		string arrow = string.Empty;
		for(int i = 0; i < Arrows.Count; i++)
		{
			tk2dSprite sprite = HUD.GetChild(i).GetChild(0).GetComponent<tk2dSprite>();
			HUD.GetChild(i).GetChild(0).gameObject.SetActive(true);
			
			// The icon name starts as the arrow's own tag; only the Drill case below replaces it.
			arrow = Arrows[i].tag;

			if(Arrows[i].tag == "BombArrow")
			{	
				Constants.ArrowTags.Add(arrowTransforms[0]);
			}
			else if(Arrows[i].tag == "BounceArrow")
			{
				Constants.ArrowTags.Add(arrowTransforms[1]);
			}
			else if(Arrows[i].tag == "DrillArrow")
			{
				HUD.GetChild(i).FindChild("SpecialArrow").gameObject.SetActive(true);
				if(Constants.CurrentCharacter == "DJ")
				{
					arrow = "BombArrow";
					Constants.ArrowTags.Add(arrowTransforms[0]);
				}
				else if(Constants.CurrentCharacter == "Pot")
				{
					arrow = "ShapeCutterArrow";
					Constants.ArrowTags.Add(arrowTransforms[8]);
				}
				else if(Constants.CurrentCharacter == "Rugby")
				{
					arrow = "DrillArrow";
					Constants.ArrowTags.Add(arrowTransforms[2]);
				}
				else if(Constants.CurrentCharacter == "Granny")
				{
					arrow = "DrillArrow";
					Constants.ArrowTags.Add(arrowTransforms[2]);
				}
			}
			else if(Arrows[i].tag == "NormalArrow")
			{
				Constants.ArrowTags.Add(arrowTransforms[3]);
			}
			else if(Arrows[i].tag == "TapArrow")
			{
				Constants.ArrowTags.Add(arrowTransforms[4]);
			}
			else if(Arrows[i].tag == "TrippleShotArrow")
			{
				Constants.ArrowTags.Add(arrowTransforms[5]);
			}
			else if(Arrows[i].tag == "LaserArrow")
			{
				Constants.ArrowTags.Add(arrowTransforms[6]);
			}
			else if(Arrows[i].tag == "PoisonArrow")
			{
				Constants.ArrowTags.Add(arrowTransforms[7]);
			}
			else if(Arrows[i].tag == "ShapeCutterArrow")
			{
				Constants.ArrowTags.Add(arrowTransforms[8]);
			}
			count ++;
			// Icon names follow the pattern tag plus "-Small-1", for example "BombArrow-Small-1".
			sprite.spriteId = sprite.GetSpriteIdByName(arrow + "-Small-1");
		}
		// With fewer than 5 arrows, the bags above count are hidden. For count 3, ArrowBag4 and
		// ArrowBag5 are hidden, and EndPart is placed at (0.625, -0.075) in ArrowBag3's local
		// space.
		if(count < 5)
		{
			Transform endPart = HUD.FindChild("EndPart");
			for(int i = count + 1; i <= 5; i++)
				HUD.FindChild("ArrowBag" + i).gameObject.SetActive(false);
			endPart.parent =  HUD.FindChild("ArrowBag" + count);
			if(count == 1)
				endPart.localPosition = new Vector3(0.55f, -0.075f, 0f);
			else
				endPart.localPosition = new Vector3(0.625f, -0.075f, 0f);
			// Reparenting through Transform.parent keeps world position, so EndPart stays next to
			// the last bag but belongs to the HUD again.
			endPart.parent =  HUD;
		}
		Arrows.Clear();

		// Copies the totals gathered during setup into the level totals, after every arrow and
		// zombie entry is counted.
		Constants.LevelTotalArrows = Constants.total_no_of_arrows;
		Constants.LevelTotalZombies = Constants.no_of_zombies;
	}
	/// <summary>
	/// Undoes the setup's camera changes: it removes the zoom and background scripts, resets the
	/// background size to 5 and destroys the background's first grandchild.
	/// </summary>
	void OnDisable()
	{
		if(Camera.main)
		{
			Destroy(Camera.main.GetComponent <CameraZoomInOut>());
		}
		if(BackgroundCamera)
		{
			BackgroundCamera.camera.orthographicSize = 5f;
			Destroy(BackgroundCamera.GetComponent<BackgroundCameraScript>());
			Destroy(BackgroundCamera.transform.GetChild(0).GetChild(0).gameObject);
		}	
		Constants.isPlayingGame = false;
	}
}
