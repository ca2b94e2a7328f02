/*
 * Runs the balloon mode of a level. Start reads the level's zombie, arrow and bomb settings from a
 * setup XML by element position, then builds the scene from a normal-mode layout file and strikes
 * from seven spawn lanes each x taken by the bow, certain obstacles or shapes. SortArrows fills
 * the arrow bar from the parallel Arrows and ArrowsCount lists and then drops them. CreateZombies,
 * started by name so StopCreateZombies can stop it, spawns a shuffled mix of rising and falling
 * zombies plus bombs on free lanes and tweens each to an end point, where DestroyObject counts
 * escaped zombies and can end the level. ResetValues restocks zombies for another round, and
 * ResetBalloonSpeed re-times an object's remaining path.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using UnityEngine;

public class BalloonModeScript : MonoBehaviour
{
	/// <summary>
	/// Material forced onto every shape built from the Shapes resources in Start.
	/// </summary>
	public Ferr2DT_TerrainMaterial shapeMaterial;
	/// <summary>
	/// The six speed fields are iTween "time" values in seconds for a full path, so a larger value
	/// means a slower object; each random pick lies between its Min and Max.
	/// </summary>
	private float ZombieType1SpeedMin;
	private float ZombieType1SpeedMax;
	private float ZombieType2SpeedMin;
	private float ZombieType2SpeedMax;
	private float BombSpeedMin;
	private float BombSpeedMax;
	private GameObject BackgroundCamera;
	/// <summary>
	/// Arrows and ArrowsCount are parallel lists: the same index holds an arrow type name and how
	/// many of it the level grants. SortArrows sets both to null once the bar is built.
	/// </summary>
	private List<string> Arrows = new List<string>();
	private List<int> ArrowsCount = new List<int>();
	/// <summary>
	/// Spawn lanes as world x values, 2.5 apart. Start removes lanes that level objects occupy, and
	/// CreateZombies takes a lane out for one second after each spawn.
	/// </summary>
	private List<float> posArray = new List<float>
	{
		-7.5f,
		-5f,
		-2.5f,
		0f,
		2.5f,
		5f,
		7.5f
	};
	/// <summary>
	/// World position of the level's Bow object; Start centers the camera on it for camera sizes 7
	/// and 8.
	/// </summary>
	private Vector3 bowPosition;
	/// <summary>
	/// Set to true as soon as CreateZombies begins, before its start delay has run.
	/// </summary>
	[HideInInspector]
	public bool isGameStarted;

	private void Start()
	{
		this.BackgroundCamera = GameObject.Find("BackgroundCamera");
		XDocument xdocument = XDocument.Parse(Resources.Load("XML/BalloonMode/BalloonModeLevel-Setup").ToString());
		bool parseXml = true;
		if (parseXml)
		{
			// First throws if no Level element has a No attribute equal to the current level.
			XElement levelElement = (from level in xdocument.Descendants("Level")
			where (int)level.Attribute("No") == Constants.CURRENT_LEVEL
			select level).First<XElement>();
			// Settings are found by position, not by name. Each descendant node counts, so a
			// comment or text node also advances nodeIndex and shifts every later setting by one
			// slot. Slot order: 0 type-1 zombies, 1 type-2 zombies, 2 on-screen minimum, 3 reset
			// only, 4 kill target, 5 direction, 6 to 15 arrow rows, 16 and up bomb settings.
			int nodeIndex = 0;
			foreach (XNode xnode in levelElement.DescendantNodes())
			{
				if (!(xnode is XElement))
				{
					nodeIndex++;
					continue;
				}
				XElement e = (XElement)xnode;
				if (nodeIndex == 0)
				{
					ReadFullLevel.ZombieType1 = int.Parse(e.Attribute("Type1").Value);
					this.ZombieType1SpeedMin = float.Parse(e.Attribute("SpeedMin").Value, CultureInfo.InvariantCulture);
					this.ZombieType1SpeedMax = float.Parse(e.Attribute("SpeedMax").Value, CultureInfo.InvariantCulture);
				}
				else if (nodeIndex == 1)
				{
					ReadFullLevel.ZombieType2 = int.Parse(e.Attribute("Type2").Value);
					this.ZombieType2SpeedMin = float.Parse(e.Attribute("SpeedMin").Value, CultureInfo.InvariantCulture);
					this.ZombieType2SpeedMax = float.Parse(e.Attribute("SpeedMax").Value, CultureInfo.InvariantCulture);
				}
				else if (nodeIndex == 2)
				{
					ReadFullLevel.MinimumOnScreenZombie = int.Parse(e.Attribute("OnScreen").Value);
				}
				else if (nodeIndex == 3)
				{
					// Slot 3 reads nothing from its element. It only clears the escaped-zombie
					// counter.
					ReadFullLevel.screenOutZombie = 0;
				}
				else if (nodeIndex == 4)
				{
					Constants.no_of_zombies = int.Parse(e.Attribute("KillZombie").Value);
				}
				else if (nodeIndex == 5)
				{
					ReadFullLevel.zombieDirection = int.Parse(e.Attribute("Direction").Value);
				}
				else if (nodeIndex > 5 && nodeIndex < 16)
				{
					int count = int.Parse(e.Attribute("Count").Value);
					if (count != 0)
					{
						string arrowType = e.Attribute("Arrow").Value;
						if (arrowType == "NormalArrow")
						{
							this.Arrows.Add(e.Attribute("Arrow").Value);
							this.ArrowsCount.Add(int.Parse(e.Attribute("Count").Value));
							ReadFullLevel.normalArrowCnt = int.Parse(e.Attribute("Count").Value);
							// total_no_of_arrows is added to here and is not reset in this class,
							// so it holds the correct level total only if it starts from zero.
							Constants.total_no_of_arrows += ReadFullLevel.normalArrowCnt;
						}
						else if (arrowType == "TrippleShotArrow")
						{
							this.Arrows.Add(e.Attribute("Arrow").Value);
							this.ArrowsCount.Add(int.Parse(e.Attribute("Count").Value));
							ReadFullLevel.trippleshotArrowCnt = int.Parse(e.Attribute("Count").Value);
							Constants.total_no_of_arrows += ReadFullLevel.trippleshotArrowCnt;
						}
						else if (arrowType == "TapArrow")
						{
							this.Arrows.Add(e.Attribute("Arrow").Value);
							this.ArrowsCount.Add(int.Parse(e.Attribute("Count").Value));
							ReadFullLevel.tapArrowCnt = int.Parse(e.Attribute("Count").Value);
							Constants.total_no_of_arrows += ReadFullLevel.tapArrowCnt;
						}
						else if (arrowType == "DrillArrow")
						{
							this.Arrows.Add(e.Attribute("Arrow").Value);
							this.ArrowsCount.Add(int.Parse(e.Attribute("Count").Value));
							ReadFullLevel.drillArrowCnt = int.Parse(e.Attribute("Count").Value);
							Constants.total_no_of_arrows += ReadFullLevel.drillArrowCnt;
						}
						else if (arrowType == "BounceArrow")
						{
							this.Arrows.Add(e.Attribute("Arrow").Value);
							this.ArrowsCount.Add(int.Parse(e.Attribute("Count").Value));
							ReadFullLevel.bounceArrowCnt = int.Parse(e.Attribute("Count").Value);
							Constants.total_no_of_arrows += ReadFullLevel.bounceArrowCnt;
						}
						else if (arrowType == "BombArrow")
						{
							this.Arrows.Add(e.Attribute("Arrow").Value);
							this.ArrowsCount.Add(int.Parse(e.Attribute("Count").Value));
							ReadFullLevel.bombArrowCnt = int.Parse(e.Attribute("Count").Value);
							Constants.total_no_of_arrows += ReadFullLevel.bombArrowCnt;
						}
						else if (arrowType == "LaserArrow")
						{
							this.Arrows.Add(e.Attribute("Arrow").Value);
							this.ArrowsCount.Add(int.Parse(e.Attribute("Count").Value));
							ReadFullLevel.laserArrowCnt = int.Parse(e.Attribute("Count").Value);
							Constants.total_no_of_arrows += ReadFullLevel.laserArrowCnt;
						}
						else if (arrowType == "PoisonArrow")
						{
							this.Arrows.Add(e.Attribute("Arrow").Value);
							this.ArrowsCount.Add(int.Parse(e.Attribute("Count").Value));
							ReadFullLevel.poisonArrowCnt = int.Parse(e.Attribute("Count").Value);
							Constants.total_no_of_arrows += ReadFullLevel.poisonArrowCnt;
						}
						else if (arrowType == "ShapeCutterArrow")
						{
							this.Arrows.Add(e.Attribute("Arrow").Value);
							this.ArrowsCount.Add(int.Parse(e.Attribute("Count").Value));
							ReadFullLevel.shapeCutterArrowCnt = int.Parse(e.Attribute("Count").Value);
							Constants.total_no_of_arrows += ReadFullLevel.shapeCutterArrowCnt;
						}
						else if (arrowType == "SpecialArrow")
						{
							if (Constants.CurrentCharacter == "Granny")
							{
								// FindIndex sees only rows already read, so the merge into an
								// existing entry needs the SpecialArrow row to come after the
								// character's own arrow row.
								int normalArrowIndex = this.Arrows.FindIndex((string f) => f == "NormalArrow");
								if (normalArrowIndex > -1)
								{
									this.ArrowsCount[normalArrowIndex] += int.Parse(e.Attribute("Count").Value);
								}
								// A new list entry is added only when the static count is still
								// zero, which means no row for this type has been read.
								if (ReadFullLevel.normalArrowCnt == 0)
								{
									this.Arrows.Add("NormalArrow");
									this.ArrowsCount.Add(int.Parse(e.Attribute("Count").Value));
								}
								ReadFullLevel.normalArrowCnt += int.Parse(e.Attribute("Count").Value);
								Constants.total_no_of_arrows += int.Parse(e.Attribute("Count").Value);
							}
							else if (Constants.CurrentCharacter == "Rugby")
							{
								int drillArrowIndex = this.Arrows.FindIndex((string f) => f == "DrillArrow");
								if (drillArrowIndex > -1)
								{
									this.ArrowsCount[drillArrowIndex] += int.Parse(e.Attribute("Count").Value);
								}
								if (ReadFullLevel.drillArrowCnt == 0)
								{
									this.Arrows.Add("DrillArrow");
									this.ArrowsCount.Add(int.Parse(e.Attribute("Count").Value));
								}
								ReadFullLevel.drillArrowCnt += int.Parse(e.Attribute("Count").Value);
								Constants.total_no_of_arrows += int.Parse(e.Attribute("Count").Value);
							}
							else if (Constants.CurrentCharacter == "DJ")
							{
								int bombArrowIndex = this.Arrows.FindIndex((string f) => f == "BombArrow");
								if (bombArrowIndex > -1)
								{
									this.ArrowsCount[bombArrowIndex] += int.Parse(e.Attribute("Count").Value);
								}
								if (ReadFullLevel.bombArrowCnt == 0)
								{
									this.Arrows.Add("BombArrow");
									this.ArrowsCount.Add(int.Parse(e.Attribute("Count").Value));
								}
								ReadFullLevel.bombArrowCnt += int.Parse(e.Attribute("Count").Value);
								Constants.total_no_of_arrows += int.Parse(e.Attribute("Count").Value);
							}
							else if (Constants.CurrentCharacter == "Pot")
							{
								int shapeCutterArrowIndex = this.Arrows.FindIndex((string f) => f == "ShapeCutterArrow");
								if (shapeCutterArrowIndex > -1)
								{
									this.ArrowsCount[shapeCutterArrowIndex] += int.Parse(e.Attribute("Count").Value);
								}
								if (ReadFullLevel.shapeCutterArrowCnt == 0)
								{
									this.Arrows.Add("ShapeCutterArrow");
									this.ArrowsCount.Add(int.Parse(e.Attribute("Count").Value));
								}
								ReadFullLevel.shapeCutterArrowCnt += int.Parse(e.Attribute("Count").Value);
								Constants.total_no_of_arrows += int.Parse(e.Attribute("Count").Value);
							}
						}
					}
				}
				else
				{
					// Every element at slot 16 or later overwrites the bomb settings, so the last
					// one wins.
					ReadFullLevel.bombcount = int.Parse(e.Attribute("Type3").Value);
					this.BombSpeedMin = float.Parse(e.Attribute("SpeedMin").Value, CultureInfo.InvariantCulture);
					this.BombSpeedMax = float.Parse(e.Attribute("SpeedMax").Value, CultureInfo.InvariantCulture);
				}
				nodeIndex++;
			}
		}
		xdocument = null;
		// Only the two zombie type counts make up the level total. Bombs are not counted.
		Constants.LevelTotalZombies = ReadFullLevel.ZombieType1 + ReadFullLevel.ZombieType2;
		ReadFullLevel.UpdateTargetText();
		// The layout comes from the normal-mode level file chosen by LevelEditor.EditLevel_ID, not
		// by CURRENT_LEVEL. XMLParser.FillData fills the shared XMLParser.data list that the loop
		// below reads.
		xdocument = XDocument.Parse(Resources.Load("XML/NormalMode/Level-" + LevelEditor.EditLevel_ID).ToString());
		XMLParser.XMLInst.FillData(xdocument);
		for (int j = 0; j < XMLParser.data.Count; j++)
		{
			string objectName = XMLParser.data[j].Name.ToString();
			// The camera entry sets the start size. Max zoom falls back to 8 and the
			// remaining-arrow value to 5 when their entries are missing.
			if (objectName == "cameraXml")
			{
				Constants.CameraCurrentSize = float.Parse(XMLParser.data[j]._Default.Size, CultureInfo.InvariantCulture);
				if (XMLParser.data[j]._MaxCameraSize.Size != null)
				{
					Constants.CameraMaxZoom = float.Parse(XMLParser.data[j]._MaxCameraSize.Size, CultureInfo.InvariantCulture);
				}
				else
				{
					Constants.CameraMaxZoom = 8f;
				}
				if (XMLParser.data[j]._RemainingArrow != null)
				{
					Constants.RemainingArrow = int.Parse(XMLParser.data[j]._RemainingArrow.Value);
				}
				else
				{
					Constants.RemainingArrow = 5;
				}
			}
			else if (!objectName.Contains("p_Shape") && !(objectName == "Platform2"))
			{
				GameObject levelObject = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/" + objectName, typeof(GameObject)));
				// The instance is placed while it is inactive. Reactivating its direct children
				// and then itself afterwards means any OnEnable on them runs with the final
				// position, rotation and scale.
				levelObject.SetActive(false);
				levelObject.transform.parent = base.transform;
				if (levelObject.transform.childCount > 0)
				{
					foreach (Transform child in levelObject.transform)
					{
						child.gameObject.SetActive(false);
					}
					levelObject.transform.position = new Vector3(float.Parse(XMLParser.data[j]._Position.x, CultureInfo.InvariantCulture), float.Parse(XMLParser.data[j]._Position.y, CultureInfo.InvariantCulture), float.Parse(XMLParser.data[j]._Position.z, CultureInfo.InvariantCulture));
					levelObject.transform.localEulerAngles = new Vector3(float.Parse(XMLParser.data[j]._Rotation.x, CultureInfo.InvariantCulture), float.Parse(XMLParser.data[j]._Rotation.y, CultureInfo.InvariantCulture), float.Parse(XMLParser.data[j]._Rotation.z, CultureInfo.InvariantCulture));
					levelObject.transform.localScale = new Vector3(float.Parse(XMLParser.data[j]._Scale.x, CultureInfo.InvariantCulture), float.Parse(XMLParser.data[j]._Scale.y, CultureInfo.InvariantCulture), float.Parse(XMLParser.data[j]._Scale.z, CultureInfo.InvariantCulture));
					levelObject.name = objectName;
					foreach (Transform child in levelObject.transform)
					{
						child.gameObject.SetActive(true);
					}
					levelObject.SetActive(true);
				}
				else
				{
					levelObject.transform.position = new Vector3(float.Parse(XMLParser.data[j]._Position.x, CultureInfo.InvariantCulture), float.Parse(XMLParser.data[j]._Position.y, CultureInfo.InvariantCulture), float.Parse(XMLParser.data[j]._Position.z, CultureInfo.InvariantCulture));
					levelObject.transform.localEulerAngles = new Vector3(float.Parse(XMLParser.data[j]._Rotation.x, CultureInfo.InvariantCulture), float.Parse(XMLParser.data[j]._Rotation.y, CultureInfo.InvariantCulture), float.Parse(XMLParser.data[j]._Rotation.z, CultureInfo.InvariantCulture));
					levelObject.transform.localScale = new Vector3(float.Parse(XMLParser.data[j]._Scale.x, CultureInfo.InvariantCulture), float.Parse(XMLParser.data[j]._Scale.y, CultureInfo.InvariantCulture), float.Parse(XMLParser.data[j]._Scale.z, CultureInfo.InvariantCulture));
					levelObject.name = objectName;
					levelObject.SetActive(true);
				}
				// The bow's lane is removed only when its x exactly equals a lane value. For
				// example, a bow at x 0 leaves six lanes, while a bow at x 0.1 removes none.
				if (levelObject.name == "Bow")
				{
					this.bowPosition = levelObject.transform.position;
					int laneIndex = this.posArray.FindIndex((float pos) => pos == levelObject.transform.position.x);
					if (laneIndex > -1)
					{
						this.posArray.RemoveAt(laneIndex);
					}
				}
				else if (levelObject.name == "StoneShape1" || levelObject.name == "StoneRectangle" || levelObject.name == "RotatingEye" || levelObject.name == "ZombieHand" || levelObject.name == "MetalBox")
				{
					int laneIndex = this.posArray.FindIndex((float pos) => pos == levelObject.transform.position.x);
					if (laneIndex > -1)
					{
						this.posArray.RemoveAt(laneIndex);
					}
				}
			}
			else
			{
				GameObject shape = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Shapes/" + objectName, typeof(GameObject)));
				shape.transform.parent = base.transform;
				// The shape's z is clamped to stay above -5; for example, -6 becomes -4.999.
				float z = float.Parse(XMLParser.data[j]._Position.z, CultureInfo.InvariantCulture);
				if (z <= -5f)
				{
					z = -4.999f;
				}
				shape.transform.position = new Vector3(float.Parse(XMLParser.data[j]._Position.x, CultureInfo.InvariantCulture), float.Parse(XMLParser.data[j]._Position.y, CultureInfo.InvariantCulture), z);
				shape.transform.localEulerAngles = new Vector3(float.Parse(XMLParser.data[j]._Rotation.x, CultureInfo.InvariantCulture), float.Parse(XMLParser.data[j]._Rotation.y, CultureInfo.InvariantCulture), float.Parse(XMLParser.data[j]._Rotation.z, CultureInfo.InvariantCulture));
				shape.transform.localScale = new Vector3(float.Parse(XMLParser.data[j]._Scale.x, CultureInfo.InvariantCulture), float.Parse(XMLParser.data[j]._Scale.y, CultureInfo.InvariantCulture), float.Parse(XMLParser.data[j]._Scale.z, CultureInfo.InvariantCulture));
				// The collider and path are rebuilt at the final transform, and the material is
				// forced. The two Ferr2D components are then destroyed, so the shape keeps its
				// built mesh and collider. Destroy takes effect at the end of the frame.
				shape.GetComponent<Ferr2DT_PathTerrain>().RecreateCollider();
				shape.GetComponent<MeshCollider>().convex = false;
				shape.GetComponent<Ferr2DT_PathTerrain>().RecreatePath();
				shape.GetComponent<Ferr2DT_PathTerrain>().ForceMaterial(this.shapeMaterial, false, true);
				UnityEngine.Object.Destroy(shape.GetComponent<Ferr2DT_PathTerrain>());
				UnityEngine.Object.Destroy(shape.GetComponent<Ferr2D_Path>());
				shape.name = objectName;
				shape.isStatic = true;
				int laneIndex = this.posArray.FindIndex((float pos) => pos == shape.transform.position.x);
				if (laneIndex > -1)
				{
					this.posArray.RemoveAt(laneIndex);
				}
			}
		}
		// The zoom component is added here and removed again in OnDisable.
		Camera.main.gameObject.AddComponent<CameraZoomInOut>();
		// Both sizes apply the same centering on the bow; any other size leaves the camera where
		// it is.
		if (Constants.CameraCurrentSize == 7f)
		{
			Camera.main.transform.position = new Vector3(this.bowPosition.x, this.bowPosition.y, Camera.main.transform.position.z);
		}
		else if (Constants.CameraCurrentSize == 8f)
		{
			Camera.main.transform.position = new Vector3(this.bowPosition.x, this.bowPosition.y, Camera.main.transform.position.z);
		}
		// The zoom animation runs as a coroutine owned by this object, so it stops if this object
		// is disabled.
		base.StartCoroutine(Camera.main.GetComponent<CameraZoomInOut>().LevelStartAnimation());
		this.BackgroundCamera.AddComponent<BackgroundCameraScript>();
		xdocument = null;
		// SortArrows must run after the arrow rows are parsed and only once, because it sets the
		// two lists to null.
		this.SortArrows();
		// Level 12 starts no spawning here. StartCreateZombie or ResetValues must start it later.
		// The string form of StartCoroutine is what lets StopCoroutine("CreateZombies") stop it.
		if (Constants.CURRENT_LEVEL != 12)
		{
			base.StartCoroutine("CreateZombies", 2f);
		}
	}

	/// <summary>
	/// Fills the HUD arrow bar. Each slot is reached by its child index in ArrowContainer, so the
	/// container's child order has to put the slots first, in bar order.
	/// </summary>
	private void SortArrows()
	{
		Transform arrowContainer = base.transform.FindChild("GamePlayHUD").FindChild("ArrowContainer").transform;
		int filledSlots = 0;
		for (int i = 0; i < this.Arrows.Count; i++)
		{
			// Only types with a positive count take a bar slot. Slots are filled left to right
			// with no gaps, using filledSlots rather than i.
			if (this.ArrowsCount[i] > 0)
			{
				// Only when no arrow is selected yet does the first stocked type become current.
				// The SelectedArrow marker moves under that slot and keeps its old local offset.
				if (ReadFullLevel.CurrentArrow == string.Empty)
				{
					ReadFullLevel.CurrentArrow = this.Arrows[i];
					Transform selectedArrow = arrowContainer.FindChild("SelectedArrow").transform;
					selectedArrow.GetChild(0).gameObject.SetActive(true);
					Vector3 localPosition = selectedArrow.localPosition;
					selectedArrow.parent = arrowContainer.GetChild(filledSlots).transform;
					selectedArrow.localPosition = localPosition;
				}
				tk2dSprite arrowSprite = arrowContainer.GetChild(filledSlots).FindChild("Arrow" + (filledSlots + 1)).GetComponent<tk2dSprite>();
				arrowSprite.gameObject.SetActive(true);
				// The sprite is looked up as "<type>-Small-1". The tag is set to the type name, so
				// each arrow type name must exist as a tag in the project.
				arrowSprite.spriteId = arrowSprite.GetSpriteIdByName(this.Arrows[i] + "-Small-1");
				arrowSprite.tag = this.Arrows[i];
				TextMesh countText = arrowContainer.GetChild(filledSlots).FindChild("Count").GetComponent<TextMesh>();
				countText.gameObject.SetActive(true);
				countText.text = this.ArrowsCount[i].ToString();
				filledSlots++;
			}
		}
		// The bar has five bags. Unused bags from filledSlots+1 to 5 are hidden, and EndPart is moved to
		// the last used bag. It is placed with a local offset and then reparented back to the
		// container, which keeps its world position.
		if (filledSlots < 5)
		{
			Transform endPart = arrowContainer.FindChild("EndPart");
			for (int k = filledSlots + 1; k <= 5; k++)
			{
				arrowContainer.FindChild("ArrowBag" + k).gameObject.SetActive(false);
			}
			// Example: with 3 filled slots, ArrowBag4 and ArrowBag5 are hidden, and EndPart sits
			// at x 0.625 under ArrowBag3. With a single slot the offset is 0.55.
			endPart.parent = arrowContainer.FindChild("ArrowBag" + filledSlots);
			if (filledSlots == 1)
			{
				endPart.localPosition = new Vector3(0.55f, -0.075f, 0f);
			}
			else
			{
				endPart.localPosition = new Vector3(0.625f, -0.075f, 0f);
			}
			endPart.parent = arrowContainer;
		}
		this.Arrows = null;
		this.ArrowsCount = null;
		// The total includes any SpecialArrow counts merged in Start.
		Constants.LevelTotalArrows = Constants.total_no_of_arrows;
	}

	/// <summary>
	/// Shuffles the list in place and returns the same list. A list of zero or one items is left as
	/// it is. Each call seeds a new System.Random.
	/// </summary>
	private List<int> ShuffleGenericList(List<int> list)
	{
		System.Random random = new System.Random();
		int n = list.Count;
		int value = 0;
		int index = 0;
		while (n > 1)
		{
			n--;
			// Next(0, n) gives 0 to n-1, so each element swaps with an earlier one and never
			// stays where it is. With 3 items, index 2 swaps with 0 or 1.
			index = random.Next(0, n) % n;
			value = list[index];
			list[index] = list[n];
			list[n] = value;
		}
		return list;
	}

	/// <summary>
	/// Stops only coroutines started with the "CreateZombies" string, which is how every call in
	/// this class starts them.
	/// </summary>
	public void StopCreateZombies()
	{
		base.StopCoroutine("CreateZombies");
	}

	public void StartCreateZombie()
	{
		base.StartCoroutine("CreateZombies", 0f);
	}

	/// <summary>
	/// Shows the level instruction for about 3.5 s in total. The character slides in from 2 units
	/// to the left over 1 s. The text then shows for 1.5 s, the character slides 2 units left over
	/// 1 s, and the object is destroyed.
	/// </summary>
	private IEnumerator CreateLevelStartText()
	{
		Transform balloonInstruction = UIManager.UIinstance.SpawnObjectFromResource("UIPrefabs", "BalloonModeInstruction").transform;
		balloonInstruction.parent = base.transform;
		tk2dSprite character = balloonInstruction.FindChild("Character").GetComponent<tk2dSprite>();
		character.spriteId = character.GetSpriteIdByName(Constants.CurrentCharacter);
		iTween.MoveFrom(character.gameObject, iTween.Hash(new object[]
		{
			"x",
			character.transform.position.x - 2f,
			"time",
			1f,
			"easetype",
			"linear"
		}));
		yield return new WaitForSeconds(1f);
		balloonInstruction.FindChild("Instruction").gameObject.SetActive(true);
		Transform txt = balloonInstruction.FindChild("Instruction").GetChild(0);
		List<TextFormation> replacements = new List<TextFormation>();
		// "###" is replaced with the kill target and "@@@" with the zombie total before the
		// localized text is formatted.
		replacements.Add(new TextFormation("###", Constants.no_of_zombies.ToString()));
		replacements.Add(new TextFormation("@@@", ReadFullLevel.LevelTotalZombies.ToString()));
		txt.gameObject.GetComponent<LocaleText>().SetLocaleFormattedTextID("Inst_5_1", replacements);
		txt.gameObject.GetComponent<WrapTextMesh>().Wrap();
		yield return new WaitForSeconds(1.5f);
		balloonInstruction.FindChild("Instruction").gameObject.SetActive(false);
		iTween.MoveTo(character.gameObject, iTween.Hash(new object[]
		{
			"x",
			character.transform.position.x - 2f,
			"time",
			1f,
			"easetype",
			"linear"
		}));
		yield return new WaitForSeconds(1f);
		UnityEngine.Object.Destroy(balloonInstruction.gameObject);
		yield break;
	}

	/// <summary>
	/// Starts another round. An ad restock gives 2 type-1 and 3 type-2 zombies; otherwise 5 and 5.
	/// CreateZombies sets ReadFullLevel.LevelTotalZombies to the new sum, so the new round holds 5
	/// or 10, while Constants.LevelTotalZombies grows by the same amount.
	/// </summary>
	public void ResetValues(bool isFromAd = false)
	{
		if (!isFromAd)
		{
			ReadFullLevel.ZombieType1 = 5;
			ReadFullLevel.ZombieType2 = 5;
			Constants.LevelTotalZombies += 10;
		}
		else
		{
			ReadFullLevel.ZombieType1 = 2;
			ReadFullLevel.ZombieType2 = 3;
			Constants.LevelTotalZombies += 5;
		}
		ReadFullLevel.screenOutZombie = 0;
		ReadFullLevel.totalKilledZombie = 0;
		Constants.isBowClicked = false;
		tk2dSprite zombieIcon = ReadFullLevel.scoreBoard.FindChild("icon-zombie").GetComponent<tk2dSprite>();
		zombieIcon.spriteId = zombieIcon.GetSpriteIdByName("hade-1");
		// Starts with no delay and by name, so StopCreateZombies can stop it.
		base.StartCoroutine("CreateZombies", 0f);
		UIManager.FLURRYHELPER("Rescue_Normal_Levels", "10_Rescue_By_Gold_Balloon", "Level_" + Constants.CURRENT_LEVEL.ToString());
	}

	/// <summary>
	/// Spawns every zombie of the round in shuffled order, keeping the number on screen below the
	/// minimum read from the setup. Each zombie or bomb tweens to its end point and calls
	/// DestroyObject there.
	/// </summary>
	public IEnumerator CreateZombies(float time)
	{
		this.isGameStarted = true;
		yield return new WaitForSeconds(time);
		int ZombieCounter = 0;
		ReadFullLevel.LevelTotalZombies = ReadFullLevel.ZombieType1 + ReadFullLevel.ZombieType2;
		ReadFullLevel.UpdateTargetText();
		base.StartCoroutine(this.CreateLevelStartText());
		List<int> ZombieList = new List<int>();
		for (int i = 0; i < ReadFullLevel.ZombieType1; i++)
		{
			ZombieList.Add(1);
		}
		for (int y = 0; y < ReadFullLevel.ZombieType2; y++)
		{
			ZombieList.Add(2);
		}
		// Shuffling mixes types 1 and 2 so that the list order decides which type comes next.
		ZombieList = this.ShuffleGenericList(ZombieList);
		ReadFullLevel.RemainZombies = ReadFullLevel.LevelTotalZombies;
		int zombiesPerBomb = 0;
		if (ReadFullLevel.bombcount > 0)
		{
			// Integer division. For example, 10 zombies and 2 bombs give 5, so a bomb follows the
			// 5th and the 10th zombie. With no bombs the value stays 0 and no bomb spawns.
			zombiesPerBomb = ReadFullLevel.RemainZombies / ReadFullLevel.bombcount;
		}
		for (int k = 0; k < ReadFullLevel.LevelTotalZombies; k++)
		{
			// ZombieCounter minus the zombies already gone is the number still on screen. When it
			// reaches the minimum, or the level has ended, the else branch retries the same k
			// every second.
			if (ZombieCounter - (ReadFullLevel.LevelTotalZombies - ReadFullLevel.RemainZombies) < ReadFullLevel.MinimumOnScreenZombie && !Constants.isLevelCompleted && !Constants.isLevelFailed)
			{
				ZombieCounter++;
				// The int overload of Random.Range excludes its upper bound, so any current lane
				// can be picked.
				int index = UnityEngine.Random.Range(0, this.posArray.Count);
				if (ZombieList[k] == 1)
				{
					ReadFullLevel.ZombieType1--;
					GameObject zombie = UIManager.UIinstance.SpawnObjectFromResource("Prefabs", "FlyingZombie");
					zombie.transform.parent = base.transform;
					// Type 1 rises from y -12 to y 10, a 22-unit path; type 2, below, falls from y
					// 10 to y -7.5, a 17.5-unit path. ResetBalloonSpeed relies on these same end
					// points.
					zombie.transform.position = new Vector3(this.posArray[index], -12f, -4.99f);
					// While the slow-down power is active, the duration is fixed at 1.5 times the
					// slowest speed instead of a random pick.
					if (!Constants.isSlowDownBalloonPowerActive)
					{
						iTween.MoveTo(zombie, iTween.Hash(new object[]
						{
							"y",
							10,
							"time",
							UnityEngine.Random.Range(this.ZombieType1SpeedMin, this.ZombieType1SpeedMax),
							"easetype",
							"linear",
							"oncompletetarget",
							base.gameObject,
							"oncomplete",
							"DestroyObject",
							"oncompleteparams",
							zombie
						}));
					}
					else
					{
						iTween.MoveTo(zombie, iTween.Hash(new object[]
						{
							"y",
							10,
							"time",
							this.ZombieType1SpeedMax * 1.5f,
							"easetype",
							"linear",
							"oncompletetarget",
							base.gameObject,
							"oncomplete",
							"DestroyObject",
							"oncompleteparams",
							zombie
						}));
					}
				}
				else if (ZombieList[k] == 2)
				{
					ReadFullLevel.ZombieType2--;
					GameObject zombie = UIManager.UIinstance.SpawnObjectFromResource("Prefabs", "FlyingZombie2");
					zombie.transform.parent = base.transform;
					zombie.transform.position = new Vector3(this.posArray[index], 10f, -5.1f);
					if (!Constants.isSlowDownBalloonPowerActive)
					{
						iTween.MoveTo(zombie, iTween.Hash(new object[]
						{
							"y",
							-7.5,
							"time",
							UnityEngine.Random.Range(this.ZombieType2SpeedMin, this.ZombieType2SpeedMax),
							"easetype",
							"linear",
							"oncompletetarget",
							base.gameObject,
							"oncomplete",
							"DestroyObject",
							"oncompleteparams",
							zombie
						}));
					}
					else
					{
						iTween.MoveTo(zombie, iTween.Hash(new object[]
						{
							"y",
							-7.5,
							"time",
							this.ZombieType2SpeedMax * 1.5f,
							"easetype",
							"linear",
							"oncompletetarget",
							base.gameObject,
							"oncomplete",
							"DestroyObject",
							"oncompleteparams",
							zombie
						}));
					}
				}
				// The lane's x is passed before RemoveAt, so AddPositionInList returns the same x
				// to the pool one second later. Until then, no zombie or bomb spawns on it.
				base.StartCoroutine(this.AddPositionInList(this.posArray[index]));
				this.posArray.RemoveAt(index);
				if (zombiesPerBomb > 0 && ZombieCounter % zombiesPerBomb == 0)
				{
					// The bomb picks from the lanes left after the zombie's lane was removed, so
					// the two never share a lane.
					index = UnityEngine.Random.Range(0, this.posArray.Count);
					ReadFullLevel.bombcount--;
					GameObject bomb = UIManager.UIinstance.SpawnObjectFromResource("Prefabs", "FlyingBomb");
					bomb.transform.parent = base.transform;
					bomb.transform.position = new Vector3(this.posArray[index], -12f, -4.99f);
					if (!Constants.isSlowDownBalloonPowerActive)
					{
						iTween.MoveTo(bomb, iTween.Hash(new object[]
						{
							"y",
							10,
							"time",
							UnityEngine.Random.Range(this.BombSpeedMin, this.BombSpeedMax),
							"easetype",
							"linear",
							"oncompletetarget",
							base.gameObject,
							"oncomplete",
							"DestroyObject",
							"oncompleteparams",
							bomb
						}));
					}
					else
					{
						iTween.MoveTo(bomb, iTween.Hash(new object[]
						{
							"y",
							10,
							"time",
							this.BombSpeedMax * 1.5f,
							"easetype",
							"linear",
							"oncompletetarget",
							base.gameObject,
							"oncomplete",
							"DestroyObject",
							"oncompleteparams",
							bomb
						}));
					}
					base.StartCoroutine(this.AddPositionInList(this.posArray[index]));
					this.posArray.RemoveAt(index);
				}
				// Spawns are spaced 0.5 to 1 s apart.
				yield return new WaitForSeconds(UnityEngine.Random.Range(0.5f, 1f));
			}
			else
			{
				k--;
				yield return new WaitForSeconds(1f);
			}
		}
		yield break;
	}

	/// <summary>
	/// Restarts an object's tween from its current y, with a duration scaled to the distance it has
	/// left. Anything not named FlyingZombie or FlyingZombie2 is treated as a bomb.
	/// </summary>
	public void ResetBalloonSpeed(GameObject fz)
	{
		if (Constants.isSlowDownBalloonPowerActive)
		{
			if (fz.name == "FlyingZombie")
			{
				// Example: a type-1 zombie at y -1 has covered 11 of 22 units, so the time is 11 ×
				// 1.5 × max speed / 22, which is half of the full slowed duration.
				float travelTime = (22f - Mathf.Abs(-12f - fz.transform.position.y)) * this.ZombieType1SpeedMax * 1.5f / 22f;
				iTween.MoveTo(fz, iTween.Hash(new object[]
				{
					"y",
					10,
					"time",
					travelTime,
					"easetype",
					"linear",
					"oncompletetarget",
					base.gameObject,
					"oncomplete",
					"DestroyObject",
					"oncompleteparams",
					fz
				}));
			}
			else if (fz.name == "FlyingZombie2")
			{
				// The type-2 path is 17.5 units long. At y 1.25 it has covered 8.75 units and
				// takes half of the slowed duration.
				float travelTime = (17.5f - Mathf.Abs(10f - fz.transform.position.y)) * this.ZombieType2SpeedMax * 1.5f / 17.5f;
				iTween.MoveTo(fz, iTween.Hash(new object[]
				{
					"y",
					-7.5,
					"time",
					travelTime,
					"easetype",
					"linear",
					"oncompletetarget",
					base.gameObject,
					"oncomplete",
					"DestroyObject",
					"oncompleteparams",
					fz
				}));
				// Type 2 also gets a ping-pong rock around z of 5 with a 1 s period.
				iTween.RotateTo(fz, iTween.Hash(new object[]
				{
					"z",
					5,
					"time",
					1f,
					"easetype",
					"linear",
					"looptype",
					"pingpong"
				}));
			}
			else
			{
				float travelTime = (22f - Mathf.Abs(-12f - fz.transform.position.y)) * this.BombSpeedMax * 1.5f / 22f;
				iTween.MoveTo(fz, iTween.Hash(new object[]
				{
					"y",
					10,
					"time",
					travelTime,
					"easetype",
					"linear",
					"oncompletetarget",
					base.gameObject,
					"oncomplete",
					"DestroyObject",
					"oncompleteparams",
					fz
				}));
			}
		}
		else if (fz.name == "FlyingZombie")
		{
			// Without the power, a fresh random speed in the type's range is scaled by the same
			// remaining fraction.
			float travelTime = (22f - Mathf.Abs(-12f - fz.transform.position.y)) * UnityEngine.Random.Range(this.ZombieType1SpeedMin, this.ZombieType1SpeedMax) / 22f;
			iTween.MoveTo(fz, iTween.Hash(new object[]
			{
				"y",
				10,
				"time",
				travelTime,
				"easetype",
				"linear",
				"oncompletetarget",
				base.gameObject,
				"oncomplete",
				"DestroyObject",
				"oncompleteparams",
				fz
			}));
		}
		else if (fz.name == "FlyingZombie2")
		{
			float travelTime = (17.5f - Mathf.Abs(10f - fz.transform.position.y)) * UnityEngine.Random.Range(this.ZombieType2SpeedMin, this.ZombieType2SpeedMax) / 17.5f;
			iTween.MoveTo(fz, iTween.Hash(new object[]
			{
				"y",
				-7.5,
				"time",
				travelTime,
				"easetype",
				"linear",
				"oncompletetarget",
				base.gameObject,
				"oncomplete",
				"DestroyObject",
				"oncompleteparams",
				fz
			}));
			iTween.RotateTo(fz, iTween.Hash(new object[]
			{
				"z",
				5,
				"time",
				1f,
				"easetype",
				"linear",
				"looptype",
				"pingpong"
			}));
		}
		else
		{
			float travelTime = (22f - Mathf.Abs(-12f - fz.transform.position.y)) * UnityEngine.Random.Range(this.BombSpeedMin, this.BombSpeedMax) / 22f;
			iTween.MoveTo(fz, iTween.Hash(new object[]
			{
				"y",
				10,
				"time",
				travelTime,
				"easetype",
				"linear",
				"oncompletetarget",
				base.gameObject,
				"oncomplete",
				"DestroyObject",
				"oncompleteparams",
				fz
			}));
		}
	}

	/// <summary>
	/// Returns a lane to the spawn pool after one second. It is appended at the end, which does not
	/// matter because lanes are picked at random.
	/// </summary>
	private IEnumerator AddPositionInList(float pos)
	{
		yield return new WaitForSeconds(1f);
		this.posArray.Add(pos);
		yield break;
	}

	/// <summary>
	/// Called by iTween when an object reaches its end point. It counts a zombie as escaped only
	/// while it has more than two children (FlyingZombie) or more than three (FlyingZombie2); every
	/// other object is only destroyed.
	/// </summary>
	private void DestroyObject(GameObject temp)
	{
		if ((temp.name == "FlyingZombie2" && temp.transform.childCount > 3) || (temp.name == "FlyingZombie" && temp.transform.childCount > 2))
		{
			ReadFullLevel.screenOutZombie++;
			ReadFullLevel.RemainZombies--;
			Constants.LevelTotalZombies--;
			ReadFullLevel.UpdateTargetText();
			// Once killed plus escaped zombies match the round total, the level fails after 1 s if
			// Constants.no_of_zombies, first set from the KillZombie attribute, is still above
			// zero. Otherwise it completes at once. The root object must carry a
			// GamePlayCameraScript.
			if (ReadFullLevel.totalKilledZombie + ReadFullLevel.screenOutZombie == ReadFullLevel.LevelTotalZombies && !Constants.isLevelCompleted)
			{
				if (Constants.no_of_zombies > 0)
				{
					base.transform.root.GetComponent<GamePlayCameraScript>().CallLevelFailedWithDelay(1f, null, false);
				}
				else
				{
					base.transform.root.GetComponent<GamePlayCameraScript>().CallLevelCompletedWithDelay(0f);
				}
			}
		}
		UnityEngine.Object.Destroy(temp);
	}

	private void OnDisable()
	{
		// Unity's bool check on objects is false for destroyed objects as well as for null, so
		// teardown during scene unload skips objects that are already gone.
		if (Camera.main)
		{
			UnityEngine.Object.Destroy(Camera.main.GetComponent<CameraZoomInOut>());
		}
		if (this.BackgroundCamera)
		{
			// Undoes what Start added. It resets the background camera size to 5, removes its
			// script, and destroys the first grandchild of the background camera.
			this.BackgroundCamera.camera.orthographicSize = 5f;
			UnityEngine.Object.Destroy(this.BackgroundCamera.GetComponent<BackgroundCameraScript>());
			UnityEngine.Object.Destroy(this.BackgroundCamera.transform.GetChild(0).GetChild(0).gameObject);
		}
		Constants.isPlayingGame = false;
	}
}
