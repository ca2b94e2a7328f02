/*
 * Fills a free-arrow reward slot with one arrow type and adds one arrow of that type to the
 * player's stock. Trajectory is the default, and when HomingMissile has status 1 a random roll may
 * switch the slot to it; the chosen name is then passed to Update_ArrowCount.
 */
using UnityEngine;

public class s_FreeArrow : MonoBehaviour
{
	public void FreeArrow_Slot ()
	{
		tk2dSprite _arrowSprite = transform.FindChild ("img-Arrow").GetComponent<tk2dSprite> ();
		LocaleText _arrowNameLabel = transform.FindChild ("txt-arrowName").GetComponent<LocaleText> ();
		string _arrowName = "Trajectory";
		if (GameDataManager.GetArrowStatus ("HomingMissile") == 1) {
			int _arrowUnlock = Random.Range (1, 3);
			switch (_arrowUnlock) {
			case 1:
			case 3:
				_arrowSprite.spriteId = _arrowSprite.GetSpriteIdByName ("homingMissile-arrow");
				_arrowNameLabel.SetLocaleTextID ("txt_homing_missile");
				_arrowName = "HomingMissile";
				break;
			case 2:
				_arrowSprite.spriteId = _arrowSprite.GetSpriteIdByName ("trajectory-arrow");
				_arrowNameLabel.SetLocaleTextID ("txt_arrow_trajeotry");
				transform.FindChild ("txt-title").GetComponent<LocaleText> ().SetLocaleTextID ("boost_fa_title_1");
				break;
			}
		} else {
			_arrowSprite.spriteId = _arrowSprite.GetSpriteIdByName ("trajectory-arrow");
			_arrowNameLabel.SetLocaleTextID ("txt_arrow_trajeotry");
			transform.FindChild ("txt-title").GetComponent<LocaleText> ().SetLocaleTextID ("boost_fa_title_1");
		}
		// Only the HomingMissile case changes _arrowName, so every other path grants a Trajectory
		// arrow.
		Update_ArrowCount (_arrowName);
	}
	
	void Update_ArrowCount (string ArrowName)
	{
		switch (ArrowName) {
		case "HomingMissile":
			// The in-memory count in Constants is incremented first and then passed to
			// SetArrowCount as the new total. Names other than the two cases change nothing.
			Constants.homingMissileCnt++;
			GameDataManager.SetArrowCount ("HomingMissile", Constants.homingMissileCnt);
			break;
		case "Trajectory":
			Constants.trajectoryCnt++;
			GameDataManager.SetArrowCount ("Trajectory", Constants.trajectoryCnt);
			break;
		default:
			break;
		}
	}
}
