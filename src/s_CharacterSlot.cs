/*
 * Drives a two-hero promotional panel. It fills each hero's price tag from the bundled in-app XML,
 * decides which heroes to show and which one is selected, handles taps on the heroes and their
 * price tags, and runs the purchase. Set_Character_Position or Set_Character_Position_SpicalOffer
 * must run first, because they set Mode_Type, the special-offer flag and the tag texts that later
 * taps read back as SKU and price. A price tap stores a pending purchase in fields,
 * Character_Price consumes them after a short delay, and the purchase callback grants the hero and
 * updates its tag.
 */
using UnityEngine;
using System;
using System.Xml.Linq;
using System.Linq;

public class s_CharacterSlot : MonoBehaviour
{
	
	
	/// <summary>
	/// Hero number of the highlighted slot: 3 is the DJ slot and 4 the Pot slot, matching the ids
	/// passed to GameDataManager.GetHeroStatus. Tapping the hero that is already selected does
	/// nothing.
	/// </summary>
	int Current_Character = 3;
	Transform Character_DJ;
	Transform Character_Pot;
	/// <summary>
	/// The pending purchase, filled by a price-tag tap and cleared by Character_Price; an empty id
	/// means nothing is pending.
	/// </summary>
	string PurchaseProductId = string.Empty;
	float PurchaseProductPrice;
	/// <summary>
	/// The hero (3 or 4) targeted by the last price-tag tap. AddProductPurchaseReward decides what
	/// to grant from this field, not from the product id.
	/// </summary>
	int Purchase_Character = 3;
	/// <summary>
	/// Set to 1 by Set_Character_Position and 2 by Set_Character_Position_SpicalOffer; it selects
	/// the analytics wording in SetFlurry_Character.
	/// </summary>
	int Mode_Type;
	XDocument BoostBundleInappRewardXml;
	bool isSpiecalOffecrCalled = false;
	
	void Awake ()
	{
		// Cached here so tap handling can use them; the setup methods look them up again before
		// use.
		Character_DJ = transform.FindChild ("CharactersInfo/Character-DJ");
		Character_Pot = transform.FindChild ("CharactersInfo/Character-Pot");
	}
	
