using UnityEngine;
using System.Collections;

/// <summary>
/// On "CurtainsRoot", which covers the boost wheel while the wooden wheel is locked. It starts
/// disabled; SpinManager enables it from level 14, and then the curtain opens, the wooden wheel
/// is unlocked and the curtain goes.
/// </summary>
public class s_Curtain : MonoBehaviour
{
	public float openTime = 1f;

	void Awake()
	{
		enabled = false;
	}

	IEnumerator Start()
	{
		Debug.Log("s_Curtain: open");
		// Each half slides out to its own side.
		foreach(Transform half in transform)
		{
			float x = half.localPosition.x < 0 ? half.localPosition.x - 10f : half.localPosition.x + 10f;
			iTween.MoveTo(half.gameObject,iTween.Hash("x",x,"time",openTime,"easetype","linear","islocal",true));
		}
		yield return new WaitForSeconds(openTime);

		GameDataManager.SetGameDataField("WoodenSpin_Status","1");
		CloudDataController.UpdateCloud_Gamedata("WoodenSpin_Status", "1");

		Destroy(gameObject);
	}
}
