using UnityEngine;
using System.Collections;

/// <summary>
/// On the Main Camera. Holds the id of the level to load (set before GamePlayRootObject spawns; the
/// mode scripts read it) and, in the editor scene, the masking switch the mode drop-down turns.
/// </summary>
public class LevelEditor : MonoBehaviour
{
	public static string EditLevel_ID = "1";
	public static bool expandList = false;

	public bool isMasking = false;

	// Masking on, for every mode other than Normal.
	public void EnableMasking()
	{
		isMasking = true;
		Debug.Log("LevelEditor: masking on");
	}

	public void DisableMasking()
	{
		isMasking = false;
		Debug.Log("LevelEditor: masking off");
	}
}