	public void Set_Character_Position ()
	{
		Mode_Type = 1;
		isSpiecalOffecrCalled = false;
		Character_DJ = transform.FindChild ("CharactersInfo/Character-DJ"); 
		Character_Pot = transform.FindChild ("CharactersInfo/Character-Pot");
		
		// The XML is parsed again on every call. Each hero's tag comes from one product element,
		// whose id selects the regular pricing (15, 16) or the special-offer pricing (13, 14).
		BoostBundleInappRewardXml = XDocument.Parse (Resources.Load ("DataFiles/boostbundleinappdata").ToString ());
		string _attr_SKU = "sku";		

		UIManager.FLURRYHELPER ("Spin_Promotion", "2_Open_Promotional_Banners_Count", "Character");

		// First throws if no product has id 15, so the data file must contain one. Every product
		// element also needs an id attribute for the int cast.
		XElement element_info = BoostBundleInappRewardXml.Descendants ("product").Where (products => (int)products.Attribute ("id") == 15).First ();
		
		string price = GameDataManager.InAppLocalizationPrice (element_info.Attribute (_attr_SKU).Value, element_info.Attribute ("price").Value);
		// txt-price_fix keeps the raw XML price, which the purchase tap parses back into a number.
		// txt-charprice shows the localized price, and txt-sku holds the store id used for the
		// purchase.
		Character_DJ.FindChild ("Character/charPrice/txt-price_fix").GetComponent<TextMesh> ().text = element_info.Attribute ("price").Value;
		Character_DJ.FindChild ("Character/charPrice/txt-charprice").GetComponent<TextMesh> ().text = price;
		
		Character_DJ.FindChild ("Character/charPrice/txt-sku").GetComponent<TextMesh> ().text = element_info.Attribute (_attr_SKU).Value;
		
		
		
		element_info = BoostBundleInappRewardXml.Descendants ("product").Where (products => (int)products.Attribute ("id") == 16).First ();
		price = GameDataManager.InAppLocalizationPrice (element_info.Attribute (_attr_SKU).Value, element_info.Attribute ("price").Value);
		Character_Pot.FindChild ("Character/charPrice/txt-price_fix").GetComponent<TextMesh> ().text = element_info.Attribute ("price").Value;
		Character_Pot.FindChild ("Character/charPrice/txt-charprice").GetComponent<TextMesh> ().text = price;
		
		Character_Pot.FindChild ("Character/charPrice/txt-sku").GetComponent<TextMesh> ().text = element_info.Attribute (_attr_SKU).Value;
		
		
		// If both heroes have status 0, one is picked at random: Random.Range(1, 5) returns 1 to
		// 4, so 1 or 4 selects the DJ and 2 or 3 the Pot, each half the time. If only one hero has
		// status 0, the other slot is hidden and the remaining one is shifted sideways. If neither
		// has status 0, the layout and Current_Character stay as they were.
		if (GameDataManager.GetHeroStatus (3) == 0 && GameDataManager.GetHeroStatus (4) == 0) {
			int roll = UnityEngine.Random.Range (1, 5);
			switch (roll) {
			case 1:
			case 4:		
				Current_Character = 3;
				Character_Enable (Character_DJ);
				Character_Disable (Character_Pot);		
				break;
			case 2:
			case 3:
				Current_Character = 4;
				Character_Enable (Character_Pot);
				Character_Disable (Character_DJ);		
				break;
			}
		} else if (GameDataManager.GetHeroStatus (3) == 0) {
			
			Current_Character = 3;
			Character_Enable (Character_DJ);
			Character_Pot.gameObject.SetActive (false);
			// Shifts the remaining DJ body 1.5 local units along +x, with a small negative z.
			Character_DJ.FindChild ("Character").localPosition = new Vector3 (1.5f, 0, -0.01f);
		} else if (GameDataManager.GetHeroStatus (4) == 0) {
			
			Current_Character = 4;
			Character_Enable (Character_Pot);
			Character_DJ.gameObject.SetActive (false);
			// Shifts the remaining Pot body 1.5 local units along -x, mirroring the DJ case.
			Character_Pot.FindChild ("Character").localPosition = new Vector3 (-1.5f, 0, -0.01f);
		}
	}
	
	
	/// <summary>
	/// Follows the same flow as Set_Character_Position but uses the special-offer products and
	/// events. It also sets the flag that makes SetFlurry_Character log special-offer event names.
	/// </summary>
	public void Set_Character_Position_SpicalOffer ()
	{
		Mode_Type = 2;
		Character_DJ = transform.FindChild ("CharactersInfo/Character-DJ"); 
		Character_Pot = transform.FindChild ("CharactersInfo/Character-Pot");
		BoostBundleInappRewardXml = XDocument.Parse (Resources.Load ("DataFiles/boostbundleinappdata").ToString ());
		string _attr_SKU = "sku";		
		UIManager.FLURRYHELPER ("Spin_Promotion", "2_Open_Promotional_Banners_Count", "Special_Offer_In_Character");
		XElement element_info = BoostBundleInappRewardXml.Descendants ("product").Where (products => (int)products.Attribute ("id") == 13).First ();
		string price = GameDataManager.InAppLocalizationPrice (element_info.Attribute (_attr_SKU).Value, element_info.Attribute ("price").Value);
		Character_DJ.FindChild ("Character/charPrice/txt-price_fix").GetComponent<TextMesh> ().text = element_info.Attribute ("price").Value;
		Character_DJ.FindChild ("Character/charPrice/txt-charprice").GetComponent<TextMesh> ().text = price;
		
		Character_DJ.FindChild ("Character/charPrice/txt-sku").GetComponent<TextMesh> ().text = element_info.Attribute (_attr_SKU).Value;
		
		
		
		element_info = BoostBundleInappRewardXml.Descendants ("product").Where (products => (int)products.Attribute ("id") == 14).First ();
		price = GameDataManager.InAppLocalizationPrice (element_info.Attribute (_attr_SKU).Value, element_info.Attribute ("price").Value);
		Character_Pot.FindChild ("Character/charPrice/txt-price_fix").GetComponent<TextMesh> ().text = element_info.Attribute ("price").Value;
		Character_Pot.FindChild ("Character/charPrice/txt-charprice").GetComponent<TextMesh> ().text = price;
		
		Character_Pot.FindChild ("Character/charPrice/txt-sku").GetComponent<TextMesh> ().text = element_info.Attribute (_attr_SKU).Value;
		
		// Set before the branches so that later taps log the special-offer events.
		isSpiecalOffecrCalled = true;
		
		
		if (GameDataManager.GetHeroStatus (3) == 0 && GameDataManager.GetHeroStatus (4) == 0) {
		
			// Logs an offer-shown event for each hero that will be on display.
			UIManager.FLURRYHELPER ("Spin_Promotion", "8_Special_Offer_Non_Purchasing", "Special_Open_DJ_1.99");
			UIManager.FLURRYHELPER ("Spin_Promotion", "8_Special_Offer_Non_Purchasing", "Special_Open_Pot_3.99");
			
			
			int roll = UnityEngine.Random.Range (1, 5);
			switch (roll) {
			case 1:
			case 4:		
				Current_Character = 3;
				Character_Enable (Character_DJ);
				Character_Disable (Character_Pot);		
				break;
			case 2:
			case 3:
				Current_Character = 4;
				Character_Enable (Character_Pot);
				Character_Disable (Character_DJ);		
				break;
			}
		} else if (GameDataManager.GetHeroStatus (3) == 0) {
			UIManager.FLURRYHELPER ("Spin_Promotion", "8_Special_Offer_Non_Purchasing", "Special_Open_DJ_1.99");
			
			Current_Character = 3;
			Character_Enable (Character_DJ);
			Character_Pot.gameObject.SetActive (false);
			Character_DJ.FindChild ("Character").localPosition = new Vector3 (1.5f, 0, -0.01f);
		} else if (GameDataManager.GetHeroStatus (4) == 0) {
			UIManager.FLURRYHELPER ("Spin_Promotion", "8_Special_Offer_Non_Purchasing", "Special_Open_Pot_3.99");
			
			Current_Character = 4;
			Character_Enable (Character_Pot);
			Character_DJ.gameObject.SetActive (false);
			Character_Pot.FindChild ("Character").localPosition = new Vector3 (-1.5f, 0, -0.01f);
		}
	}
	
