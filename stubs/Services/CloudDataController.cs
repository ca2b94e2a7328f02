// Stand-in for the cloud save controller: keeps what it is sent in memory (no network), readable by tests.
using System.Collections.Generic;
using UnityEngine;

public static class CloudDataController
{
	// Game data fields by name, as last sent.
	public static readonly Dictionary<string, string> Gamedata = new Dictionary<string, string>();
	// Weapon status by weapon id, and weapon count by id (a count of -1 means "unchanged" and is not stored).
	public static readonly Dictionary<int, int> WeaponStatus = new Dictionary<int, int>();
	public static readonly Dictionary<int, int> WeaponCount = new Dictionary<int, int>();
	// How many times the whole state was sent.
	public static int StateUploads;

	static CloudDataController()
	{
		Engine.Resetting += () =>
		{
			Gamedata.Clear();
			WeaponStatus.Clear();
			WeaponCount.Clear();
			StateUploads = 0;
		};
	}

	public static void UpdateCloud_Gamedata(string field, string value)
	{
		Gamedata[field] = value;
	}

	public static void UpdateCloud_WeaponData(int weaponId, int status, int count)
	{
		WeaponStatus[weaponId] = status;
		if (count != -1)
			WeaponCount[weaponId] = count;
	}

	public static void Set_StateData()
	{
		StateUploads++;
	}
}
