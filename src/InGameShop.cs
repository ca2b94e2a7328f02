using UnityEngine;
using System.Collections;

/// <summary>
/// The in-game shop ("UIPrefabs/InGameShop-Screen/InGameShop-Screen"), opened on the power the
/// player could not pay for.
/// </summary>
public class InGameShop : MonoBehaviour
{
	public string currentItem = string.Empty;

	public void initinGameSkus(int sku)
	{
		switch(sku)
		{
		case 1: currentItem = "ShapeCutterArrow"; break;
		case 2: currentItem = "BombArrow"; break;
		case 3: currentItem = "DrillArrow"; break;
		case 4: currentItem = "LaserArrow"; break;
		case 5: currentItem = "PoisonArrow"; break;
		case 6: currentItem = "Trajectory"; break;
		case 7: currentItem = "HomingMissile"; break;
		case 9: currentItem = "Shield/SlowDown"; break;
		}
		Debug.Log("InGameShop: open on " + currentItem + " (sku " + sku + ")");
	}
}