	/// <summary>
	/// Marks a slot as selected by showing its animation, highlight box and arrow.
	/// </summary>
	void Character_Enable (Transform Character)
	{
		Character.FindChild ("AnimationParent").gameObject.SetActive (true);
		Character.FindChild ("Character").gameObject.SetActive (true);
		Character.FindChild ("Character/selected-box").gameObject.SetActive (true);
		Character.FindChild ("CharArrow").gameObject.SetActive (true);
	}

	/// <summary>
	/// Keeps the hero body visible but removes the selection cues, so the unselected hero stays on
	/// screen.
	/// </summary>
	void Character_Disable (Transform Character)
	{
		Character.FindChild ("AnimationParent").gameObject.SetActive (false);
		Character.FindChild ("Character").gameObject.SetActive (true);
		Character.FindChild ("Character/selected-box").gameObject.SetActive (false);
		Character.FindChild ("CharArrow").gameObject.SetActive (false);
	}
	
	void OnEnable ()
	{
		// While the panel is enabled, the map-screen tap flag is cleared and tap events come here.
		// OnDisable reverses both, so the handlers are removed when the panel goes away.
		Constants.isMapScreenTap = false;
		Gesture.onMouse1DownE += OnShortTapEvent;
		Gesture.onTouchDownE += OnShortTapEvent;
	}

	void OnDisable ()
	{
		Constants.isMapScreenTap = true;
		Gesture.onMouse1DownE -= OnShortTapEvent;
		Gesture.onTouchDownE -= OnShortTapEvent;
	}
	/// <summary>
	/// SlotType 1 logs a hero-selection click and 2 a completed purchase; the event text depends on
	/// Mode_Type and the special-offer flag. In mode 2 with the flag set, the name DJ gets the
	/// suffix _1.99 and any other name _3.99, so a Pot purchase logs Special_Purchase_Pot_3.99.
	/// Mode_Type values other than 1 or 2 log nothing.
	/// </summary>
	void SetFlurry_Character (int SlotType, string CharcterName)
	{
		if (Mode_Type == 1) {
			if (SlotType == 1) {
				if (isSpiecalOffecrCalled) {
					UIManager.FLURRYHELPER ("Spin_Promotion", "8_Special_Offer_Non_Purchasing", "Special_Click_" + CharcterName + "_1.99");
				} else {
					UIManager.FLURRYHELPER ("Spin_Promotion", "6_Suggested_Power", "Click_On_" + CharcterName);
				}
			} else if (SlotType == 2) {
				if (isSpiecalOffecrCalled) {
					UIManager.FLURRYHELPER ("Spin_Promotion", "8_Special_Offer_Non_Purchasing", "Special_Purchase_" + CharcterName + "_1.99");
				} else {
					UIManager.FLURRYHELPER ("Spin_Promotion", "6_Suggested_Power", "Successfully_Purchase_" + CharcterName);
				}
			}
		} else if (Mode_Type == 2) {
			if (SlotType == 1) {
				if (isSpiecalOffecrCalled) {
					UIManager.FLURRYHELPER ("Spin_Promotion", "8_Special_Offer_Non_Purchasing", "Special_Click_" + CharcterName + (CharcterName == "DJ" ? "_1.99" : "_3.99"));
				} else {
					UIManager.FLURRYHELPER ("Spin_Promotion", "6_Suggested_Power", "Click_On_" + CharcterName + "_With_Special_Offer");
				}
			} else if (SlotType == 2) {
				if (isSpiecalOffecrCalled) {
					UIManager.FLURRYHELPER ("Spin_Promotion", "8_Special_Offer_Non_Purchasing", "Special_Purchase_" + CharcterName + (CharcterName == "DJ" ? "_1.99" : "_3.99"));
				} else {
					UIManager.FLURRYHELPER ("Spin_Promotion", "6_Suggested_Power", "Successfully_Purchase_" + CharcterName + "_With_Special_Offer");
				}
			}
				
		}

		
	}
	
