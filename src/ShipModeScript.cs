/*
 * Builds a ship-mode level from two XML resources and then fills the arrow HUD. Start reads the
 * setup entry for Constants.CURRENT_LEVEL: descendant nodes 0 to 9 give arrow types and counts,
 * node 10 the ship speed and node 11 the zombie target. These fill the Arrows and ArrowsCount
 * lists and shared ReadFullLevel and Constants values. SetupLevel then loads the layout chosen by
 * LevelEditor.EditLevel_ID through XMLParser and creates prefabs, ghost zombie and zombie ship
 * paths, terrain shapes and camera settings. SortArrows runs last and releases the lists.
 * OnDisable removes the camera helpers that setup added.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using UnityEngine;

public class ShipModeScript : MonoBehaviour
{
    /// <summary>
    /// Parallel lists: Arrows[k] names an arrow type and ArrowsCount[k] holds how many the level
    /// grants of it. Start fills them and SortArrows sets them to null.
    /// </summary>
    private List<string> Arrows = new List<string>();
    private List<int> ArrowsCount = new List<int>();

    GameObject BackgroundCamera;
    /// <summary>
    /// Rebuilt for each LinePoints entry. Being static, it is shared by every instance of this
    /// class.
    /// </summary>
    public static List<Vector3> points;
    /// <summary>
    /// Material forced onto each p_Shape or Platform2 terrain that SetupLevel builds.
    /// </summary>
    public Ferr2DT_TerrainMaterial shapeMaterial;
    /// <summary>
    /// Number of GhostZombiePoints entries handled so far, passed to GetDataFromField, so
    /// successive entries pass 0, 1, 2.
    /// </summary>
    int ghostzombiecount = 0;
    /// <summary>
    /// Same counter for ZombieShipPoints entries.
    /// </summary>
    int zombieshipcount = 0;
    private XDocument xml;

    /// <summary>
    /// Ship speed, 2 unless setup node 10 gives a Speed, copied into each ZombieShipScript that
    /// SetupLevel creates.
    /// </summary>
    float speed = 2.0f;

    /// <summary>
    /// Order matters: counts and speed must be read here before SetupLevel builds ships with that
    /// speed and SortArrows draws the HUD from the lists.
    /// </summary>
    void Start()
    {
        Constants.CameraCurrentSize = 8; //Gravity Mode has larger value, change it according to the mode.
        BackgroundCamera = GameObject.Find("BackgroundCamera");

        xml = XDocument.Parse(((TextAsset)Resources.Load("XML/ShipMode/ShipModeLevel-Setup")).ToString());

        // The lists and ArrowTags are emptied before filling. total_no_of_arrows is not reset in
        // this class, and each counted arrow is added to its current value.
        Arrows.Clear();
        ArrowsCount.Clear();
        Constants.ArrowTags.Clear();
        xml = XDocument.Parse(((TextAsset)Resources.Load("XML/ShipMode/ShipModeLevel-Setup")).ToString());
        bool isDescendants = true;
        if (isDescendants)
        {
            // First throws when no Level has a No equal to the current level, and a Level without
            // a No attribute makes the int cast throw.
            XElement xmlItem = xml.Descendants("Level").Where
                              (level => (int)level.Attribute("No") == Constants.CURRENT_LEVEL).First();
            int i = 0;
            // i rises for every descendant node, including text and comment nodes, so an element's
            // slot is its position among all nodes and not only among elements.
            foreach (XNode node in xmlItem.DescendantNodes())
            {

                if (node is XElement)
                {
                    var xmlNode = node as XElement;

                    if (i < 10)
                    {
                        // Each element in slots 0 to 9 must carry Count. An entry with Count 0
                        // gets no HUD slot, and its ReadFullLevel count is not written here.
                        if (int.Parse(xmlNode.Attribute("Count").Value) != 0)
                        {
                            // Each known type appends its name and count at the same index of both
                            // lists, writes the count to its ReadFullLevel field and adds it to
                            // the level total. An unknown Arrow name adds nothing.
                            if (xmlNode.Attribute("Arrow").Value == "NormalArrow")
                            {
                                Arrows.Add(xmlNode.Attribute("Arrow").Value);
                                ArrowsCount.Add(int.Parse(xmlNode.Attribute("Count").Value));
                                ReadFullLevel.normalArrowCnt = int.Parse(xmlNode.Attribute("Count").Value);
                                Constants.total_no_of_arrows += ReadFullLevel.normalArrowCnt;
                            }
                            else if (xmlNode.Attribute("Arrow").Value == "TrippleShotArrow")
                            {
                                Arrows.Add(xmlNode.Attribute("Arrow").Value);
                                ArrowsCount.Add(int.Parse(xmlNode.Attribute("Count").Value));
                                ReadFullLevel.trippleshotArrowCnt = int.Parse(xmlNode.Attribute("Count").Value);
                                Constants.total_no_of_arrows += ReadFullLevel.trippleshotArrowCnt;
                            }
                            else if (xmlNode.Attribute("Arrow").Value == "BombArrow")
                            {
                                Arrows.Add(xmlNode.Attribute("Arrow").Value);
                                ArrowsCount.Add(int.Parse(xmlNode.Attribute("Count").Value));
                                ReadFullLevel.bombArrowCnt = int.Parse(xmlNode.Attribute("Count").Value);
                                Constants.total_no_of_arrows += ReadFullLevel.bombArrowCnt;
                            }
                            else if (xmlNode.Attribute("Arrow").Value == "LaserArrow")
                            {
                                Arrows.Add(xmlNode.Attribute("Arrow").Value);
                                ArrowsCount.Add(int.Parse(xmlNode.Attribute("Count").Value));
                                ReadFullLevel.laserArrowCnt = int.Parse(xmlNode.Attribute("Count").Value);
                                Constants.total_no_of_arrows += ReadFullLevel.laserArrowCnt;
                            }
                            else if (xmlNode.Attribute("Arrow").Value == "PoisonArrow")
                            {
                                Arrows.Add(xmlNode.Attribute("Arrow").Value);
                                ArrowsCount.Add(int.Parse(xmlNode.Attribute("Count").Value));
                                ReadFullLevel.poisonArrowCnt = int.Parse(xmlNode.Attribute("Count").Value);
                                Constants.total_no_of_arrows += ReadFullLevel.poisonArrowCnt;
                            }
                            else if (xmlNode.Attribute("Arrow").Value == "DrillArrow")
                            {
                                Arrows.Add(xmlNode.Attribute("Arrow").Value);
                                ArrowsCount.Add(int.Parse(xmlNode.Attribute("Count").Value));
                                ReadFullLevel.drillArrowCnt = int.Parse(xmlNode.Attribute("Count").Value);
                                Constants.total_no_of_arrows += ReadFullLevel.drillArrowCnt;
                            }
                            else if (xmlNode.Attribute("Arrow").Value == "BounceArrow")
                            {
                                Arrows.Add(xmlNode.Attribute("Arrow").Value);
                                ArrowsCount.Add(int.Parse(xmlNode.Attribute("Count").Value));
                                ReadFullLevel.bounceArrowCnt = int.Parse(xmlNode.Attribute("Count").Value);
                                Constants.total_no_of_arrows += ReadFullLevel.bounceArrowCnt;
                            }
                            else if (xmlNode.Attribute("Arrow").Value == "TapArrow")
                            {
                                Arrows.Add(xmlNode.Attribute("Arrow").Value);
                                ArrowsCount.Add(int.Parse(xmlNode.Attribute("Count").Value));
                                ReadFullLevel.tapArrowCnt = int.Parse(xmlNode.Attribute("Count").Value);
                                Constants.total_no_of_arrows += ReadFullLevel.tapArrowCnt;
                            }
                            else if (xmlNode.Attribute("Arrow").Value == "ShapeCutterArrow")
                            {
                                Arrows.Add(xmlNode.Attribute("Arrow").Value);
                                ArrowsCount.Add(int.Parse(xmlNode.Attribute("Count").Value));
                                ReadFullLevel.shapeCutterArrowCnt = int.Parse(xmlNode.Attribute("Count").Value);
                                Constants.total_no_of_arrows += ReadFullLevel.shapeCutterArrowCnt;
                            }
                            else if (xmlNode.Attribute("Arrow").Value == "SpecialArrow")
                            {
                                // SpecialArrow has no slot of its own. Its count is merged into
                                // the character's type: Granny normal, Rugby drill, DJ bomb, Pot
                                // shape cutter. Any other character gains nothing from it.
                                if (Constants.CurrentCharacter == "Granny")
                                {
                                    // An existing slot for the type grows by the special count,
                                    // and a new slot is added when its ReadFullLevel count is
                                    // still 0. For example, NormalArrow 3 read earlier plus
                                    // SpecialArrow 2 gives one slot of 5, normalArrowCnt 5 and 2
                                    // more in the total.
                                    int index = Arrows.FindIndex(f => { return f == "NormalArrow"; });
                                    if (index > -1)
                                    {
                                        ArrowsCount[index] = ArrowsCount[index] + int.Parse(xmlNode.Attribute("Count").Value);
                                    }
                                    if (ReadFullLevel.normalArrowCnt == 0)
                                    {
                                        Arrows.Add("NormalArrow");
                                        ArrowsCount.Add(int.Parse(xmlNode.Attribute("Count").Value));
                                    }
                                    ReadFullLevel.normalArrowCnt += int.Parse(xmlNode.Attribute("Count").Value);
                                    Constants.total_no_of_arrows += int.Parse(xmlNode.Attribute("Count").Value);
                                }
                                else if (Constants.CurrentCharacter == "Rugby")
                                {
                                    int index = Arrows.FindIndex(f => { return f == "DrillArrow"; });
                                    if (index > -1)
                                    {
                                        ArrowsCount[index] = ArrowsCount[index] + int.Parse(xmlNode.Attribute("Count").Value);
                                    }
                                    if (ReadFullLevel.drillArrowCnt == 0)
                                    {
                                        Arrows.Add("DrillArrow");
                                        ArrowsCount.Add(int.Parse(xmlNode.Attribute("Count").Value));
                                    }
                                    ReadFullLevel.drillArrowCnt += int.Parse(xmlNode.Attribute("Count").Value);
                                    Constants.total_no_of_arrows += int.Parse(xmlNode.Attribute("Count").Value);
                                }
                                else if (Constants.CurrentCharacter == "DJ")
                                {
                                    int index = Arrows.FindIndex(f => { return f == "BombArrow"; });
                                    if (index > -1)
                                    {
                                        ArrowsCount[index] = ArrowsCount[index] + int.Parse(xmlNode.Attribute("Count").Value);
                                    }
                                    if (ReadFullLevel.bombArrowCnt == 0)
                                    {
                                        Arrows.Add("BombArrow");
                                        ArrowsCount.Add(int.Parse(xmlNode.Attribute("Count").Value));
                                    }
                                    ReadFullLevel.bombArrowCnt += int.Parse(xmlNode.Attribute("Count").Value);
                                    Constants.total_no_of_arrows += int.Parse(xmlNode.Attribute("Count").Value);
                                }
                                else if (Constants.CurrentCharacter == "Pot")
                                {
                                    int index = Arrows.FindIndex(f => { return f == "ShapeCutterArrow"; });
                                    if (index > -1)
                                    {
                                        ArrowsCount[index] = ArrowsCount[index] + int.Parse(xmlNode.Attribute("Count").Value);
                                    }
                                    if (ReadFullLevel.shapeCutterArrowCnt == 0)
                                    {
                                        Arrows.Add("ShapeCutterArrow");
                                        ArrowsCount.Add(int.Parse(xmlNode.Attribute("Count").Value));
                                    }
                                    ReadFullLevel.shapeCutterArrowCnt += int.Parse(xmlNode.Attribute("Count").Value);
                                    Constants.total_no_of_arrows += int.Parse(xmlNode.Attribute("Count").Value);
                                }
                            }
                        }
                    }
                    else if (i == 10)
                    {
                        // Parsed with the invariant culture, so a decimal comma locale reads "2.5"
                        // the same.
                        speed = float.Parse(xmlNode.Attribute("Speed").Value, CultureInfo.InvariantCulture);
                    }
                    else if (i == 11)
                    {
                        // Slot 11 supplies the KillZombie attribute as Constants.no_of_zombies.
                        // Nodes after slot 11 are ignored.
                        Constants.no_of_zombies = int.Parse(xmlNode.Attribute("KillZombie").Value);
                    }
                }
                i++;

            }
        }
        // The setup document is released, and SetupLevel reuses the field for the layout document.
        xml = null;
        SetupLevel();
    }

    /// <summary>
    /// Walks XMLParser.data in document order and sends each entry, by its name, to one branch:
    /// path points, ghost zombie path, zombie ship path, plain prefab, terrain shape or camera
    /// settings. Because Start ran first, ships here already get the speed read from the setup
    /// file.
    /// </summary>
    void SetupLevel()
    {
        GameObject.Find("GamePlayHUD").SetActive(true);

        // default active off
        Transform arrowContainer = GameObject.Find("ArrowContainer").transform;
        // Every HUD slot starts with its first child hidden. SortArrows later turns on the sprite
        // and count text that each used slot needs.
        for (int i = 0; i < arrowContainer.childCount; i++)
        {
            if (arrowContainer.GetChild(i).childCount > 0)
            {
                arrowContainer.GetChild(i).GetChild(0).gameObject.SetActive(false);
            }
        }
        // The camera is detached, so the positions the ship branch assigns to it below are world
        // positions.
        Camera.main.transform.parent = null;

        // The layout file is named by LevelEditor.EditLevel_ID, while the setup entry was chosen
        // by Constants.CURRENT_LEVEL.
        xml = XDocument.Parse(((TextAsset)Resources.Load("XML/NormalMode/Level-" + LevelEditor.EditLevel_ID.ToString())).ToString());

        XMLParser.XMLInst.FillData(xml);

        int length = XMLParser.data.Count;
        for (int i = 0; i < length; i++)
        {
            // p_Shape and cameraXml are matched as substrings of the entry name; the other names
            // must match exactly.
            string _ObjectName = XMLParser.data[i].Name.ToString();
            if (_ObjectName == "LinePoints")
            {
                // The shared list is replaced, not appended to. It takes the x, y and z of every
                // element under the first LinePoints Object, parsed with the invariant culture.
                points = null;
                points = new List<Vector3>();
                int j = 0;
                Vector3 point;
                var pointsElement = XMLParser.XMLInst.GetDataFromField(xml, "Object", "name", "LinePoints", 0);
                foreach (XNode node in pointsElement.DescendantNodes())
                {
                    if (node is XElement)
                    {
                        var xmlNode = node as XElement;

                        point = new Vector3(float.Parse(xmlNode.Attribute("x").Value, CultureInfo.InvariantCulture),
                                                        float.Parse(xmlNode.Attribute("y").Value, CultureInfo.InvariantCulture),
                                                        float.Parse(xmlNode.Attribute("z").Value, CultureInfo.InvariantCulture));

                        //Create A Multipath
                        points.Add(point);

                    }
                    j++;
                }
            }
            else if (_ObjectName == "GhostZombiePoints")
            {
                // Each ghost zombie entry adds one to the level's zombie total before its objects
                // are built.
                Constants.LevelTotalZombies++;
                // The path holder prefab is placed at the entry's position, and its children
                // become the path points set below.
                GameObject levelObject = (GameObject)Instantiate(Resources.Load("Prefabs/" + _ObjectName, typeof(GameObject)));
                levelObject.transform.position = new Vector3(float.Parse(XMLParser.data[i]._Position.x, CultureInfo.InvariantCulture),
                                                          float.Parse(XMLParser.data[i]._Position.y, CultureInfo.InvariantCulture),
                                                          float.Parse(XMLParser.data[i]._Position.z, CultureInfo.InvariantCulture));

                var pointsElement = XMLParser.XMLInst.GetDataFromField(xml, "Object", "name", _ObjectName, ghostzombiecount);
                int index = levelObject.transform.childCount;
                int childIndex = 0;
                int k = 0;
                Vector3 point;
                foreach (XNode node in pointsElement.DescendantNodes())
                {
                    if (node is XElement)
                    {
                        // The first descendant element (k == 0) is skipped, and each later element
                        // is one point.
                        if (k > 0)
                        {
                            var xmlNode = node as XElement;
                            // Starts at childCount minus childCount, which is 0. childIndex rises by one
                            // with each point, so the points fill the children in order. Surplus
                            // points are ignored by the range check.
                            childIndex = levelObject.transform.childCount - index;
                            point = new Vector3(float.Parse(xmlNode.Attribute("x").Value, CultureInfo.InvariantCulture),
                                                            float.Parse(xmlNode.Attribute("y").Value, CultureInfo.InvariantCulture),
                                                            float.Parse(xmlNode.Attribute("z").Value, CultureInfo.InvariantCulture));

                            if (childIndex >= 0 && childIndex < levelObject.transform.childCount && levelObject.transform.GetChild(childIndex) != null)
                            {
                                levelObject.transform.GetChild(childIndex).localPosition = point;
                            }
                            index--;
                        }
                        k++;
                    }
                }
                ghostzombiecount++;
                levelObject.name = _ObjectName;
                levelObject.transform.parent = transform;
                // The ghost zombie starts at the holder's position and is parented to it, so it
                // sits inside the path holder.
                GameObject go = (GameObject)Instantiate(Resources.Load("Prefabs/GhostZombie", typeof(GameObject)));
                go.name = "GhostZombie";
                go.transform.position = levelObject.transform.position;
                go.transform.parent = levelObject.transform;
            }
            else if (_ObjectName == "ZombieShipPoints")
            {
                GameObject levelObject = (GameObject)Instantiate(Resources.Load("Prefabs/" + _ObjectName, typeof(GameObject)));
                levelObject.transform.position = new Vector3(float.Parse(XMLParser.data[i]._Position.x, CultureInfo.InvariantCulture),
                                                          float.Parse(XMLParser.data[i]._Position.y, CultureInfo.InvariantCulture),
                                                          float.Parse(XMLParser.data[i]._Position.z, CultureInfo.InvariantCulture));

                var pointsElement = XMLParser.XMLInst.GetDataFromField(xml, "Object", "name", _ObjectName, zombieshipcount);
                // As in the ghost branch, index counts down from childCount, so childIndex runs 0,
                // 1, 2 across the points.
                int index = levelObject.transform.childCount;
                int childIndex = 0;
                int k = 0;
                Vector3 point;
                foreach (XNode node in pointsElement.DescendantNodes())
                {
                    if (node is XElement)
                    {
                        if (k > 0)
                        {
                            var xmlNode = node as XElement;
                            childIndex = levelObject.transform.childCount - index;
                            point = new Vector3(float.Parse(xmlNode.Attribute("x").Value, CultureInfo.InvariantCulture),
                                                            float.Parse(xmlNode.Attribute("y").Value, CultureInfo.InvariantCulture),
                                                            float.Parse(xmlNode.Attribute("z").Value, CultureInfo.InvariantCulture));
                            // The first point picks the camera side: a negative x puts the camera
                            // at x -24, and any other value at x 24, both at y 2 and z -15.
                            if (k == 1)
                            {

                                if (point.x < 0)
                                {
                                    Camera.main.transform.position = new Vector3(-24, 2, -15);
                                }
                                else
                                {
                                    Camera.main.transform.position = new Vector3(24, 2, -15);
                                }
                            }
                            if (childIndex >= 0 && childIndex < levelObject.transform.childCount && levelObject.transform.GetChild(childIndex) != null)
                            {
                                levelObject.transform.GetChild(childIndex).localPosition = point;
                            }
                            index--;
                        }
                        k++;
                    }
                }
                zombieshipcount++;
                levelObject.name = _ObjectName;
                levelObject.transform.parent = transform;
                GameObject go = (GameObject)Instantiate(Resources.Load("Prefabs/ZombieShip", typeof(GameObject)));
                go.name = "ZombieShip";
                go.GetComponent<ZombieShipScript>().speed = speed;
                // The ship starts on the first path child, which the first point positioned, and
                // takes the speed read from the setup file. GetChild(0) needs the holder prefab to
                // have at least one child.
                go.transform.position = levelObject.transform.GetChild(0).position;
                go.transform.parent = levelObject.transform;
            }
            else if (!_ObjectName.Contains("p_Shape") && _ObjectName != "Platform2" && !_ObjectName.Contains("cameraXml"))
            {
                // The object is switched off while its transform is set. When it is turned back
                // on, its OnEnable and Start run with the level's position, rotation and scale
                // already applied. Objects with children also have each child switched off and on
                // around the same steps.
                GameObject levelObject = (GameObject)Instantiate(Resources.Load("Prefabs/" + _ObjectName, typeof(GameObject)));
                levelObject.SetActive(false);
                levelObject.transform.parent = transform;


                if (levelObject.transform.childCount > 0)
                {
                    foreach (Transform child in levelObject.transform)
                    {
                        child.gameObject.SetActive(false);
                    }
                    levelObject.transform.position = new Vector3(float.Parse(XMLParser.data[i]._Position.x, CultureInfo.InvariantCulture),
                                                              float.Parse(XMLParser.data[i]._Position.y, CultureInfo.InvariantCulture),
                                                              float.Parse(XMLParser.data[i]._Position.z, CultureInfo.InvariantCulture));

                    levelObject.transform.localEulerAngles = new Vector3(float.Parse(XMLParser.data[i]._Rotation.x, CultureInfo.InvariantCulture),
                                                                      float.Parse(XMLParser.data[i]._Rotation.y, CultureInfo.InvariantCulture),
                                                                      float.Parse(XMLParser.data[i]._Rotation.z, CultureInfo.InvariantCulture));

                    levelObject.transform.localScale = new Vector3(float.Parse(XMLParser.data[i]._Scale.x, CultureInfo.InvariantCulture),
                                                                float.Parse(XMLParser.data[i]._Scale.y, CultureInfo.InvariantCulture),
                                                                float.Parse(XMLParser.data[i]._Scale.z, CultureInfo.InvariantCulture));
                    levelObject.name = _ObjectName;
                    foreach (Transform child in levelObject.transform)
                    {
                        child.gameObject.SetActive(true);
                    }
                    levelObject.SetActive(true);
                }
                else
                {
                    levelObject.transform.position = new Vector3(float.Parse(XMLParser.data[i]._Position.x, CultureInfo.InvariantCulture),
                                                              float.Parse(XMLParser.data[i]._Position.y, CultureInfo.InvariantCulture),
                                                              float.Parse(XMLParser.data[i]._Position.z, CultureInfo.InvariantCulture));

                    levelObject.transform.localEulerAngles = new Vector3(float.Parse(XMLParser.data[i]._Rotation.x, CultureInfo.InvariantCulture),
                                                                      float.Parse(XMLParser.data[i]._Rotation.y, CultureInfo.InvariantCulture),
                                                                      float.Parse(XMLParser.data[i]._Rotation.z, CultureInfo.InvariantCulture));

                    levelObject.transform.localScale = new Vector3(float.Parse(XMLParser.data[i]._Scale.x, CultureInfo.InvariantCulture),
                                                                float.Parse(XMLParser.data[i]._Scale.y, CultureInfo.InvariantCulture),
                                                                float.Parse(XMLParser.data[i]._Scale.z, CultureInfo.InvariantCulture));
                    levelObject.name = _ObjectName;
                    levelObject.SetActive(true);
                }

                // Enemy counter increase
                if (levelObject.name.Contains("ZombieWithoutRagdoll") || levelObject.name.Contains("Hanging") || levelObject.name == "Bat" || levelObject.name == "ZombieWithAirBalloon" || levelObject.name == "ZombieUnicorn")
                {
                    // A name containing ZombieWithoutRagdoll or Hanging, or exactly Bat,
                    // ZombieWithAirBalloon or ZombieUnicorn, counts as one zombie. Other prefabs
                    // don't change the total.
                    Constants.LevelTotalZombies++;
                }
            }
            //p_Shape Creation
            else if (_ObjectName.Contains("p_Shape") || _ObjectName == "Platform2")
            {
                // Shapes load from the Shapes folder rather than Prefabs.
                GameObject levelObject = (GameObject)Instantiate(Resources.Load("Shapes/" + _ObjectName, typeof(GameObject)));
                levelObject.transform.parent = transform;

                // Depth is kept above -5: any z at or below -5 becomes -4.999. For example, -7
                // gives -4.999, while -3 stays -3.
                float depth = float.Parse(XMLParser.data[i]._Position.z, CultureInfo.InvariantCulture);
                if (depth <= -5) {
                    depth = -4.999f;
                }

                levelObject.transform.position = new Vector3(float.Parse(XMLParser.data[i]._Position.x, CultureInfo.InvariantCulture),
                                                          float.Parse(XMLParser.data[i]._Position.y, CultureInfo.InvariantCulture),
                                                          depth);

                levelObject.transform.localEulerAngles = new Vector3(float.Parse(XMLParser.data[i]._Rotation.x, CultureInfo.InvariantCulture),
                                                                  float.Parse(XMLParser.data[i]._Rotation.y, CultureInfo.InvariantCulture),
                                                                  float.Parse(XMLParser.data[i]._Rotation.z, CultureInfo.InvariantCulture));

                levelObject.transform.localScale = new Vector3(float.Parse(XMLParser.data[i]._Scale.x, CultureInfo.InvariantCulture),
                                                            float.Parse(XMLParser.data[i]._Scale.y, CultureInfo.InvariantCulture),
                                                            float.Parse(XMLParser.data[i]._Scale.z, CultureInfo.InvariantCulture));

                // Collider, path and material are set up through Ferr2D first. The two Ferr2D
                // components are then removed with Destroy, which takes effect at frame end, so
                // the calls above have already run. The shape is then marked static.
                levelObject.GetComponent<Ferr2DT_PathTerrain>().RecreateCollider();
                levelObject.GetComponent<MeshCollider>().convex = false;
                levelObject.GetComponent<Ferr2DT_PathTerrain>().RecreatePath();
                levelObject.GetComponent<Ferr2DT_PathTerrain>().ForceMaterial(shapeMaterial, false, true);
                Destroy(levelObject.GetComponent<Ferr2DT_PathTerrain>());
                Destroy(levelObject.GetComponent<Ferr2D_Path>());
                levelObject.name = _ObjectName;
                levelObject.isStatic = true;

            }
            else if (_ObjectName.Contains("cameraXml"))
            {
                // The starting size comes from Default. Max zoom is the file's MaxCameraSize, or 8
                // when absent, and the main camera opens at that max zoom.
                Constants.CameraCurrentSize = float.Parse(XMLParser.data[i]._Default.Size, CultureInfo.InvariantCulture);
                if (XMLParser.data[i]._MaxCameraSize != null)
                {
                    Constants.CameraMaxZoom = float.Parse(XMLParser.data[i]._MaxCameraSize.Size, CultureInfo.InvariantCulture);
                }
                else
                {
                    Constants.CameraMaxZoom = 8;
                }

                Camera.main.orthographicSize = Constants.CameraMaxZoom;

                Camera.main.gameObject.AddComponent<CameraZoomInOut>();
                if (XMLParser.data[i]._MultiScreen != null)
                {
                    // With exactly two screens, CameraMaxZoom becomes 14. The orthographicSize set
                    // above is not changed here.
                    GamePlayCameraScript.totalScreen = int.Parse(XMLParser.data[i]._MultiScreen.Value);
                    if (GamePlayCameraScript.totalScreen == 2)
                    {
                        Constants.CameraMaxZoom = 14;
                    }
                }
                // RemainingArrow defaults to 5 when the entry lacks it.
                if (XMLParser.data[i]._RemainingArrow != null)
                {
                    Constants.RemainingArrow = int.Parse(XMLParser.data[i]._RemainingArrow.Value);
                }
                else
                {
                    Constants.RemainingArrow = 5;
                }
                // The zoom script added above starts its level start animation, and the background
                // camera gets its script. OnDisable removes both.
                StartCoroutine(Camera.main.GetComponent<CameraZoomInOut>().LevelStartAnimation());

                BackgroundCamera.AddComponent<BackgroundCameraScript>();
            }
        }
        xml = null;
        // Runs once the whole layout is built, using the lists that Start filled.
        SortArrows();
    }

    /// <summary>
    /// Fills HUD slots from the left. count is the next free slot and advances only for a type with
    /// a positive count. For example, Arrows [NormalArrow 3, DrillArrow 2] puts the
    /// NormalArrow-Small-1 sprite in child Arrow1 of slot 0 with text 3, and the DrillArrow sprite
    /// in Arrow2 of slot 1 with text 2, leaving count at 2.
    /// </summary>
    void SortArrows()
    {
        Transform arrowContainer = GameObject.Find("GamePlayHUD").transform.FindChild("ArrowContainer");

        int count = 0;

        for (int i = 0; i < Arrows.Count; i++)
        {
            if (ArrowsCount[i] > 0)
            {
                // The first listed type becomes the current arrow only when none is set yet. The
                // SelectedArrow marker moves under that slot while keeping its former local
                // position.
                if (ReadFullLevel.CurrentArrow == string.Empty)
                {
                    ReadFullLevel.CurrentArrow = Arrows[i];
                    GameObject selectedArrow = arrowContainer.Find("SelectedArrow").gameObject;
                    selectedArrow.transform.GetChild(0).gameObject.SetActive(true);
                    Vector3 selectedArrowPos = selectedArrow.transform.localPosition;
                    selectedArrow.transform.parent = arrowContainer.GetChild(count);
                    selectedArrow.transform.localPosition = selectedArrowPos;
                }
                // Slot children are found by name, Arrow1, Arrow2 and so on, matching the slot.
                // The sprite's tag is set to the arrow type, so each type name must exist as a
                // Unity tag.
                tk2dSprite _arrowImage = arrowContainer.GetChild(count).FindChild("Arrow" + (count + 1)).GetComponent<tk2dSprite>();
                _arrowImage.gameObject.SetActive(true);
                _arrowImage.spriteId = _arrowImage.GetSpriteIdByName(Arrows[i] + "-Small-1");
                _arrowImage.tag = Arrows[i];
                TextMesh _arrowCount = arrowContainer.GetChild(count).FindChild("Count").GetComponent<TextMesh>();
                _arrowCount.gameObject.SetActive(true);
                _arrowCount.text = ArrowsCount[i].ToString();

                count++;
            }
        }

        // With fewer than five types, ArrowBag(count+1) to ArrowBag5 are hidden. EndPart is then
        // placed in the last used bag's local space: x 0.55 for a single bag and 0.625 otherwise.
        // Continuing the example, bags 3 to 5 are hidden and EndPart sits at 0.625 in ArrowBag2.
        if (count < 5)
        {
            Transform _endPart = arrowContainer.FindChild("EndPart");
            for (int i = count + 1; i <= 5; i++)
            {
                arrowContainer.FindChild("ArrowBag" + i).gameObject.SetActive(false);
            }
            _endPart.parent = arrowContainer.FindChild("ArrowBag" + count);
            if (count == 1)
            {
                _endPart.localPosition = new Vector3(0.55f, -0.075f, 0);

            }
            else
            {
                _endPart.localPosition = new Vector3(0.625f, -0.075f, 0);
            }

            // Setting parent keeps world position, so EndPart stays where it was placed while it
            // returns to the container.
            _endPart.parent = arrowContainer;
        }

        // After this the lists are null, so this component can't read the arrow data again.
        Arrows = null;
        ArrowsCount = null;
        // The level's arrow total is taken from the running total, SpecialArrow counts included,
        // before the target text is refreshed.
        Constants.LevelTotalArrows = Constants.total_no_of_arrows;
        ReadFullLevel.UpdateTargetText();
    }

    /// <summary>
    /// Undoes setup's camera changes. It removes the zoom script, resets the background camera size
    /// to 5, removes its script, destroys the first grandchild of the background camera and clears
    /// isPlayingGame. The null checks cover cameras that are already destroyed.
    /// </summary>
    void OnDisable()
    {
        if (Camera.main)
        {
            Destroy(Camera.main.GetComponent<CameraZoomInOut>());
        }
        if (BackgroundCamera)
        {
            BackgroundCamera.camera.orthographicSize = 5.0f;
            Destroy(BackgroundCamera.GetComponent<BackgroundCameraScript>());
            Destroy(BackgroundCamera.transform.GetChild(0).GetChild(0).gameObject);
        }
        Constants.isPlayingGame = false;
    }
}
