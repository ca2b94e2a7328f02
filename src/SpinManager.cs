/*
 * Runs the spin-wheel screen shown before a level: four wheels (WoodenSpin, SilverSpin,
 * GoldenSpin, DiamondSpin) sit under this object, and one is shown at a time. The player picks a
 * wheel with the buttons under SpinButtonRoot or from the Slot object. Taps arrive in
 * onMouse1DownE, which switches wheels through ChangeSpinWheel, unlocks or buys a wheel, or spends
 * a spin through UseSpin. A spin first runs SetPriorities, whose ReadDailySpinData expands a
 * weight table and draws ResultPower; AddAngulerDrag then turns the wheel to that segment and
 * records the reward in rewardType. Lets Rock leads to OnletsRockBtn, which spends energy and
 * calls startLevel to apply rewardType and launch the level, while the static isSpinAvailable flag
 * blocks taps during a wheel change or a spin.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Linq;

public class SpinManager : MonoBehaviour 
{	
	/// <summary>
	/// Static flag shared by every instance. It is false while a wheel is changing or spinning, and
	/// taps on a wheel button or the spin button need it true; SetSpinWheel and the end of
	/// AddAngulerDrag set it back.
	/// </summary>
	public static bool isSpinAvailable = true;

	/// <summary>
	/// The SpinWheel child of the wheel now shown; its parent is the wheel root that gets moved,
	/// hidden and named in spinParentName.
	/// </summary>
	private Transform SpinnigWheel = null;
	
	/// <summary>
	/// 1-based segment index drawn by ReadDailySpinData; AddAngulerDrag turns it into an angle and
	/// into an entry of ExpectedOutPutPowers.
	/// </summary>
	private int ResultPower = 0;
	private List<int> DailySpinPower_lst = null;
		
	/// <summary>
	/// Segment names in wheel order, so entry k-1 names the SpinWheel child for segment k.
	/// </summary>
	private List<string> ExpectedOutPutPowers = null;

	public Transform SpinButtonRoot = null;

	/// <summary>
	/// Degrees per segment, which is 360 divided by the segment count: 8 segments give 45, 6 give
	/// 60, and 10 give 36.
	/// </summary>
	private float fixRotation = 0f;

	/// <summary>
	/// The wheel the player picked; spinParentName is the wheel actually shown. They differ from a
	/// switch request until ChangeSpinWheel reaches SetSpinWheel.
	/// </summary>
	private string selectedSpin = null;

	private tk2dSprite currentButton = null;

	public Transform btnSpin = null;

	private bool isBackButtonPressed = false;

	/// <summary>
	/// Name of the segment won by the last spin, or empty. Its "selected" highlight and tinted
	/// label must be undone before the next spin or wheel change.
	/// </summary>
	private string CurrentObject = string.Empty;

	private TextMesh txtAvailableSpin = null;
	/// <summary>
	/// Spins usable on any wheel, set to 0 in OnEnable below level 14. The per-wheel totals below
	/// hold bonus spins, and the count shown is this number plus the bonus for the wheel shown.
	/// </summary>
	private int TotalAvailableSpin = 1;
	private int TotalWoodSpin = 0;
	private int TotalSilverSpin = 0;
	private int TotalGoldenSpin = 0;
	private int TotalDiamondSpin = 0;

	private Transform btnLetsRock = null;
		
	private string spinParentName = null;

	/// <summary>
	/// Set false only when a spin lands on a Nothing segment; startLevel then skips the
	/// Spin_Counter increment.
	/// </summary>
	private bool isGotAnythingSlot = true;

	/// <summary>
	/// Picks between two analytics labels in UnlockSpin and in the golden purchase tap; set false
	/// once the player switches wheels with the selector buttons.
	/// </summary>
	private bool isSmallSlotTap = true;

	// Sound Stuffs

	public AudioClip a_spinbg = null;
	public AudioClip a_reward = null;
	public AudioClip a_rewardmiss = null;	
	public AudioClip a_spinwheel = null;

	public AudioClip a_mainbg = null;

	/// <summary>
	/// Rewards of the last spin, in "name_amount;" form, applied by startLevel.
	/// </summary>
	private string rewardType = string.Empty;

	/// <summary>
	/// Label color of the winning segment before it was tinted, restored when the highlight is
	/// cleared.
	/// </summary>
	private Color defaultColor = Color.white;
	private Shader defaultShader = null;


	/// <summary>
	/// Number of wooden spins made while this component lives; from the third one on, SetPriorities
	/// uses the second wooden weight table.
	/// </summary>
	private int freeSpinCount = 0;

	public Transform PowerContainer = null;

	/// <summary>
	/// Start runs after the first OnEnable, so below level 14 TotalAvailableSpin is already 0 and
	/// DisableLetsRock is skipped. It then writes the store prices of the golden and diamond wheels
	/// while they are locked. Half a second later it unloads unused assets and runs a generation-0
	/// collection.
	/// </summary>
	IEnumerator Start()
	{
		btnLetsRock = transform.parent.FindChild("ExtraScreens/btn-letsrock");

		transform.parent.FindChild("txtLevelNo").GetComponent<LocaleText>().SetLocaleFormattedTextID("boost_title","###",Constants.CURRENT_LEVEL.ToString());

		DailySpinPower_lst = new List<int>();
				
		if(TotalAvailableSpin > 0)
		{
			DisableLetsRock();
		}

		// Products are looked up by id attribute; First throws if no product carries the id.
		XDocument BoostBundleInappRewardXml = XDocument.Parse(Resources.Load("DataFiles/boostbundleinappdata").ToString());

		string skuAttributeName = "sku";

		// A price label is filled only while the wheel's status field is 0; an unlocked wheel
		// shows its spin count instead (see SetSpinWheel).
		if(int.Parse(GameDataManager.GetGameDataField("GoldenSpin_Status")) == 0)
		{
			XElement xnlist = BoostBundleInappRewardXml.Descendants ("product").Where (
				products => (int) products.Attribute ("id") == 17).First ();
			
			string price  = GameDataManager.InAppLocalizationPrice(xnlist.Attribute(skuAttributeName).Value, xnlist.Attribute ("price").Value);
			
			transform.FindChild("GoldenSpin/spin-top-part/btn-spin/txt_Price").GetComponent<TextMesh>().text = price;
		}
		
		if(int.Parse (GameDataManager.GetGameDataField("DiamondSpin_Status")) ==0 )
		{
			XElement xnlist = BoostBundleInappRewardXml.Descendants ("product").Where (
				products => (int) products.Attribute ("id") == 18).First ();
			
			string price = GameDataManager.InAppLocalizationPrice(xnlist.Attribute(skuAttributeName).Value, xnlist.Attribute ("price").Value);

			transform.FindChild("DiamondSpin/spin-top-part/btn-spin/txt_Price").GetComponent<TextMesh>().text = price;
		}		

		yield return new WaitForSeconds (0.5f);

		Resources.UnloadUnusedAssets ();
		
		GC.Collect(0);
	}

	/// <summary>
	/// Prepares the screen each time it is shown: a curtain over a locked wooden wheel, background
	/// music, touch subscriptions and the wheel to show. The order at the end matters, because
	/// SetSpinWheel sets spinParentName for SetPriorities, and VideoAdOutput then replaces
	/// ExpectedOutPutPowers and ResultPower with its own table.
	/// </summary>
	void OnEnable()
	{
		// While the wooden wheel is still locked, up to level 13 the curtain covers it and the
		// selector buttons are hidden. From level 14 the curtain's s_Curtain script is enabled and
		// the buttons are left as they were.
		if(Constants.CURRENT_LEVEL <= 13 && int.Parse (GameDataManager.GetGameDataField ("WoodenSpin_Status")) == 0)
		{
			GameObject curtainGmj = UIManager.UIinstance.SpawnObjectFromResource("UIPrefabs","CurtainsRoot");

			Transform curtainTransform = curtainGmj.transform;

			curtainTransform.parent = transform;

			SpinButtonRoot.gameObject.SetActive(false);
		}
		else if(int.Parse (GameDataManager.GetGameDataField ("WoodenSpin_Status")) == 0 && Constants.CURRENT_LEVEL >= 14)
		{
			GameObject curtainGmj = UIManager.UIinstance.SpawnObjectFromResource("UIPrefabs","CurtainsRoot");

			Transform curtainTransform = curtainGmj.transform;

			curtainTransform.GetComponent<s_Curtain>().enabled = true;

			curtainTransform.parent = transform;
		}
		else
		{
			SpinButtonRoot.gameObject.SetActive(true);
		}

		if(Constants.MUSIC_STATUS== 0)
		{
			Camera.main.audio.clip = a_spinbg;
			Camera.main.audio.Play();
		}

		
		// Mouse and touch go to the same handler. OnDisable removes both, which works because
		// delegates with the same target and method compare equal.
		Gesture.onMouse1DownE += new Gesture.Mouse1DownHandler(this.onMouse1DownE);
		Gesture.onTouchDownE += new Gesture.TouchDownHandler(this.onMouse1DownE);
		
		if(Constants.CURRENT_LEVEL < 14)
		{
			TotalAvailableSpin = 0;
		}

		// Up to level 16 the wooden wheel is shown first, whatever was saved.
		if(Constants.CURRENT_LEVEL <= 16)
		{
			PlayerPrefs.SetString("LastUsedSpin","WoodenSpin");
		}
		
		SpinnigWheel = transform.FindChild(PlayerPrefs.GetString("LastUsedSpin","WoodenSpin")+"/SpinWheel");

		// A y of 0.3 is the resting height, the same one ChangeSpinWheel tweens a new wheel to.
		SpinnigWheel.parent.localPosition =  new Vector3(SpinnigWheel.parent.localPosition.x,0.3f,SpinnigWheel.parent.localPosition.z);

		SpinnigWheel.parent.gameObject.SetActive(true);
		

		SetSpinWheel();

		//staring variables we need
		SetPriorities();

		VideoAdOutput();
	}

	private void OnDisable()
	{
		Gesture.onMouse1DownE -= new Gesture.Mouse1DownHandler(this.onMouse1DownE);
		Gesture.onTouchDownE -= new Gesture.TouchDownHandler(this.onMouse1DownE);

		// Main music returns only when the screen is left by the back button or Escape.
		if(isBackButtonPressed && Constants.MUSIC_STATUS == 0)
		{
			Camera.main.audio.clip = a_mainbg;
			Camera.main.audio.Play();
		}

		// Saves the last picked wheel so the next OnEnable shows it, unless the level forces the
		// wooden one.
		PlayerPrefs.SetString("LastUsedSpin",selectedSpin);
	}

	/// <summary>
	/// Turns off the collider so raycasts in onMouse1DownE cannot hit Lets Rock, and grays the
	/// button to half color and alpha.
	/// </summary>
	public void DisableLetsRock()
	{
		btnLetsRock.collider.enabled = false;
		
		btnLetsRock.FindChild("btn-leftpart").GetComponent<tk2dSprite>().color = new Color(0.5f,0.5f,0.5f,0.5f);	
		
		btnLetsRock.FindChild("txt-letsrock").GetComponent<TextMesh>().color = new Color(0.5f,0.5f,0.5f,0.5f);	
	}
	
	public void EnableLetsRock()
	{
		btnLetsRock.collider.enabled = true;
		
		btnLetsRock.FindChild("btn-leftpart").GetComponent<tk2dSprite>().color = new Color(1.0f,1.0f,1.0f,1f);	
		
		btnLetsRock.FindChild("txt-letsrock").GetComponent<TextMesh>().color = new Color(1.0f,1.0f,1.0f,1f);	
	}

	/// <summary>
	/// Binds the fields to the wheel now shown and refreshes its UI, so it must run after
	/// SpinnigWheel changes. It marks the wheel's selector button as selected, caches the spin
	/// button, glow shader and count label, and shows the count. It also starts the glow if a
	/// general spin is left and allows taps again.
	/// </summary>
	private void SetSpinWheel()
	{
		spinParentName = SpinnigWheel.parent.name;
		
		currentButton = SpinButtonRoot.FindChild("btn-"+spinParentName).GetComponent<tk2dSprite>();
		currentButton.spriteId = currentButton.GetSpriteIdByName(spinParentName + "-selected");
		
		selectedSpin = spinParentName;
		
		btnSpin = SpinnigWheel.parent.FindChild("spin-top-part/btn-spin");
		
		// Saved before GlowAnimation swaps in the additive shader, so AddAngulerDrag can put this
		// one back.
		defaultShader = btnSpin.FindChild("btn-glow").renderer.material.shader;
		
		txtAvailableSpin = btnSpin.FindChild("txt_AvailableSpin").GetComponent<TextMesh>();
		
		UpdateAvailbleSpin();

		// The count label replaces the price once the wheel is unlocked. A bonus golden or diamond
		// spin also shows it, whichever wheel is shown.
		if(int.Parse (GameDataManager.GetGameDataField (selectedSpin + "_Status")) == 1 || TotalGoldenSpin >0 || TotalDiamondSpin > 0)
		{
			btnSpin.FindChild("txt_AvailableSpin").gameObject.SetActive(true);
			btnSpin.FindChild("txt_Price").gameObject.SetActive(false);
		}
		
		if(TotalAvailableSpin > 0)
		{
			StartCoroutine("GlowAnimation");
		}
		
		isSpinAvailable = true;
		//---Wooden Spin---//

		if(SpinnigWheel.parent.name == "WoodenSpin")
		{
			
			// Each wheel dims every arrow it carries whose status is 0 to half alpha and shows
			// that arrow's lock icon.
			if(GameDataManager.GetArrowStatus("BounceArrow") == 0)
			{
				SpinnigWheel.FindChild("BounceArrow").GetComponent<tk2dSprite>().color = new Color(1f,1f,1f,0.5f);
				
				SpinnigWheel.FindChild("BounceArrow/icon-lock").gameObject.SetActive(true);
			}
			if(GameDataManager.GetArrowStatus("TapArrow") == 0)
			{
				SpinnigWheel.FindChild("TapArrow").GetComponent<tk2dSprite>().color = new Color(1f,1f,1f,0.5f);
				
				SpinnigWheel.FindChild("TapArrow/icon-lock").gameObject.SetActive(true);
			}

		}
		//---Silver Spin---//
		else if(SpinnigWheel.parent.name == "SilverSpin")
		{			
			if(GameDataManager.GetArrowStatus("PoisonArrow") == 0)
			{
				SpinnigWheel.FindChild("PoisonArrow").GetComponent<tk2dSprite>().color = new Color(1f,1f,1f,0.5f);
				
				SpinnigWheel.FindChild("PoisonArrow/icon-lock").gameObject.SetActive(true);
			}
			if(GameDataManager.GetArrowStatus("Trajectory") == 0)
			{
				SpinnigWheel.FindChild("Trajectory").GetComponent<tk2dSprite>().color = new Color(1f,1f,1f,0.5f);
				
				SpinnigWheel.FindChild("Trajectory/icon-lock").gameObject.SetActive(true);
			}
		}
		//---Golden Spin---//
		else if(SpinnigWheel.parent.name == "GoldenSpin")
		{
			if(GameDataManager.GetArrowStatus("PoisonArrow") == 0)
			{
				SpinnigWheel.FindChild("PoisonArrow").GetComponent<tk2dSprite>().color = new Color(1f,1f,1f,0.5f);
				
				SpinnigWheel.FindChild("PoisonArrow/icon-lock").gameObject.SetActive(true);
			}
			if(GameDataManager.GetArrowStatus("Trajectory") == 0)
			{
				SpinnigWheel.FindChild("Trajectory").GetComponent<tk2dSprite>().color = new Color(1f,1f,1f,0.5f);
				
				SpinnigWheel.FindChild("Trajectory/icon-lock").gameObject.SetActive(true);
			}		
			if(GameDataManager.GetArrowStatus("LaserArrow") == 0)
			{
				SpinnigWheel.FindChild("LaserArrow").GetComponent<tk2dSprite>().color = new Color(1f,1f,1f,0.5f);
				
				SpinnigWheel.FindChild("LaserArrow/icon-lock").gameObject.SetActive(true);
			}
			if(GameDataManager.GetArrowStatus("HomingMissile") == 0)
			{
				SpinnigWheel.FindChild("HomingMissile").GetComponent<tk2dSprite>().color = new Color(1f,1f,1f,0.5f);
				
				SpinnigWheel.FindChild("HomingMissile/icon-lock").gameObject.SetActive(true);
			}
		}
		//---Diamond Spin---///
		else if(SpinnigWheel.parent.name == "DiamondSpin")
		{
			// A diamond bundle is locked together with the arrows it gives: Bundle2 with
			// PoisonArrow or Trajectory, Bundle1 with LaserArrow. These match the rewards
			// AddAngulerDrag records for them.
			if(GameDataManager.GetArrowStatus("PoisonArrow") == 0)
			{
				SpinnigWheel.FindChild("PoisonArrow").GetComponent<tk2dSprite>().color = new Color(1f,1f,1f,0.5f);
				
				SpinnigWheel.FindChild("PoisonArrow/icon-lock").gameObject.SetActive(true);
				
				SpinnigWheel.FindChild("Bundle2").GetComponent<tk2dSprite>().color = new Color(1f,1f,1f,0.5f);
				
				SpinnigWheel.FindChild("Bundle2/icon-lock").gameObject.SetActive(true);
			}
			if(GameDataManager.GetArrowStatus("Trajectory") == 0)
			{
				SpinnigWheel.FindChild("Trajectory").GetComponent<tk2dSprite>().color = new Color(1f,1f,1f,0.5f);
				
				SpinnigWheel.FindChild("Trajectory/icon-lock").gameObject.SetActive(true);
				
				SpinnigWheel.FindChild("Bundle2").GetComponent<tk2dSprite>().color = new Color(1f,1f,1f,0.5f);
				
				SpinnigWheel.FindChild("Bundle2/icon-lock").gameObject.SetActive(true);
			}		
			if(GameDataManager.GetArrowStatus("LaserArrow") == 0)
			{
				SpinnigWheel.FindChild("LaserArrow").GetComponent<tk2dSprite>().color = new Color(1f,1f,1f,0.5f);
				
				SpinnigWheel.FindChild("LaserArrow/icon-lock").gameObject.SetActive(true);
				
				SpinnigWheel.FindChild("Bundle1").GetComponent<tk2dSprite>().color = new Color(1f,1f,1f,0.5f);
				
				SpinnigWheel.FindChild("Bundle1/icon-lock").gameObject.SetActive(true);
			}
			if(GameDataManager.GetArrowStatus("HomingMissile") == 0)
			{
				SpinnigWheel.FindChild("HomingMissile").GetComponent<tk2dSprite>().color = new Color(1f,1f,1f,0.5f);
				
				SpinnigWheel.FindChild("HomingMissile/icon-lock").gameObject.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Example: 1 general spin and 2 silver bonus spins on the silver wheel show "3". A wheel name
	/// not listed here leaves the text unchanged.
	/// </summary>
	private void UpdateAvailbleSpin()
	{
		if(selectedSpin == "WoodenSpin")
			txtAvailableSpin.text	= (TotalAvailableSpin + TotalWoodSpin).ToString();
		else if(selectedSpin == "SilverSpin")
			txtAvailableSpin.text	= (TotalAvailableSpin + TotalSilverSpin).ToString();
		else if(selectedSpin == "GoldenSpin")
			txtAvailableSpin.text	= (TotalAvailableSpin + TotalGoldenSpin).ToString();
		else if(selectedSpin == "DiamondSpin")
			txtAvailableSpin.text	= (TotalAvailableSpin + TotalDiamondSpin).ToString();

	}

	/// <summary>
	/// Fades the glow by 0.1 alpha every 0.05 s, so one fade from 1 to 0 takes about ten steps, or
	/// 0.5 s. It then restarts itself by name, and the final alpha sets the next direction, so it
	/// alternates out and in until UseSpin stops it. Starting it by name is what lets
	/// StopCoroutine("GlowAnimation") reach it.
	/// </summary>
	private IEnumerator GlowAnimation()
	{
		tk2dSprite btnSpinGlow = btnSpin.FindChild("btn-glow").GetComponent<tk2dSprite>();

		// The additive shader is used while pulsing; AddAngulerDrag restores defaultShader.
		btnSpinGlow.renderer.material.shader = UIManager.UIinstance.additiveVertexColor;  
		
		float alpha = btnSpinGlow.color.a;
		
		if(alpha > 0)
		{
			while(alpha > 0)
			{
				alpha -= 0.1f;
				btnSpinGlow.color = new Color(1f,1f,1f,alpha);
				yield return new WaitForSeconds(0.05f);
			}
		}
		else
		{
			while(alpha < 1f)
			{
				alpha += 0.1f;
				btnSpinGlow.color = new Color(1f,1f,1f,alpha);
				yield return new WaitForSeconds(0.05f);
			}
		}
		
		StopCoroutine("GlowAnimation");
		StartCoroutine("GlowAnimation");
	}

	/// <summary>
	/// Raycasts the tap from the UI camera for up to 20 units and acts on the object hit: the back
	/// button, a wheel selector under SpinButtonRoot, the spin button or Lets Rock. Every branch
	/// needs UIManager.isTouchAvailable, and the selector and spin branches also need
	/// isSpinAvailable.
	/// </summary>
	void onMouse1DownE(Vector2 pos)
	{
		Ray ray = UIManager.UIinstance.UICamera.ScreenPointToRay(pos);
		RaycastHit hit;

		if(Physics.Raycast(ray.origin,ray.direction,out hit,20f))
		{
			if(hit.transform.name == "btn-boostback")
			{					
				if(UIManager.isTouchAvailable)
				{
					isBackButtonPressed = true;
					// Touch is blocked briefly and the close waits 0.3 s, so the click sound plays
					// first.
					UIManager.UIinstance.DisableButtonTouch (0.25f);
					
					UIManager.UIinstance.OnBtnClickSound(hit.transform.gameObject,true,true);
					
					Invoke ("closePopUp",0.3f);
				}	

			}
			else if(hit.transform.parent.name == "SpinButtonRoot" && isSpinAvailable == true && UIManager.isTouchAvailable)
			{
				UIManager.UIinstance.DisableButtonTouch (0.25f);
				
				// This local is the tapped button. The field of the same name still holds the
				// previous button, which ChangeSpinWheel resets to its unselected sprite.
				tk2dSprite currentButton = hit.transform.GetComponent<tk2dSprite>();
				
				UIManager.UIinstance.OnBtnClickSound(hit.transform.gameObject,true);
				
				// Values 1 to 4 stand for wooden, silver, golden and diamond; they are passed to
				// the Slot object so it highlights the same wheel.
				int selectedIndex = 1;
				
				if(hit.transform.name == "btn-WoodenSpin")
				{
					selectedIndex = 1;
					selectedSpin = "WoodenSpin";
					currentButton.spriteId = currentButton.GetSpriteIdByName(selectedSpin + "-selected");
				}
				else if(hit.transform.name == "btn-SilverSpin")
				{
					selectedIndex = 2;
					selectedSpin = "SilverSpin";
					currentButton.spriteId = currentButton.GetSpriteIdByName(selectedSpin + "-selected");
				}
				else if(hit.transform.name == "btn-GoldenSpin")
				{
					selectedIndex = 3;
					selectedSpin = "GoldenSpin";
					currentButton.spriteId = currentButton.GetSpriteIdByName(selectedSpin + "-selected");
				}
				else if(hit.transform.name == "btn-DiamondSpin")
				{
					selectedIndex = 4;
					selectedSpin = "DiamondSpin";
					currentButton.spriteId = currentButton.GetSpriteIdByName(selectedSpin + "-selected");
				}
				// Tapping the wheel already shown only changes its sprite and plays the sound.
				if(spinParentName!=selectedSpin)
				{	
					PlayerPrefs.SetString("LastUsedSpin",selectedSpin);

					if(transform.root.FindChild("ExtraScreens/Slot").gameObject.activeSelf)
					{
						transform.root.FindChild("ExtraScreens/Slot").GetComponent<s_slotSelection>().Set_HighlightPart(transform,selectedSpin,selectedIndex);
					}
					isSmallSlotTap = false;

					UIManager.FLURRYHELPER("Spin_Promotion","1_Spin_Action_Normal","Click_Spin_"+selectedSpin);

					if(PlayerPrefs.GetInt("Slot_Visited",0) == 0)
					{
						PlayerPrefs.SetInt("Slot_Visited",1);
						GameDataManager.SetGameDataField("Slot_Visited","1");
					}

					// Blocks further taps until ChangeSpinWheel reaches SetSpinWheel.
					isSpinAvailable = false;
					StartCoroutine("ChangeSpinWheel");
				}
					
			}
			else if(hit.transform.name == "btn-spin" && isSpinAvailable == true  && UIManager.isTouchAvailable)
			{	
				// Set only when a spin is actually consumed; unlocking or buying a wheel uses no
				// spin in this tap.
				bool isUsed = false;

				UIManager.UIinstance.OnBtnClickSound(hit.transform.gameObject,true);
				UIManager.UIinstance.DisableButtonTouch (0.5f);
				
				switch (selectedSpin) 
				{
				// Bonus spins of the wheel are used before general ones. With neither left, the
				// tap does nothing.
				case "WoodenSpin":
					if(TotalWoodSpin > 0)
					{
						TotalWoodSpin--;
						isUsed = true;
					}
					else if(TotalAvailableSpin > 0)
					{
						TotalAvailableSpin--;
						isUsed = true;
					}
					break;
				case "SilverSpin":
					// A locked silver wheel is bought for 20 gold, and with less gold the shop
					// opens instead.
					if(int.Parse (GameDataManager.GetGameDataField (selectedSpin + "_Status")) == 1)
					{
						if(TotalSilverSpin > 0)
						{
							TotalSilverSpin--;
							isUsed = true;
						}
						else if(TotalAvailableSpin > 0)
						{
							TotalAvailableSpin--;
							isUsed = true;
						}
					}
					else if(Constants.gold >= 20)
					{
						Constants.gold -= 20;
						UIManager.UIinstance.UpdateGameCurrencyFromConstans(0,0);

						UnlockSpin();
					}
					else
					{
						UIManager.UIinstance.OpenShopScreen(1);
					}
					break;
				case "GoldenSpin":
					// A bonus golden spin can be used even while the wheel is locked. Once it is
					// used, its count badge is hidden on both the selector and the Slot object.
					if(int.Parse (GameDataManager.GetGameDataField (selectedSpin + "_Status")) == 1 || TotalGoldenSpin > 0)
					{
						if(TotalGoldenSpin > 0)
						{
							TotalGoldenSpin--;
							isUsed = true;

							SpinButtonRoot.FindChild("btn-GoldenSpin/count-bg").gameObject.SetActive(false);
							transform.root.FindChild("ExtraScreens/Slot/btn-slotGoldenSpin/count-bg").gameObject.SetActive(false);
						}
						else if(TotalAvailableSpin > 0)
						{
							TotalAvailableSpin--;
							isUsed = true;
						}
					}
					else
					{
						if (isSmallSlotTap)
							UIManager.FLURRYHELPER("Spin_Promotion","7_Spin_Promotion","Click_" + selectedSpin + "_InApp");

						// The purchase goes through PurchaseProduct, whose success callback
						// unlocks the wheel.
						string sku = "com.example.app.slot01";
						PurchaseProduct(sku, 3.99f);

					}
					break;
				case "DiamondSpin":
					if(int.Parse (GameDataManager.GetGameDataField (selectedSpin + "_Status")) == 1|| TotalDiamondSpin > 0)
					{
						if(TotalDiamondSpin > 0)
						{
							TotalDiamondSpin--;
							isUsed = true;

							SpinButtonRoot.FindChild("btn-DiamondSpin/count-bg").gameObject.SetActive(false);
							transform.root.FindChild("ExtraScreens/Slot/btn-slotDiamondSpin/count-bg").gameObject.SetActive(false);
						}
						else if(TotalAvailableSpin > 0)
						{
							TotalAvailableSpin--;
							isUsed = true;
						}
					}
					else
					{
						string sku = "com.example.app.slot02";
						PurchaseProduct(sku, 6.99f);					
					}
					break;
				}
				
				// UseSpin starts the spin; isSpinAvailable stays false until the wheel stops in
				// AddAngulerDrag.
				if(isUsed)
				{
					UIManager.FLURRYHELPER("Spin_Promotion","1_Spin_Action_Normal","Use_Spin_"+selectedSpin);

					isSpinAvailable = false;
					UseSpin(hit.transform);
				}
			}
			else if(hit.transform.name == "btn-letsrock" && UIManager.isTouchAvailable)
			{
				UIManager.UIinstance.OnBtnClickSound(hit.transform.gameObject,true,true);
				
				UIManager.UIinstance.DisableButtonTouch (0.25f);
				
				Invoke("OnletsRockBtn",0.3F);
			}
		}
	}


	/// <summary>
	/// Starts the level when energy is left; otherwise it steps through the FreeEnergyReloaded
	/// field. Step 0 shows a free reload popup and sets 1. Step 1 with Facebook enabled, internet
	/// and no first login shows the Facebook offer and sets 2. Step 1 or 2 with internet sets 3 and
	/// opens a sign-in or want-more offer, and anything else makes sure the step is 3 and opens the
	/// want-more offer.
	/// </summary>
	private void OnletsRockBtn()
	{
		if(Constants.energy > 0)
		{
			if(Constants.CURRENT_LEVEL >= 13 )
			{
				// The energy timer starts only when energy is full before this spend; at
				// FULL_ENERGY the timer starts and energy drops by one. Below level 13 no energy
				// is spent.
				if(Constants.energy >= Constants.FULL_ENERGY)
				{
					UIManager.UIinstance.gameObject.GetComponent<s_Energy>().StartTimer();
				}
				
				Constants.energy --;
			}

			startLevel();
		}
		else 
		{
			if(int.Parse (GameDataManager.GetGameDataField ("FreeEnergyReloaded")) == 0)
			{
				GameDataManager.SetGameDataField("FreeEnergyReloaded","1");
				CloudDataController.UpdateCloud_Gamedata("FreeEnergyReloaded", "1");

				PlayerPrefs.SetInt("isFreeEnergyReloaded", 1);

				GameObject EnergyReloadedPopup = UIManager.UIinstance.SpawnObjectFromResource("UIPrefabs","FreeEnergyReloaded");
				
				UIManager.UIinstance.Push(EnergyReloadedPopup);
			}
			else if(Constants.EnableFacebook && int.Parse (GameDataManager.GetGameDataField ("FreeEnergyReloaded")) == 1 && UIManager.UIinstance.isInternetAvailable() && int.Parse(GameDataManager.GetGameDataField ("FBFirstLogin")) == 0)
			{
				PlayerPrefs.SetInt("isFreeEnergyReloaded", 2);

				CloudDataController.UpdateCloud_Gamedata("FreeEnergyReloaded", "2");
				GameDataManager.SetGameDataField("FreeEnergyReloaded","2");

				GameObject FacebookFreeEnergy =  UIManager.UIinstance.SpawnObjectFromResource("UIPrefabs/FacebookDialog","FBFreeEnergyScreen");
								
				UIManager.UIinstance.Push(FacebookFreeEnergy);
			}			
			else if(int.Parse (GameDataManager.GetGameDataField ("FreeEnergyReloaded")) <= 2 && UIManager.UIinstance.isInternetAvailable())
			{
				PlayerPrefs.SetInt("isFreeEnergyReloaded", 3);

				CloudDataController.UpdateCloud_Gamedata("FreeEnergyReloaded", "3");
				GameDataManager.SetGameDataField("FreeEnergyReloaded","3");

				// On google or samsung builds outside test mode, a signed-out player is sent down
				// the sign-in path first.
				if((Constants.MarketPlace == "google" || Constants.MarketPlace == "samsung") && !Constants.GoogleTestMode)
				{
					if (!GooglePlayGameServices.google_instance.IsuserSignedIn())
					{
						Invoke("OnBtnGoogleFreeEnergy",0.2F);
					}else
					{
						Invoke("OnBtnWantMoreEnergy",0.2F);
					}
				}
				else
				{
					Invoke ("OnBtnWantMoreEnergy",0.2F);
				}	
			}
			#region OLD_FREE_ENERGY
			else
			{
				// Reached at step 3 or above, or at step 1 or 2 without internet.
				if(PlayerPrefs.GetInt("isFreeEnergyReloaded",0) < 3)
				{
					PlayerPrefs.SetInt("isFreeEnergyReloaded", 3);
					
					GameDataManager.SetGameDataField("FreeEnergyReloaded","3");

					CloudDataController.UpdateCloud_Gamedata("FreeEnergyReloaded", "3");

				}
				
				OnBtnWantMoreEnergy();
	  		}
			#endregion
		}
	}

	// The free energy offered for signing in to the game services (called while the player is not
	// signed in): no sign-in is made, so no energy is given and the want-more-energy offer follows.
	private void OnBtnGoogleFreeEnergy()
	{
		Debug.Log("SpinManager: free energy for signing in: not signed in, no energy given");
		OnBtnWantMoreEnergy();
	}

	// The want-more-energy offer (with a video when one is available), over the current screen.
	private void OnBtnWantMoreEnergy()
	{
				// Chooses the plain or the video prefab. With Facebook enabled a saved flag
				// decides; on google or ios builds the video prefab is used only when a video is
				// ready, energy is 0 and there is internet.
				GameObject wantMoreEnergy = null;

                if (Constants.EnableFacebook)
                {
                    if (PlayerPrefs.GetInt("GetFreeEnergyVideoAvaiable", 0) == 0)
                        wantMoreEnergy = UIManager.UIinstance.SpawnObjectFromResource("UIPrefabs", "WantMoreEnergy");
                    else
                        wantMoreEnergy = UIManager.UIinstance.SpawnObjectFromResource("UIPrefabs", "WantMoreEnergy_video");
                }
                else if (Constants.MarketPlace == "google" || Constants.MarketPlace == "ios")
                {
                    if (SuperSonicController.Instance.IsVideoAvailable(true) && Constants.energy == 0 && UIManager.UIinstance.isInternetAvailable())
                    {
                        wantMoreEnergy = UIManager.UIinstance.SpawnObjectFromResource("UIPrefabs", "WantMoreEnergy_video");
                    }
                    else
                    {
                        wantMoreEnergy = UIManager.UIinstance.SpawnObjectFromResource("UIPrefabs", "WantMoreEnergy");
                    }
                }
                else
                {
                    wantMoreEnergy = UIManager.UIinstance.SpawnObjectFromResource("UIPrefabs", "WantMoreEnergy");
                }
				// The popup is given the name of the screen on top of the flow stack, which is the
				// screen beneath it.
				wantMoreEnergy.GetComponent<s_WantMoreEnergy>().LastScreenName = UIManager.UIinstance.FlowStack.Peek().name;
				UIManager.UIinstance.Push(wantMoreEnergy);
	}

	/// <summary>
	/// Called from the Slot object to switch wheels, with the same effect as a selector tap, except
	/// that it resets Spin_Level_Tap and sends no analytics event. It ignores the wheel already
	/// shown and does not check isSpinAvailable.
	/// </summary>
	public void SmallSlot_ChangesWheel(string select_Spin)
	{
		if(spinParentName!=select_Spin)
		{	
			GameDataManager.SetGameDataField("Spin_Level_Tap","0");
			
			selectedSpin = select_Spin;
			
			PlayerPrefs.SetString("LastUsedSpin",selectedSpin);

			isSpinAvailable = false;
			
			StartCoroutine("ChangeSpinWheel");
		}
	}

	private void closePopUp()
	{
		UIManager.UIinstance.OnCloseButtonPressed();
	}
	
	/// <summary>
	/// Applies the spin's rewards, updates counters and progress, then spawns the gameplay root and
	/// moves the UI flow forward.
	/// </summary>
	public void startLevel()
	{
		//-----------Rewards from spin ---------- //
		if(rewardType!= string.Empty)
		{
			isGotAnythingSlot = true;

			// Example: "note_100;LaserArrow_1" gives ("note", 100) and ("LaserArrow", 1). In
			// "gold_50;" the empty last entry is skipped by the length check, and an entry without
			// "_" or with a non-numeric amount throws.
			string[] rewards = rewardType.Split(';');
			for(int r=0;r<rewards.Length;r++)
			{
				if(rewards[r].Length > 0)
				{
					GameDataManager.Update_InAppRewardData(rewards[r].Split('_')[0], int.Parse(rewards[r].Split('_')[1]));
				}
			}
		}


		// From level 14 on, counts spins that won something; a Nothing result leaves the counter
		// unchanged.
		if(Constants.CURRENT_LEVEL > 13 && isGotAnythingSlot == true)
		{
			int Spin_Counter = int.Parse (GameDataManager.GetGameDataField("Spin_Counter"));
			Spin_Counter++;
			
			GameDataManager.SetGameDataField("Spin_Counter",Spin_Counter.ToString ());
		}

		// A displayed special-offer count is reset once a level starts.
		if(PlayerPrefs.GetInt("SpecialOffer_Count_Display",0) == 1)
		{
			PlayerPrefs.SetInt("SpecialOffer_Count", 0);
			GameDataManager.SetGameDataField("SpecialOffer_Count", "0");
			
			PlayerPrefs.SetInt("SpecialOffer_Count_Display", 0);
			
		}
		
		//Set Highest Level Unlock Progress
		int LocalHighestLevelUnlock = int.Parse (GameDataManager.GetGameDataField ("highestunlocklevel"));
		// The highest unlocked level only moves up, and it is stored both locally and in the
		// cloud.
		if(Constants.CURRENT_LEVEL > LocalHighestLevelUnlock)
		{
			GameDataManager.SetGameDataField("highestunlocklevel",Constants.CURRENT_LEVEL.ToString ());
			CloudDataController.UpdateCloud_Gamedata("highestunlocklevel", Constants.CURRENT_LEVEL.ToString());
		}
		
		//-----------------------------------------//
		UIManager.UIinstance.SpawnObjectFromResource("Prefabs","GamePlayRootObject");
		//UI Navigation######
		UIManager.UIinstance.OnNextButtonPressed();
		UIManager.UIinstance.FlowStackScreen.Pop();
		//UI Navigation######
	}


	/// <summary>
	/// The caller has already lowered a spin count, so the label is refreshed before the spin
	/// starts and the glow pulse stops.
	/// </summary>
	private void UseSpin(Transform hit)
	{
		UpdateAvailbleSpin();
		
		Spin();
		
		StopCoroutine("GlowAnimation");
	}

	/// <summary>
	/// Swaps wheels over 2 s: the old wheel turns 720° backwards while dropping to y -7 and is then
	/// hidden, and the new wheel turns 720° while rising to y 0.3. SetSpinWheel runs at once rather
	/// than after the rise, so taps return early. Weights are not loaded here; Spin loads them for
	/// the wheel shown.
	/// </summary>
	private IEnumerator ChangeSpinWheel()
	{
		// spinParentName still names the old wheel here, so its button gets its unselected sprite
		// back.
		currentButton.spriteId = currentButton.GetSpriteIdByName(spinParentName);
		if(CurrentObject != string.Empty)
		{
			SpinnigWheel.FindChild(CurrentObject).FindChild("selected").gameObject.SetActive(false);
			SpinnigWheel.FindChild(CurrentObject).FindChild("txtcount").GetComponent<TextMesh>().color = defaultColor;
			
			CurrentObject = string.Empty;
		}
		
		iTween.RotateAdd(SpinnigWheel.gameObject, iTween.Hash("z" , -720, "time", 2f, "easetype", "linear"));
		
		iTween.MoveTo(SpinnigWheel.parent.gameObject, iTween.Hash("y" , -7, "time", 2f, "easetype", "linear"));
		
		yield return new WaitForSeconds(2f);
		SpinnigWheel.parent.gameObject.SetActive(false);
		
		SpinnigWheel = transform.FindChild(selectedSpin).FindChild("SpinWheel");
		SpinnigWheel.parent.gameObject.SetActive(true);
		
		iTween.RotateAdd(SpinnigWheel.gameObject, iTween.Hash("z" , 720, "time", 2f, "easetype", "linear"));
		
		iTween.MoveTo(SpinnigWheel.parent.gameObject, iTween.Hash("y" , 0.3f, "time", 2f, "easetype", "linear"));
		
		SetSpinWheel();
	}
	
	
	//-------------State Transition-----------
	private void Spin()
	{		
		// Clears the previous result's highlight and label tint before a new draw.
		if(CurrentObject != string.Empty)
		{
			SpinnigWheel.FindChild(CurrentObject).FindChild("selected").gameObject.SetActive(false);
			SpinnigWheel.FindChild(CurrentObject).FindChild("txtcount").GetComponent<TextMesh>().color = defaultColor;
			
			CurrentObject = string.Empty;
		}

	    // Must run before AddAngulerDrag, because it sets fixRotation, the segment list and
	    // ResultPower for the wheel shown, replacing what VideoAdOutput left. ReadDailySpinData
	    // sets ResultPower before its first yield, so the value is ready when StartCoroutine
	    // returns.
	    SetPriorities();
		StartCoroutine(AddAngulerDrag());
		
	}

	/// <summary>
	/// Loads the segment layout and weights of the wheel named in spinParentName. A name not listed
	/// here leaves the previous values in place.
	/// </summary>
	private void SetPriorities()
	{			
		if(spinParentName == "WoodenSpin")
		{
			fixRotation = 45f;
			        
			ExpectedOutPutPowers = new List<string>(){"TapArrow","Nothing1","NormalArrow","Nothing2","TrippleShotArrow","BounceArrow","FreeSpin","Nothing3"};

			// Each weight string holds segment-count pairs that add up to 100 entries. For the
			// first two wooden spins segment 3 gets 15 of the 100 entries, and afterwards it gets
			// 30.
			if(freeSpinCount < 2)
				StartCoroutine(ReadDailySpinData("1-7/2-15/3-15/4-14/5-14/6-7/7-14/8-14"));
			else
				StartCoroutine(ReadDailySpinData("1-10/2-5/3-30/4-5/5-25/6-15/7-5/8-5"));
			
		}
		//---Silver Spin---//
		else if(spinParentName == "SilverSpin")
		{		
			fixRotation = 60f;

			ExpectedOutPutPowers = new List<string>(){"PoisonArrow","Trajectory","Nothing","Bucks","FreeSilverSpin","FreeGoldenSpin"};

			StartCoroutine(ReadDailySpinData("1-18/2-18/3-18/4-14/5-18/6-14"));
			
		}
		//---Golden Spin---//	
		else if(spinParentName == "GoldenSpin")
		{
			fixRotation = 45f;

			ExpectedOutPutPowers = new List<string>(){"HomingMissile","FreeDiamondSpin","Bucks1","Trajectory","Gold","LaserArrow","PoisonArrow","Bucks2"};

			StartCoroutine(ReadDailySpinData("1-12/2-13/3-12/4-13/5-12/6-13/7-13/8-12"));

		}
		//---Diamond Spin---//
		else if(spinParentName == "DiamondSpin")
		{
			fixRotation = 36f;

			ExpectedOutPutPowers = new List<string>(){"PoisonArrow","HomingMissile","Trajectory","Bundle1","Bucks1","Gold1","LaserArrow","Gold2","Bucks2","Bundle2"};

			StartCoroutine(ReadDailySpinData("1-10/2-10/3-10/4-10/5-10/6-10/7-10/8-10/9-10/10-10"));
			
			
		}
	}
	
	/// <summary>
	/// Draws from its own eight-entry table and activates the matching child of PowerContainer;
	/// ResultPower 5, for example, activates TrippleShotArrow. It relies on ReadDailySpinData
	/// setting ResultPower before StartCoroutine returns.
	/// </summary>
	private void VideoAdOutput()
	{
		ExpectedOutPutPowers = new List<string>(){"PoisonArrow","HomingMissile","Trajectory","TapArrow","TrippleShotArrow","LaserArrow","BounceArrow","NormalArrow"};
		
		StartCoroutine(ReadDailySpinData("1-10/2-10/3-10/4-10/5-20/6-10/7-10/8-20"));	
		
		PowerContainer.FindChild(ExpectedOutPutPowers[ResultPower-1]).gameObject.SetActive(true);
	}

	/// <summary>
	/// Expands the "segment-count" pairs into a list, so "1-2/2-3" gives [1,1,2,2,2], then shuffles
	/// it and draws ResultPower from it. Levels 14, 15 and 19 always get segment 5, which is
	/// TrippleShotArrow on the wooden wheel. The list is cleared after 0.05 s, and a pair without
	/// "-" or with a non-numeric part throws.
	/// </summary>
	public IEnumerator ReadDailySpinData(string SpinData)
    {
		if(DailySpinPower_lst!=null)
		{
			DailySpinPower_lst.Clear();
		}
		else
		{
                DailySpinPower_lst = new List<int>();    
		}

        string[] Data = SpinData.Split('/');

        for (int i = 0; i < Data.Length; i++)
        {
	        string[] pair = Data[i].Split('-');

            for (int j = 0; j < int.Parse(pair[1]); j++)
            {
	            DailySpinPower_lst.Add(int.Parse(pair[0]));
	        }
	       }
		
		   ShuffleGenericList(DailySpinPower_lst);
		
		   if(Constants.CURRENT_LEVEL == 14 
		   || Constants.CURRENT_LEVEL == 15 
		   || Constants.CURRENT_LEVEL == 19)
	        {
				ResultPower = 5;
			}
			
			else
			ResultPower = DailySpinPower_lst [UnityEngine.Random.Range (0, DailySpinPower_lst.Count - 1)];
		
		yield return new WaitForSeconds(0.05f);
		
        DailySpinPower_lst.Clear();
    }

	/// <summary>
	/// Working from the last position to the first, swaps each position n with a random position
	/// from n to the end, shuffling the list in place. A new System.Random is created on each call.
	/// </summary>
	private void ShuffleGenericList<T>( List<T> list)
	{
		var rng = new System.Random();
		var n = list.Count;
		
		T value;
		while(n>=1)
		{
			n--;
			int j = rng.Next(n,list.Count);
			value = list[j];
			list[j] = list[n];
			list[n] = value;
		}
	}
		

	
	
    /// <summary>
    /// Plays the looping wheel sound, resets the glow and turns the wheel to ResultPower over 2.5
    /// s. It then highlights the winning segment, records and grants its reward, and allows taps
    /// again. The reward or miss clip in PlaySound replaces the looping clip, which stops the wheel
    /// sound.
    /// </summary>
    private IEnumerator AddAngulerDrag()
    {
		// play Sound
		PlaySound(1);
			
		btnSpin.FindChild("btn-glow").GetComponent<tk2dSprite>().color = new Color(1,1,1,1f);
	  	
		btnSpin.FindChild("btn-glow").renderer.material.shader = defaultShader;          

        CurrentObject = ExpectedOutPutPowers[ResultPower - 1];
		
        // The added rotation is -720 plus the target angle minus the current angle, so the wheel
        // ends at (ResultPower-1)*fixRotation after two backward turns. Example: silver wheel,
        // ResultPower 4, current z 100 gives -720 + (180 - 100) = -640, ending at -540, which is
        // the same angle as 180.
        iTween.RotateAdd(SpinnigWheel.gameObject, iTween.Hash("z",-720+((ResultPower-1)*fixRotation-SpinnigWheel.localEulerAngles.z),"time", 2.5f, "easetype", iTween.EaseType.easeInOutCubic));
		// For Flurry Analystics
		PlayerPrefs.SetInt("FlurryFreePowerUsed",0);
		// Cleared before each result and set again below only when an arrow segment wins.
		PlayerPrefs.SetString("FreeArrow",string.Empty);

		yield return new WaitForSeconds(2.5f);
		
		tk2dSprite btnspinsprite = btnSpin.GetComponent<tk2dSprite>();
		btnspinsprite.spriteId = btnspinsprite.GetSpriteIdByName(spinParentName + "-button");
		
		rewardType = string.Empty;
		isGotAnythingSlot = true;

        SpinnigWheel.FindChild(CurrentObject).FindChild("selected").gameObject.SetActive(true);
		
		// Each wheel tints the winning label in its own color, after saving defaultColor so the
		// next clear restores it. Only wooden spins increase freeSpinCount.
		if(selectedSpin == "WoodenSpin")
		{
			freeSpinCount++;
			defaultColor = SpinnigWheel.FindChild(CurrentObject).FindChild("txtcount").GetComponent<TextMesh>().color;
			SpinnigWheel.FindChild(CurrentObject).FindChild("txtcount").GetComponent<TextMesh>().color = new Color(0.31f,0.19f,0.13f);
		}
		else if(selectedSpin == "SilverSpin")
		{
			defaultColor = SpinnigWheel.FindChild(CurrentObject).FindChild("txtcount").GetComponent<TextMesh>().color;
			SpinnigWheel.FindChild(CurrentObject).FindChild("txtcount").GetComponent<TextMesh>().color = new Color(0.22f,0.22f,0.22f);
		}
		else if(selectedSpin == "GoldenSpin")
		{
			defaultColor = SpinnigWheel.FindChild(CurrentObject).FindChild("txtcount").GetComponent<TextMesh>().color;
			SpinnigWheel.FindChild(CurrentObject).FindChild("txtcount").GetComponent<TextMesh>().color = new Color(0.36f,0.26f,0.04f);
		}
		else if(selectedSpin == "DiamondSpin")
		{
			defaultColor = SpinnigWheel.FindChild(CurrentObject).FindChild("txtcount").GetComponent<TextMesh>().color;
			SpinnigWheel.FindChild(CurrentObject).FindChild("txtcount").GetComponent<TextMesh>().color = new Color(0.41f,0.03f,0.03f);
		}
		
		isSpinAvailable = true;

        // Money segments pay the number written on the segment's label: a label of "50" adds 50
        // through the second currency argument and records "note_50;". Gold segments use the first
        // argument and record "gold_".
        if (CurrentObject == "Bucks1" || CurrentObject == "Bucks2" || CurrentObject == "Bucks")
        {
			// play Sound
			PlaySound(2);
			int reward = int.Parse(SpinnigWheel.FindChild(CurrentObject).FindChild("txtcount").GetComponent<TextMesh>().text);
			UIManager.UIinstance.UpdateGameCurrencyFromConstans(0,reward);
			rewardType = "note_"+reward+";";

			Transform particle = UIManager.UIinstance.SpawnObjectFromResource("UIPrefabs","SpinFreePowerParticle").transform;
			particle.gameObject.AddComponent<AutoDestroyScript>().DestoryGameObject(1f);
			particle.parent = SpinnigWheel.FindChild(CurrentObject);
			particle.localPosition = new Vector3(0f,0f,-0.1f);


		}
        else if (CurrentObject == "Gold1" || CurrentObject == "Gold2" || CurrentObject == "Gold")
        {
			// play Sound
			PlaySound(2);
			int reward = int.Parse(SpinnigWheel.FindChild(CurrentObject).FindChild("txtcount").GetComponent<TextMesh>().text);
			UIManager.UIinstance.UpdateGameCurrencyFromConstans(reward,0);
			rewardType = "gold_"+reward+";";

			Transform particle = UIManager.UIinstance.SpawnObjectFromResource("UIPrefabs","SpinFreePowerParticle").transform;
			particle.gameObject.AddComponent<AutoDestroyScript>().DestoryGameObject(1f);
			particle.parent = SpinnigWheel.FindChild(CurrentObject);
			particle.localPosition = new Vector3(0f,0f,-0.1f);
		}
		else if(CurrentObject == "Bundle1")
		{
			// play Sound
			PlaySound(2);
			// Bundle1 pays 100 right away, but its LaserArrow, like both arrows of Bundle2, is
			// granted only by startLevel.
			UIManager.UIinstance.UpdateGameCurrencyFromConstans(0,100);
			rewardType = "note_100;LaserArrow_1";

			Transform particle = UIManager.UIinstance.SpawnObjectFromResource("UIPrefabs","SpinFreePowerParticle").transform;
			particle.gameObject.AddComponent<AutoDestroyScript>().DestoryGameObject(1f);
			particle.parent = SpinnigWheel.FindChild(CurrentObject);
			particle.localPosition = new Vector3(0f,0f,-0.1f);
		}
		else if(CurrentObject == "Bundle2")
		{
			// play Sound
			PlaySound(2);

			rewardType = "Trajectory_1;PoisonArrow_1";

			Transform particle = UIManager.UIinstance.SpawnObjectFromResource("UIPrefabs","SpinFreePowerParticle").transform;
			particle.gameObject.AddComponent<AutoDestroyScript>().DestoryGameObject(1f);
			particle.parent = SpinnigWheel.FindChild(CurrentObject);
			particle.localPosition = new Vector3(0f,0f,-0.1f);
		}
		else if(CurrentObject == "FreeSpin")
		{
			// Each free-spin segment adds a bonus spin: FreeSpin and FreeSilverSpin to the wheel
			// shown, FreeGoldenSpin and FreeDiamondSpin to the golden or diamond wheel, whose
			// count badges are then shown. The glow restarts to point at the spin button.
			PlaySound(2);

			Transform particle = UIManager.UIinstance.SpawnObjectFromResource("UIPrefabs","SpinFreePowerParticle").transform;
			particle.gameObject.AddComponent<AutoDestroyScript>().DestoryGameObject(1f);
			particle.parent = SpinnigWheel.FindChild(CurrentObject);
			particle.localPosition = new Vector3(0f,0f,-0.1f);

			TotalWoodSpin++;
			UpdateAvailbleSpin();
			
			StartCoroutine("GlowAnimation");
		}
		else if(CurrentObject == "FreeSilverSpin")
		{
			// play Sound
			PlaySound(2);

			Transform particle = UIManager.UIinstance.SpawnObjectFromResource("UIPrefabs","SpinFreePowerParticle").transform;
			particle.gameObject.AddComponent<AutoDestroyScript>().DestoryGameObject(1f);
			particle.parent = SpinnigWheel.FindChild(CurrentObject);
			particle.localPosition = new Vector3(0f,0f,-0.1f);

			TotalSilverSpin++;
			UpdateAvailbleSpin();
			
			StartCoroutine("GlowAnimation");
		}
		else if(CurrentObject == "FreeGoldenSpin")
		{
			// play Sound
			PlaySound(2);

			Transform particle = UIManager.UIinstance.SpawnObjectFromResource("UIPrefabs","SpinFreePowerParticle").transform;
			particle.gameObject.AddComponent<AutoDestroyScript>().DestoryGameObject(1f);
			particle.parent = SpinnigWheel.FindChild(CurrentObject);
			particle.localPosition = new Vector3(0f,0f,-0.1f);

			TotalGoldenSpin++;
			
			SpinButtonRoot.FindChild("btn-GoldenSpin/count-bg").gameObject.SetActive(true);
			transform.root.FindChild("ExtraScreens/Slot/btn-slotGoldenSpin/count-bg").gameObject.SetActive(true);

			UpdateAvailbleSpin();
			
			PlayerPrefs.SetInt("FreeSpinGet",3);

			StartCoroutine("GlowAnimation");
		}
		else if(CurrentObject == "FreeDiamondSpin")
		{
			// play Sound
			PlaySound(2);

			Transform particle = UIManager.UIinstance.SpawnObjectFromResource("UIPrefabs","SpinFreePowerParticle").transform;
			particle.gameObject.AddComponent<AutoDestroyScript>().DestoryGameObject(1f);
			particle.parent = SpinnigWheel.FindChild(CurrentObject);
			particle.localPosition = new Vector3(0f,0f,-0.1f);

			TotalDiamondSpin++;
			
			SpinButtonRoot.FindChild("btn-DiamondSpin/count-bg").gameObject.SetActive(true);
			transform.root.FindChild("ExtraScreens/Slot/btn-slotDiamondSpin/count-bg").gameObject.SetActive(true);
			
			UpdateAvailbleSpin();
			
			PlayerPrefs.SetInt("FreeSpinGet",4);
			
			StartCoroutine("GlowAnimation");
		}
        else if (!CurrentObject.Contains("Nothing"))
        {
			// play Sound
			PlaySound(2);

			Transform particle = UIManager.UIinstance.SpawnObjectFromResource("UIPrefabs","SpinFreePowerParticle").transform;
			particle.gameObject.AddComponent<AutoDestroyScript>().DestoryGameObject(1f);
			particle.parent = SpinnigWheel.FindChild(CurrentObject);
			particle.localPosition = new Vector3(0f,0f,-0.1f);

			// Every other segment whose name lacks "Nothing" is an arrow, and its name is saved as
			// FreeArrow.
			PlayerPrefs.SetString("FreeArrow",CurrentObject);

        }
        else
        {
			// play Sound
			isGotAnythingSlot = false;
			// Plays the miss clip, which also replaces the looping wheel clip.
			PlaySound(3);
        }

		
		// Lets Rock is enabled unless a free spin was won; in that case the button keeps its state
		// and the player spins again first.
		if(!CurrentObject.Contains("Free"))
		{
			EnableLetsRock();
		}

		// One-time help on level 15: if no paid wheel is unlocked, every Slot button except the
		// silver one loses its collider. The silver collider moves to z -1, and a help popup is
		// pushed under the Slot object.
		if(GameDataManager.GetGameDataField("ExtraSpinHelp") == "0" &&
		   Constants.CURRENT_LEVEL == 15)
		{
			GameDataManager.SetGameDataField("ExtraSpinHelp","1");
			PlayerPrefs.SetInt("ExtraSpin",1);
			CloudDataController.UpdateCloud_Gamedata("ExtraSpinHelp", "1");

			if(int.Parse(GameDataManager.GetGameDataField("SilverSpin_Status")) == 0 &&
		    int.Parse (GameDataManager.GetGameDataField("GoldenSpin_Status")) == 0 &&
		    int.Parse(GameDataManager.GetGameDataField("DiamondSpin_Status")) == 0)
			{

				Transform Slot = transform.parent.FindChild("ExtraScreens/Slot");

				foreach(Transform button in Slot)
				{
					if(!button.name.Contains("slotSilver") && button.name.Contains("btn-"))
					{
						button.collider.enabled = false;
					}
					else if(button.name.Contains("slotSilver"))
					{
						BoxCollider col = button.GetComponent<BoxCollider>();
						col.center = new Vector3(col.center.x,col.center.y,-1f);
					}
				}


				Transform helpScreen = UIManager.UIinstance.SpawnObjectFromResource("UIPrefabs","ExtraSpinHelpPopup").transform;
				helpScreen.parent = Slot;

				UIManager.UIinstance.Push(helpScreen.gameObject);
			}

		}

	}

	
	/// <summary>
	/// Escape counts as leaving by back, so OnDisable restores the main music.
	/// </summary>
	private void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			isBackButtonPressed = true;
		}
	}

	/// <summary>
	/// Does nothing unless SOUND_STATUS is 0. Clip 1 loops the wheel sound, while 2 and 3 play the
	/// reward or miss sound once.
	/// </summary>
	private void PlaySound(int clipId){

		if(Constants.SOUND_STATUS== 0)
		{
			if(clipId == 1){
				audio.loop = true;
				audio.clip = a_spinwheel;
				audio.Play();}
			else if(clipId == 2){
				audio.loop = false;
				audio.clip = a_reward;
		        audio.Play();}
			else if(clipId == 3){
				audio.loop = false;
				audio.clip = a_rewardmiss;
		        audio.Play();}
		}
	
	}
	
	/// <summary>
	/// Unlocks selectedSpin in local and cloud data and swaps the price label for the count. It
	/// also records an analytics event and a share flag (2 for silver, 3 for golden, 4 for diamond)
	/// and shows a congratulation message.
	/// </summary>
	private void UnlockSpin()
	{
		GameDataManager.SetGameDataField(selectedSpin + "_Status","1");
		CloudDataController.UpdateCloud_Gamedata(selectedSpin + "_Status", "1");
		UpdateAvailbleSpin();
		
		btnSpin.FindChild("txt_AvailableSpin").gameObject.SetActive(true);
		btnSpin.FindChild("txt_Price").gameObject.SetActive(false);

		if(selectedSpin == "SilverSpin")
		{
			if(isSmallSlotTap)
			{
				UIManager.FLURRYHELPER("Spin_Promotion","7_Spin_Promotion","Purchase_" + selectedSpin + "_Gold");
			}
			else
			{
				UIManager.FLURRYHELPER("Spin_Promotion","1_Spin_Action_Normal","Successfully_Purchase_"+selectedSpin);
			}

			PlayerPrefs.SetInt("FBShare_SpinUnlock",2);

			UIManager.UIinstance.ShowMessage(LocaleManager.instance.GetLocaleString("txt_silverspin_unlocked"),"txt_congratulations");
		}
		else
		{
			if(isSmallSlotTap)
			{
				UIManager.FLURRYHELPER("Spin_Promotion","7_Spin_Promotion","Purchase_" + selectedSpin + "_InApp");
			}
			else
			{
				UIManager.FLURRYHELPER("Spin_Promotion","1_Spin_Action_Normal","Successfully_Purchase_"+selectedSpin);
			}

			if(selectedSpin == "GoldenSpin")
				PlayerPrefs.SetInt("FBShare_SpinUnlock",3);
			else
				PlayerPrefs.SetInt("FBShare_SpinUnlock",4);

			UIManager.UIinstance.ShowMessage(LocaleManager.instance.GetLocaleString("common_msg_3"),"txt_congratulations");
		}
	}

	/// <summary>
	/// Buys the sku when online. It shows a loading bar at z -7 and lets the callback remove it; on
	/// success the callback records the price, marks the in-app purchase and unlocks the wheel. A
	/// failed purchase only removes the bar.
	/// </summary>
	private void PurchaseProduct(string sku, float ProductPrice)
	{
		if(UIManager.UIinstance.isInternetAvailable())
		{
			GameObject FBLoadingbar = UIManager.UIinstance.SpawnObjectFromResource("UIPrefabs/FacebookDialog","FBLoadingbar");
			FBLoadingbar.transform.parent = transform.root;
			FBLoadingbar.transform.position = new Vector3(0f,0f,-7f);

			bool isRetryNeeded = true;
			
			InGamePurchaseManager.PurchaseProduct(sku,isRetryNeeded, (bool didSucceded, string productID) =>{
				
				if(FBLoadingbar != null)
				{
					UnityEngine.Object.Destroy(FBLoadingbar);
					FBLoadingbar = null;
				}
		
			if (didSucceded)
			{   
					// Keeps the highest price so far: a 6.99 purchase after a saved 3.99 stores
					// 6.99, and a later 3.99 leaves it unchanged.
					float lastpurchasegot = float.Parse (GameDataManager.GetGameDataField("Last_Purchase_Amount"));
					
					if(ProductPrice > lastpurchasegot)
					{
						GameDataManager.SetGameDataField("Last_Purchase_Amount",ProductPrice.ToString ());
					}

					// The cloud is told only on the first purchase, while the PlayerPrefs flag is
					// set every time.
					if(PlayerPrefs.GetInt("AnyInAppDone",0) == 0)
					{
						GameDataManager.SetGameDataField("AnyInAppDone","1");
						CloudDataController.UpdateCloud_Gamedata("AnyInAppDone","1");
					}

					PlayerPrefs.SetInt("AnyInAppDone",1);

					UnlockSpin();
				}
			});
		}
		else
		{
			UIManager.UIinstance.ShowMessage(LocaleManager.instance.GetLocaleString("common_msg_1"),"txt_note");
		}
	}
}
