using UnityEngine;
using System.Collections;

/// <summary>
/// Popup shown when a hero-only power is tapped before its hero is unlocked ("BombArrowPopup"
/// for hero 3, DJ; "ShapeCutterArrowPopup" for hero 4, Pot, shown as Harry).
/// </summary>
public class CommonPopup : MonoBehaviour
{
	public int heroId;
	public string heroName = string.Empty;

	public void Set_Hero_Unlock_Text(int heroId)
	{
		this.heroId = heroId;
		heroName = LocaleManager.instance.GetLocaleString(heroId == 3 ? "txt_dj" : "txt_harry");
		Transform txtHero = transform.FindChild("txt-heroname");
		if(txtHero != null)
		{
			txtHero.GetComponent<TextMesh>().text = heroName;
		}
		Debug.Log("CommonPopup: unlock " + heroName + " (hero " + heroId + ") to use this power");
	}
}