	/// <summary>
	/// Casts a ray from the UI camera through the touch point, up to 20 units, and acts on the hit
	/// object's name: a hero root changes the selection and a price tag starts a purchase. Every
	/// action requires UIManager.isTouchAvailable, and DisableButtonTouch blocks further taps for
	/// 0.25 seconds.
	/// </summary>
	void OnShortTapEvent (Vector2 pos)
	{
		Ray ray = UIManager.UIinstance.UICamera.ScreenPointToRay (pos);
		RaycastHit hit;

		if (Physics.Raycast (ray, out hit, 20f)) {
			if (hit.transform.name == "Character-DJ") {
				if (UIManager.isTouchAvailable) {
					if (Current_Character != 3) {					
						UIManager.UIinstance.OnBtnClickSound (null, true, false);
						UIManager.UIinstance.DisableButtonTouch (0.25f);

						Current_Character = 3;
						SetFlurry_Character (1, "DJ");
						Character_Enable (Character_DJ);
						Character_Disable (Character_Pot);
					}
				}
			} else if (hit.transform.name == "Character-Pot") {
				if (UIManager.isTouchAvailable) {
					if (Current_Character != 4) {
						UIManager.UIinstance.OnBtnClickSound (null, true, false);
						UIManager.UIinstance.DisableButtonTouch (0.25f);

						Current_Character = 4;
						SetFlurry_Character (1, "Pot");
						Character_Enable (Character_Pot);
						Character_Disable (Character_DJ);
					}
				}
			} else if (hit.transform.name == "charPrice") {
				if (UIManager.isTouchAvailable) {
					UIManager.UIinstance.OnBtnClickSound (hit.transform.gameObject, true, true);
					UIManager.UIinstance.DisableButtonTouch (0.25f);
					if (UIManager.UIinstance.isInternetAvailable ()) {
						// The price tag sits under Character, which sits under the hero root, so
						// going two parents up gives the hero's name.
						if (hit.transform.parent.parent.name == "Character-DJ") {
							Purchase_Character = 3;
							PurchaseProductId = Character_DJ.FindChild ("Character/charPrice/txt-sku").GetComponent<TextMesh> ().text;
							// The fixed price text must contain a '$' followed by a number. For
							// example, '$1.99' splits into an empty string and '1.99', which
							// parses to 1.99f.
							PurchaseProductPrice = float.Parse (Character_DJ.FindChild ("Character/charPrice/txt-price_fix").GetComponent<TextMesh> ().text.Split ('$') [1]);
						} else {
							Purchase_Character = 4;							
							PurchaseProductId = Character_Pot.FindChild ("Character/charPrice/txt-sku").GetComponent<TextMesh> ().text;
							PurchaseProductPrice = float.Parse (Character_Pot.FindChild ("Character/charPrice/txt-price_fix").GetComponent<TextMesh> ().text.Split ('$') [1]);
						}
						// The purchase runs 0.2 seconds later and reads the pending fields as they
						// are at that time.
						Invoke ("Character_Price", 0.2f);	
					} else {
						UIManager.UIinstance.ShowMessage (LocaleManager.instance.GetLocaleString ("common_msg_1"), "txt_note", false);
					}
				}
			}
		}
	}
	
	void Character_Price ()
	{
		// The fields are cleared after use, so a second queued Invoke finds the id empty and does
		// not buy again.
		if (PurchaseProductId != string.Empty) {
			PurchaseProduct (PurchaseProductId, PurchaseProductPrice);
			PurchaseProductId = string.Empty;
			PurchaseProductPrice = 0f;
		}
	}
	
