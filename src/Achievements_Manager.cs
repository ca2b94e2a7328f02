using UnityEngine;
using System.Collections;

/// <summary>
/// Counts progress towards the achievements (ids: 1 glass by spear, 3 ghost, 4 bat, 5 laser kill,
/// 7 prisoner, 8 blast box, 9 hanging/balloon, 11 box hit, 12 rolling ball, 13 red bomb,
/// 14 bounce arrow, 15 any kill), saved in PlayerPrefs "ach_<id>".
/// </summary>
public static class Achievements_Manager
{
	public static void UpdateAchievementObjectCounter(int objectiveId, int increment)
	{
		int count = PlayerPrefs.GetInt("ach_" + objectiveId, 0) + increment;
		PlayerPrefs.SetInt("ach_" + objectiveId, count);
		Debug.Log("Achievement " + objectiveId + ": " + count);
	}
}
