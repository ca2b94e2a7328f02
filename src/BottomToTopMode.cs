/*
 * Reads the arrow allocation for Constants.CURRENT_LEVEL from a level-setup XML resource into two
 * parallel lists of arrow names and counts, and adds each count to static totals in ReadFullLevel
 * and Constants. A "SpecialArrow" entry is folded into one arrow type chosen by the current
 * character. SetupLevel then loads a second level XML chosen by LevelEditor.EditLevel_ID, has
 * XMLParser fill its data list, and builds the scene from it: line points, ghost zombies with
 * their paths, ordinary prefabs, terrain shapes and camera settings. SortArrows runs last and
 * fills the HUD arrow slots from the two lists before releasing them, so Start, SetupLevel and
 * SortArrows must run in that order. OnDisable removes the camera components added during setup.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using System;

public class BottomToTopMode : MonoBehaviour {

    /// <summary>
    /// Arrow type names in the order they were read; Arrows[i] pairs with ArrowsCount[i], and
    /// SortArrows walks both by the same index.
    /// </summary>
    List<string> Arrows = new List<string>();

    /// <summary>
    /// Counts parallel to Arrows. A SpecialArrow entry can raise an existing count in place instead
    /// of adding a new pair, so the two lists always grow together.
    /// </summary>
    List<int> ArrowsCount = new List<int>();

    /// <summary>
    /// Static list of line points, replaced with a fresh list each time SetupLevel reads a
    /// LinePoints entry.
    /// </summary>
    public static List<Vector3> points;
	
	/// <summary>
	/// Material forced onto every terrain shape ("p_Shape" or "Platform2") that SetupLevel builds.
	/// </summary>
	public Ferr2DT_TerrainMaterial shapeMaterial;

	/// <summary>
	/// Found by name in Start. SetupLevel adds a BackgroundCameraScript to it, and OnDisable
	/// removes that script and resets the camera size.
	/// </summary>
	private GameObject BackgroundCamera ;

	/// <summary>
	/// Holds the parsed level only while SetupLevel runs, because GetDataFromField reads from it
	/// inside the loop; it is set to null afterwards.
	/// </summary>
	private XDocument XmlLevel;

	/// <summary>
	/// Occurrence index passed to GetDataFromField, so the nth GhostZombiePoints entry reads the
	/// nth matching element. It starts at zero for each instance and grows by one per ghost zombie.
	/// </summary>
	private int ghostzombiecount;

    /// <summary>
    /// Lists and Constants.ArrowTags are cleared before parsing so entries from a previous level
    /// are not mixed into this one.
    /// </summary>
    void Start()
	{
		BackgroundCamera = GameObject.Find("BackgroundCamera");
		
        XDocument XmlLevelSetup = XDocument.Parse(Resources.Load("XML/BottomToTopMode/BottomToTopModeLevel-Setup").ToString());
		
        Arrows.Clear();
		
		ArrowsCount.Clear();
		
		Constants.ArrowTags.Clear();
		
		// The flag is set just above, so the parse block runs on every Start.
		bool ParseXml = true;

        if (ParseXml)
        {
            // Picks the first Level element whose No attribute equals Constants.CURRENT_LEVEL.
            // First throws if no level matches, and the int cast throws on a Level without a No
            // attribute.
            XElement LevelElement = XmlLevelSetup.Descendants("Level").Where(level => (int)level.Attribute("No") == Constants.CURRENT_LEVEL).First();
            // Counts every descendant node, including text, comments and nested elements, because
            // the increment sits outside the element check. The cutoff below is therefore by node
            // position, not by element count.
            int nodeIndex = 0;

            foreach (XNode node in LevelElement.DescendantNodes())
            {
                if (node is XElement)
                {
                    XElement element = (XElement)node;

                    // Nodes 0 to 9 are read as arrow entries with Arrow and Count attributes, and
                    // any element after them as the zombie goal. For example, with ten arrow
                    // elements and then one goal element, the goal is node 10 and takes the else
                    // branch.
                    if (nodeIndex < 10)
                    {
                        // An entry with Count 0 is skipped, so it changes neither list nor any
                        // total.
                        if (int.Parse(element.Attribute("Count").Value) != 0)
                        {
                            // Each known type appends a name/count pair, sets its ReadFullLevel
                            // field to the count (overwriting, not adding), and adds the count to
                            // Constants.total_no_of_arrows. Unknown names fall to default and are
                            // ignored.
                            switch (element.Attribute("Arrow").Value)
                            {
                                case "NormalArrow":
                                    Arrows.Add(element.Attribute("Arrow").Value);
                                    ArrowsCount.Add(int.Parse(element.Attribute("Count").Value));
                                    ReadFullLevel.normalArrowCnt = int.Parse(element.Attribute("Count").Value);									
                                    Constants.total_no_of_arrows += ReadFullLevel.normalArrowCnt;
                                    break;
                                case "TrippleShotArrow":
                                    Arrows.Add(element.Attribute("Arrow").Value);
                                    ArrowsCount.Add(int.Parse(element.Attribute("Count").Value));
                                    ReadFullLevel.trippleshotArrowCnt = int.Parse(element.Attribute("Count").Value);									
                                    Constants.total_no_of_arrows += ReadFullLevel.trippleshotArrowCnt;
                                    break;
                                case "TapArrow":
                                    Arrows.Add(element.Attribute("Arrow").Value);
                                    ArrowsCount.Add(int.Parse(element.Attribute("Count").Value));
                                    ReadFullLevel.tapArrowCnt = int.Parse(element.Attribute("Count").Value);																
                                    Constants.total_no_of_arrows += ReadFullLevel.tapArrowCnt;
                                    break;
                                case "DrillArrow":
                                    Arrows.Add(element.Attribute("Arrow").Value);
                                    ArrowsCount.Add(int.Parse(element.Attribute("Count").Value));
                                    ReadFullLevel.drillArrowCnt = int.Parse(element.Attribute("Count").Value);									
                                    Constants.total_no_of_arrows += ReadFullLevel.drillArrowCnt;
                                    break;
                                case "BounceArrow":
                                    Arrows.Add(element.Attribute("Arrow").Value);
                                    ArrowsCount.Add(int.Parse(element.Attribute("Count").Value));
                                    ReadFullLevel.bounceArrowCnt = int.Parse(element.Attribute("Count").Value);									
                                    Constants.total_no_of_arrows += ReadFullLevel.bounceArrowCnt;
                                    break;
                                case "BombArrow":
                                    Arrows.Add(element.Attribute("Arrow").Value);
                                    ArrowsCount.Add(int.Parse(element.Attribute("Count").Value));
                                    ReadFullLevel.bombArrowCnt = int.Parse(element.Attribute("Count").Value);																
                                    Constants.total_no_of_arrows += ReadFullLevel.bombArrowCnt;
                                    break;
                                case "LaserArrow":
                                    Arrows.Add(element.Attribute("Arrow").Value);
                                    ArrowsCount.Add(int.Parse(element.Attribute("Count").Value));
                                    ReadFullLevel.laserArrowCnt = int.Parse(element.Attribute("Count").Value);																
                                    Constants.total_no_of_arrows += ReadFullLevel.laserArrowCnt;
                                    break;
                                case "PoisonArrow":
                                    Arrows.Add(element.Attribute("Arrow").Value);
                                    ArrowsCount.Add(int.Parse(element.Attribute("Count").Value));
                                    ReadFullLevel.poisonArrowCnt = int.Parse(element.Attribute("Count").Value);														
                                    Constants.total_no_of_arrows += ReadFullLevel.poisonArrowCnt;
                                    break;
                                case "ShapeCutterArrow":
                                    Arrows.Add(element.Attribute("Arrow").Value);
                                    ArrowsCount.Add(int.Parse(element.Attribute("Count").Value));
                                    ReadFullLevel.shapeCutterArrowCnt = int.Parse(element.Attribute("Count").Value);																
                                    Constants.total_no_of_arrows += ReadFullLevel.shapeCutterArrowCnt;
                                    break;
                                // The count goes to the type tied to Constants.CurrentCharacter:
                                // Granny to NormalArrow, Rugby to DrillArrow, DJ to BombArrow, Pot
                                // to ShapeCutterArrow. Other characters ignore the entry.
                                case "SpecialArrow":
                                    if (Constants.CurrentCharacter == "Granny")
                                    {
                                        // If the type is already listed, its count grows in place.
                                        // For example, NormalArrow 3 followed by SpecialArrow 2
                                        // gives ArrowsCount 5 and normalArrowCnt 5.
                                        int index = Arrows.FindIndex((string f) => { return f == "NormalArrow"; });
                                        if (index > -1)
                                        {
                                            ArrowsCount[index] = ArrowsCount[index] + int.Parse(element.Attribute("Count").Value);
                                        }
                                        // A new pair is appended only when the static
                                        // ReadFullLevel field is zero. This test reads the field,
                                        // not the index found above.
                                        if (ReadFullLevel.normalArrowCnt == 0)
                                        {
                                            Arrows.Add("NormalArrow");
                                            ArrowsCount.Add(int.Parse(element.Attribute("Count").Value));
                                        }
                                        // The total also gains the special count, so
                                        // LevelTotalArrows later includes it.
                                        ReadFullLevel.normalArrowCnt += int.Parse(element.Attribute("Count").Value);
                                        Constants.total_no_of_arrows += int.Parse(element.Attribute("Count").Value);
                                    
                                    }
                                    else if (Constants.CurrentCharacter == "Rugby")
                                    {
                                        int index = Arrows.FindIndex((string f) => { return f == "DrillArrow"; });
                                        if (index > -1)
                                        {
                                            ArrowsCount[index] = ArrowsCount[index] + int.Parse(element.Attribute("Count").Value);
                                        }
                                        
                                        if (ReadFullLevel.drillArrowCnt == 0)
                                        {
                                            Arrows.Add("DrillArrow");
                                            ArrowsCount.Add(int.Parse(element.Attribute("Count").Value));
                                        }
                                        ReadFullLevel.drillArrowCnt += int.Parse(element.Attribute("Count").Value);
                                        Constants.total_no_of_arrows += int.Parse(element.Attribute("Count").Value);
                                    }
                                    else if (Constants.CurrentCharacter == "DJ")
                                    {
                                        int index = Arrows.FindIndex((string f) => { return f == "BombArrow"; });
                                        if (index > -1)
                                        {
                                            ArrowsCount[index] = ArrowsCount[index] + int.Parse(element.Attribute("Count").Value);
                                        }
                                        if (ReadFullLevel.bombArrowCnt == 0)
                                        {
                                            Arrows.Add("BombArrow");
                                            ArrowsCount.Add(int.Parse(element.Attribute("Count").Value));
                                        }
                                        
                                        ReadFullLevel.bombArrowCnt += int.Parse(element.Attribute("Count").Value);
                                        Constants.total_no_of_arrows += int.Parse(element.Attribute("Count").Value);

                                    }
                                    else if (Constants.CurrentCharacter == "Pot")
                                    {
                                        int index = Arrows.FindIndex((string f) => { return f == "ShapeCutterArrow"; });
                                        if (index > -1)
                                        {
                                            ArrowsCount[index] = ArrowsCount[index] + int.Parse(element.Attribute("Count").Value);
                                        }
                                        if (ReadFullLevel.shapeCutterArrowCnt == 0)
                                        {
                                            Arrows.Add("ShapeCutterArrow");
                                            ArrowsCount.Add(int.Parse(element.Attribute("Count").Value));
                                        }
                                        ReadFullLevel.shapeCutterArrowCnt += int.Parse(element.Attribute("Count").Value);
                                        Constants.total_no_of_arrows += int.Parse(element.Attribute("Count").Value);
                                    }
                                    break;

                                default:
                                    break;
                            }
							
                        }
                    }
                    else
                    {
                        // Each element past node 9 overwrites the goal, so the last one's
                        // KillZombie value wins. Ghost zombies add to this value later in
                        // SetupLevel.
                        Constants.no_of_zombies= int.Parse(element.Attribute("KillZombie").Value);
                    }
                }
                nodeIndex++;
            }
        }
        // SetupLevel is called only after both arrow lists are complete, because it ends by
        // calling SortArrows, which reads them.
        XmlLevelSetup = null;
        SetupLevel();
    }

    /// <summary>
    /// Builds the scene from the level XML, one branch per entry name in XMLParser.data, then lays
    /// out the HUD arrows.
    /// </summary>
    void SetupLevel()
    {
        GameObject.Find("GamePlayHUD").SetActive(true);
        
		Transform arrowContainer=GameObject.Find("ArrowContainer").transform;
		
        // Hides the first child of every slot that has children, so the slots start hidden before
        // SortArrows fills them.
        for (int i = 0; i < arrowContainer.childCount; i++)
        {
			if (arrowContainer.GetChild (i).childCount > 0)
			{
				arrowContainer.GetChild(i).GetChild(0).gameObject.SetActive(false);
			}
        }

        // Detaches the main camera so the position writes in the cameraXml branch are world
        // positions.
        Camera.main.transform.parent=null;

        // The layout comes from the NormalMode folder using LevelEditor.EditLevel_ID, while the
        // arrow setup in Start used Constants.CURRENT_LEVEL.
        XmlLevel = XDocument.Parse(Resources.Load("XML/NormalMode/Level-" + LevelEditor.EditLevel_ID.ToString()).ToString());

        // FillData fills XMLParser.data, which the loop below walks; each entry's Name selects the
        // branch.
        XMLParser.XMLInst.FillData(XmlLevel);

    	GameObject obj;

        for (int i = 0; i < XMLParser.data.Count; i++)
        {
            string ObjType = XMLParser.data[i].Name.ToString();
            
			//ParseLine
            if (ObjType == "LinePoints")
            {
                // Each LinePoints entry starts a fresh list. This call passes occurrence 0, while
                // the ghost branch passes ghostzombiecount.
                points = null;
                points = new List<Vector3>();
				Vector3 v;
				
                XElement LineElements = XMLParser.XMLInst.GetDataFromField(XmlLevel, "Object", "name", "LinePoints", 0);
                foreach (XNode node in LineElements.DescendantNodes())
				{
                    if (node is XElement)
					{
						XElement element = (XElement)node;
                        // InvariantCulture makes "1.5" parse the same under any system locale; the
                        // other coordinate parses here do the same.
                        v= new Vector3(float.Parse(element.Attribute("x").Value, CultureInfo.InvariantCulture), float.Parse(element.Attribute("y").Value, CultureInfo.InvariantCulture), float.Parse(element.Attribute("z").Value, CultureInfo.InvariantCulture));
                        points.Add(v);
                    }
                }
            }
            else if (ObjType == "GhostZombiePoints")
            {
				
				// Each ghost zombie adds one to both the kill goal read in Start and
				// LevelTotalZombies.
				Constants.no_of_zombies = Constants.no_of_zombies + 1;
                Constants.LevelTotalZombies++;
				obj=(GameObject)Instantiate(Resources.Load("Prefabs/"+ ObjType,typeof(GameObject)));
                obj.transform.position = new Vector3(float.Parse(XMLParser.data[i]._Position.x, CultureInfo.InvariantCulture), float.Parse(XMLParser.data[i]._Position.y, CultureInfo.InvariantCulture), float.Parse(XMLParser.data[i]._Position.z, CultureInfo.InvariantCulture));
				
                Vector3 v;
    			XElement GhostPointElements = XMLParser.XMLInst.GetDataFromField(XmlLevel, "Object", "name", "GhostZombiePoints", ghostzombiecount);
				int childCount = obj.transform.childCount;
				int childIndex =0,elementIndex=0;
				foreach (XNode node in GhostPointElements.DescendantNodes())
				{
		            if (node is XElement)
		            {
                        // The first descendant element (elementIndex 0) is skipped, so the points
                        // start from the second element.
                        if (elementIndex > 0)
                        {
                            XElement element = (XElement)node;
                            // childCount goes down by one for each point, so childIndex runs 0, 1, 2
                            // and so on: the nth point is placed on the nth child of the prefab.
                            childIndex = obj.transform.childCount - childCount;
                            v = new Vector3(float.Parse(element.Attribute("x").Value, CultureInfo.InvariantCulture), float.Parse(element.Attribute("y").Value, CultureInfo.InvariantCulture), float.Parse(element.Attribute("z").Value, CultureInfo.InvariantCulture));
                            // Points beyond the prefab's child count are dropped. With 3 children
                            // and 4 points, childIndex reaches 3 on the fourth point, fails the
                            // bound and is not placed.
                            if (childIndex >= 0 && childIndex < obj.transform.childCount && obj.transform.GetChild(childIndex) != null)
                            {
                                obj.transform.GetChild(childIndex).localPosition = v;
                            }
                            childCount--;
                        }
                        elementIndex++;
                    }
                }
				// Moves on so the next ghost entry reads the next GhostZombiePoints element.
				ghostzombiecount+=1;
				
				obj.name=ObjType;
				obj.transform.parent=transform;
				// The zombie is spawned at the path object's position and parented to it.
				GameObject GhostZ=(GameObject)Instantiate(Resources.Load("Prefabs/GhostZombie", typeof(GameObject)));
				GhostZ.name="GhostZombie";
				GhostZ.transform.position=obj.transform.position;
				GhostZ.transform.parent=obj.transform;
            }
            else if (!ObjType.Contains("p_Shape") && ObjType != "Platform2" && !ObjType.Contains("Arrow") && !ObjType.Contains("cameraXml"))
            {
				obj = (GameObject)Instantiate(Resources.Load("Prefabs/" + ObjType, typeof(GameObject)));
				// The object, and its children when it has any, stays inactive while position,
				// rotation, scale and name are set, and is enabled afterwards.
				obj.SetActive(false);
                obj.transform.parent = transform;
				if(obj.transform.childCount >0)
				{
					foreach(Transform child in obj.transform)
					{
						child.gameObject.SetActive(false);
					}
					obj.transform.position = new Vector3(float.Parse(XMLParser.data[i]._Position.x, CultureInfo.InvariantCulture), float.Parse(XMLParser.data[i]._Position.y, CultureInfo.InvariantCulture), float.Parse(XMLParser.data[i]._Position.z, CultureInfo.InvariantCulture));
	                obj.transform.localEulerAngles = new Vector3(float.Parse(XMLParser.data[i]._Rotation.x, CultureInfo.InvariantCulture), float.Parse(XMLParser.data[i]._Rotation.y, CultureInfo.InvariantCulture), float.Parse(XMLParser.data[i]._Rotation.z, CultureInfo.InvariantCulture));
	                obj.transform.localScale = new Vector3(float.Parse(XMLParser.data[i]._Scale.x, CultureInfo.InvariantCulture), float.Parse(XMLParser.data[i]._Scale.y, CultureInfo.InvariantCulture), float.Parse(XMLParser.data[i]._Scale.z, CultureInfo.InvariantCulture));
					obj.name=ObjType;
					foreach(Transform child in obj.transform)
					{
						child.gameObject.SetActive(true);
					}
					obj.SetActive(true);
				}
				else
				{
					obj.transform.position = new Vector3(float.Parse(XMLParser.data[i]._Position.x, CultureInfo.InvariantCulture), float.Parse(XMLParser.data[i]._Position.y, CultureInfo.InvariantCulture), float.Parse(XMLParser.data[i]._Position.z, CultureInfo.InvariantCulture));
	                obj.transform.localEulerAngles = new Vector3(float.Parse(XMLParser.data[i]._Rotation.x, CultureInfo.InvariantCulture), float.Parse(XMLParser.data[i]._Rotation.y, CultureInfo.InvariantCulture), float.Parse(XMLParser.data[i]._Rotation.z, CultureInfo.InvariantCulture));
	                obj.transform.localScale = new Vector3(float.Parse(XMLParser.data[i]._Scale.x, CultureInfo.InvariantCulture), float.Parse(XMLParser.data[i]._Scale.y, CultureInfo.InvariantCulture), float.Parse(XMLParser.data[i]._Scale.z, CultureInfo.InvariantCulture));
					obj.name=ObjType;
					obj.SetActive(true);
					
				}
				//Count zombies without ragdoll, hanging, bat, air balloon and unicorn too
				if(obj.name.Contains("ZombieWithoutRagdoll") || obj.name.Contains("Hanging") || obj.name=="Bat" || obj.name=="ZombieWithAirBalloon"|| obj.name=="ZombieUnicorn")
				{
                    Constants.LevelTotalZombies++;
				}
            }
            else if (ObjType.Contains("p_Shape") || ObjType == "Platform2")
            {
                // Shapes load from the Shapes/ folder instead of Prefabs/.
                obj = (GameObject)Instantiate(Resources.Load("Shapes/" + ObjType, typeof(GameObject)));
                obj.transform.parent = transform;
				float z=float.Parse(XMLParser.data[i]._Position.z, CultureInfo.InvariantCulture);
				// Z at or below -5 is moved to -4.999, so -6 becomes -4.999; values above -5 are
				// kept.
				if(z<=-5)
					z=-4.999f;
                obj.transform.position = new Vector3(float.Parse(XMLParser.data[i]._Position.x, CultureInfo.InvariantCulture), float.Parse(XMLParser.data[i]._Position.y, CultureInfo.InvariantCulture), z);
                obj.transform.localEulerAngles = new Vector3(float.Parse(XMLParser.data[i]._Rotation.x, CultureInfo.InvariantCulture), float.Parse(XMLParser.data[i]._Rotation.y, CultureInfo.InvariantCulture), float.Parse(XMLParser.data[i]._Rotation.z, CultureInfo.InvariantCulture));
                obj.transform.localScale = new Vector3(float.Parse(XMLParser.data[i]._Scale.x, CultureInfo.InvariantCulture), float.Parse(XMLParser.data[i]._Scale.y, CultureInfo.InvariantCulture), float.Parse(XMLParser.data[i]._Scale.z, CultureInfo.InvariantCulture));
                
				// The terrain is rebuilt and shapeMaterial forced while the Ferr2D components are
				// still attached; those components are destroyed afterwards and the object is
				// marked static.
				obj.GetComponent<Ferr2DT_PathTerrain>().RecreateCollider();
				obj.GetComponent<MeshCollider>().convex = false;
				obj.GetComponent<Ferr2DT_PathTerrain>().RecreatePath();
				obj.GetComponent<Ferr2DT_PathTerrain>().ForceMaterial(shapeMaterial, false, true);
				
				Destroy(obj.GetComponent<Ferr2DT_PathTerrain>());
				Destroy(obj.GetComponent<Ferr2D_Path>());
				
				obj.name=ObjType;
				obj.isStatic = true;
            }
            else if (ObjType.Contains("cameraXml"))
            {
                // Missing settings fall back to a max zoom of 8 and 5 remaining arrows.
                // totalScreen is left unchanged when MultiScreen is absent.
                Constants.CameraCurrentSize = float.Parse(XMLParser.data[i]._Default.Size, CultureInfo.InvariantCulture);
                if (XMLParser.data[i]._MaxCameraSize != null)
                {
                    Constants.CameraMaxZoom = float.Parse(XMLParser.data[i]._MaxCameraSize.Size, CultureInfo.InvariantCulture);
                }
                else
                {
                    Constants.CameraMaxZoom = 8;
                }
                if (XMLParser.data[i]._RemainingArrow != null)
                {
                    Constants.RemainingArrow = int.Parse(XMLParser.data[i]._RemainingArrow.Value);
                }
                else
                {
                    Constants.RemainingArrow = 5;
                }
                if (XMLParser.data[i]._MultiScreen != null)
                {
                    GamePlayCameraScript.totalScreen = int.Parse(XMLParser.data[i]._MultiScreen.Value);
                }
                // The camera starts at max zoom. A current size of 7 puts it at y 1.5 and 8 at y
                // 2; any other size keeps its position. The exact comparisons match parsed values
                // such as "7".
                Camera.main.orthographicSize = Constants.CameraMaxZoom;
                Camera.main.gameObject.AddComponent<CameraZoomInOut>();
                if (Constants.CameraCurrentSize == 7f)
                {
                    Camera.main.transform.position = new Vector3(0, 1.5f, Camera.main.transform.position.z);

                }
                else if (Constants.CameraCurrentSize == 8f)
                {
                    Camera.main.transform.position = new Vector3(0, 2, Camera.main.transform.position.z);
                }
				// GetComponent finds the CameraZoomInOut added a few lines above, and its start
				// animation runs as a coroutine on this object.
				StartCoroutine(Camera.main.GetComponent<CameraZoomInOut>().LevelStartAnimation());
				BackgroundCamera.AddComponent<BackgroundCameraScript>();
            }

        }

        // Releases the parsed level now that every entry has been built.
        XmlLevel = null;
        SortArrows();
    }

    /// <summary>
    /// Fills the HUD slots in list order and sets the first arrow as current when none is selected.
    /// </summary>
    void SortArrows()
    {
        Transform ArrowContainer = GameObject.Find("GamePlayHUD").transform.FindChild("ArrowContainer").transform;
        // count is the next free slot. Only arrows with a positive count take a slot, so the
        // filled slots have no gaps.
        int count = 0;
        for (int i = 0; i < Arrows.Count; i++)
        {
            if (ArrowsCount[i] > 0)
            {
                // The first arrow with a positive count becomes current if none is set, and the
                // SelectedArrow marker moves into that slot. For example, counts [BombArrow 2,
                // NormalArrow 4] put BombArrow with the marker in slot 0 and NormalArrow in slot
                // 1.
                if (ReadFullLevel.CurrentArrow == string.Empty)
                {
                    ReadFullLevel.CurrentArrow = Arrows[i];

                    Transform selectedArwObj = ArrowContainer.FindChild("SelectedArrow").transform;

                    selectedArwObj.GetChild(0).gameObject.SetActive(true);
                    // Setting parent keeps the world position, so the old local position is saved
                    // and restored to keep the same offset inside the new slot.
                    Vector3 temp = selectedArwObj.localPosition;
                    selectedArwObj.parent = ArrowContainer.GetChild(count).transform;
                    selectedArwObj.localPosition = temp;

                }
                // Slot n holds a child named "Arrow" + (n+1). The sprite is looked up as
                // "<type>-Small-1", and the tag is set to the type name.
                tk2dSprite tmpArw = ArrowContainer.GetChild(count).FindChild("Arrow" + (count + 1)).GetComponent<tk2dSprite>();
                tmpArw.gameObject.SetActive(true);
                tmpArw.spriteId = tmpArw.GetSpriteIdByName(Arrows[i] + "-Small-1");
                tmpArw.tag = Arrows[i];
                TextMesh tmpCount = ArrowContainer.GetChild(count).FindChild("Count").GetComponent<TextMesh>();
                tmpCount.gameObject.SetActive(true);
                tmpCount.text = ArrowsCount[i].ToString();
                count++;


            }

        }

        // With fewer than five filled slots, ArrowBag(count+1) to ArrowBag5 are hidden. EndPart is
        // parented to the last used bag to set a local offset, then returned to the container
        // keeping its world position. For example, count 2 hides bags 3 to 5 and puts EndPart at
        // (0.625, -0.075) in ArrowBag2; count 1 uses x 0.55.
        if (count < 5)
        {
            Transform endpart = ArrowContainer.FindChild("EndPart");
            for (int i = count + 1; i <= 5; i++)
            {
                ArrowContainer.FindChild("ArrowBag" + i).gameObject.SetActive(false);

            }
            endpart.parent = ArrowContainer.FindChild("ArrowBag" + count);
            if (count == 1)
            {
                endpart.localPosition = new Vector3(0.55f, -0.075f, 0);
            }
            else
            {
                endpart.localPosition = new Vector3(0.625f, -0.075f, 0);
            }

            endpart.parent = ArrowContainer;
        }
        // The lists are released here, so they hold data only between Start and this point.
        Arrows = null;
        ArrowsCount = null;
		// Copies the running total, including SpecialArrow additions; this class only adds to
		// total_no_of_arrows and never resets it.
		Constants.LevelTotalArrows=Constants.total_no_of_arrows;
        ReadFullLevel.UpdateTargetText();
    }

	/// <summary>
	/// Detaches the camera, then uses iTween to move this object up 15 units over 5 seconds at
	/// linear speed.
	/// </summary>
	void  SendBalloonOutOfScreen()
    {
        Camera.main.transform.parent = null;
        iTween.MoveTo(gameObject, iTween.Hash("y", transform.position.y + 15, "time", 5, "easetype", "linear"));
    }
	

    /// <summary>
    /// Undoes setup: removes CameraZoomInOut, puts the background camera back to size 5, removes
    /// its script and destroys its first grandchild. Each step runs only if its camera still
    /// exists.
    /// </summary>
    void OnDisable()
    {
        if (Camera.main)
        {
            Destroy(Camera.main.GetComponent<CameraZoomInOut>());
			
        }
		if (BackgroundCamera)
        {			
			BackgroundCamera.camera.orthographicSize=5f;
            Destroy(BackgroundCamera.GetComponent<BackgroundCameraScript>());
			Destroy(BackgroundCamera.transform.GetChild(0).GetChild(0).gameObject);
        }
        Constants.isPlayingGame = false;
    }

}