	void PurchaseProduct (string sku, float ProductPrice)
	{
		if (UIManager.UIinstance.isInternetAvailable ()) {
			// A loading overlay is parented to the scene root at z -8 and destroyed in the
			// callback, whatever the result.
			GameObject FBLoadingbar = UIManager.UIinstance.SpawnObjectFromResource ("UIPrefabs/FacebookDialog", "FBLoadingbar");
			
			FBLoadingbar.transform.parent = transform.root;
			FBLoadingbar.transform.position = new Vector3 (0, 0, -8);
			bool isSuccessPurchase = true;
			InGamePurchaseManager.PurchaseProduct (sku, isSuccessPurchase, (didSucceded, productID) => {
				if (FBLoadingbar != null) {
					Destroy (FBLoadingbar);
					FBLoadingbar = null;
				}
				
				if (didSucceded) {
					// The stored last purchase amount must parse as a float. It is only ever
					// raised, so it keeps the highest price bought.
					float _previousPrice = float.Parse (GameDataManager.GetGameDataField ("Last_Purchase_Amount"));
					if (ProductPrice > _previousPrice) {
						GameDataManager.SetGameDataField ("Last_Purchase_Amount", ProductPrice.ToString ());
					}
					
					AddProductPurchaseReward (productID, ProductPrice);
					// The AnyInAppDone game-data and cloud fields are written only when
					// PlayerPrefs has no purchase recorded yet. The PlayerPrefs flag is then set
					// on every success.
					if (PlayerPrefs.GetInt ("AnyInAppDone", 0) == 0) {
						GameDataManager.SetGameDataField ("AnyInAppDone", "1");
						CloudDataController.UpdateCloud_Gamedata ("AnyInAppDone", "1");
					}
					PlayerPrefs.SetInt ("AnyInAppDone", 1);
				}
			});
		} else {
			UIManager.UIinstance.ShowMessage (LocaleManager.instance.GetLocaleString ("common_msg_1"), "txt_note", false);
		}
	}
	/// <summary>
	/// Grants the hero chosen by the last price tap. It hides that hero's price tag, moves its
	/// power icon to the local origin, logs the purchase, shows a congratulation message with ###
	/// replaced by the localized hero name, and records the hero in the in-app reward data.
	/// </summary>
	void AddProductPurchaseReward (string product, float ProductPrice)
	{
		string message = string.Empty;
		if (Purchase_Character == 3) {
			Character_DJ.FindChild ("Character/charPrice").gameObject.SetActive (false);
			Character_DJ.FindChild ("Character/icon-power").localPosition = new Vector3 (0, 0, -0.01f);
			SetFlurry_Character (2, "DJ");
			
			message = LocaleManager.instance.GetLocaleString ("inaap_dj_buy");
			message = message.Replace ("###", LocaleManager.instance.GetLocaleString ("txt_dj"));
			UIManager.UIinstance.ShowMessage_shopscreen (message, "txt_congratulations", false);
			GameDataManager.Update_InAppRewardData ("Hero", 3);
		} else if (Purchase_Character == 4) {
			Character_Pot.FindChild ("Character/charPrice").gameObject.SetActive (false);
			Character_Pot.FindChild ("Character/icon-power").localPosition = new Vector3 (0, 0, -0.01f);
			
			message = LocaleManager.instance.GetLocaleString ("inapp_harry_buy");
			message = message.Replace ("###", LocaleManager.instance.GetLocaleString ("txt_harry"));
			UIManager.UIinstance.ShowMessage_shopscreen (message, "txt_congratulations", false);
			
			SetFlurry_Character (2, "Pot");
			GameDataManager.Update_InAppRewardData ("Hero", 4);
		}
	}
	/// <summary>
	/// Applies the purchased layout to each hero whose status is 1, the same change
	/// AddProductPurchaseReward makes right after a purchase. It uses the cached transforms, so
	/// Awake or a setup method must have run first.
	/// </summary>
	public void Changes_Postion ()
	{
		if (GameDataManager.GetHeroStatus (3) == 1) {
			Character_DJ.FindChild ("Character/charPrice").gameObject.SetActive (false);
			Character_DJ.FindChild ("Character/icon-power").localPosition = new Vector3 (0, 0, -0.01f);
		}
		if (GameDataManager.GetHeroStatus (4) == 1) {
			Character_Pot.FindChild ("Character/charPrice").gameObject.SetActive (false);
			Character_Pot.FindChild ("Character/icon-power").localPosition = new Vector3 (0, 0, -0.01f);
		}
	}
}
