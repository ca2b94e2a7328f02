using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The saved game: game-data fields, arrow and power status and counts, heroes, level records and
/// the daily challenges, all kept in PlayerPrefs under keys starting with "gd_":
///   gd_<field>                       game-data field (string, encrypted by DataEncryptor)
///   gd_arrow_<name>_status / _count  power unlocked (1) / owned count
///   gd_hero_<id>                     hero owned (1); hero 1, Granny, is owned from the start
///   gd_level_<n>_ratings / _retry    stars of a cleared level / attempts
///   gd_dc_<goalId>_total / _status / _slot / _done, gd_dc_next   daily challenges
/// </summary>
public static class GameDataManager
{
	const string prefix = "gd_";

	// Game-data fields whose start value is not "0".
	static readonly Dictionary<string, string> fieldDefaults = new Dictionary<string, string>
	{
		{ "highestunlocklevel", "1" },
		{ "CurrentCharacter", "Granny" },
		{ "CurrentEpisodeId", "1" },
		{ "CurrentSlotId", "1" },
	};

	#region game data fields
	public static string GetGameDataField(string field)
	{
		string def;
		if(field == "Energy")
			def = Constants.FULL_ENERGY.ToString();
		else if(!fieldDefaults.TryGetValue(field, out def))
			def = "0";
		string stored = PlayerPrefs.GetString(prefix + field, null);
		return stored == null ? def : DataEncryptor.Decrypt(stored);
	}

	public static void SetGameDataField(string field, string value)
	{
		PlayerPrefs.SetString(prefix + field, DataEncryptor.Encrypt(value));
	}
	#endregion

	#region arrows, heroes, levels
	// Unlocked (1) or locked (0); powers unlock on fixed levels (GamePlayHUD.CheckForUnlock).
	public static int GetArrowStatus(string powerName)
	{
		return PlayerPrefs.GetInt(prefix + "arrow_" + powerName + "_status", 0);
	}

	public static void SetArrowStatus(string powerName, int status)
	{
		PlayerPrefs.SetInt(prefix + "arrow_" + powerName + "_status", status);
	}

	public static int GetArrowCount(string powerName)
	{
		return PlayerPrefs.GetInt(prefix + "arrow_" + powerName + "_count", 0);
	}

	public static void SetArrowCount(string powerName, int count)
	{
		PlayerPrefs.SetInt(prefix + "arrow_" + powerName + "_count", count);
	}

	// Heroes: 1 Granny, 2 Rugby, 3 DJ, 4 Pot.
	public static int GetHeroStatus(int heroId)
	{
		return PlayerPrefs.GetInt(prefix + "hero_" + heroId, heroId == 1 ? 1 : 0);
	}

	public static void SetHeroStatus(int heroId)
	{
		PlayerPrefs.SetInt(prefix + "hero_" + heroId, 1);
	}

	public static LevelInfo GetLevelData(int level)
	{
		return new LevelInfo(PlayerPrefs.GetInt(prefix + "level_" + level + "_ratings", 0));
	}

	public static int GetLevelTotalRetry(int level)
	{
		return PlayerPrefs.GetInt(prefix + "level_" + level + "_retry", 0);
	}

	// Rows for levels 1..120: episode of 24 levels, slot of 5 levels; a level with a rating is completed.
	public static List<EpisodeData> lstEpisodeData
	{
		get
		{
			List<EpisodeData> list = new List<EpisodeData>();
			for(int level = 1; level <= 120; level++)
			{
				list.Add(new EpisodeData((level - 1) / 24 + 1, (level - 1) / 5 + 1, level, GetLevelData(level).ratings > 0 ? 1 : 0));
			}
			return list;
		}
	}
	#endregion

	#region in-app
	// No store here: the price is the one in the data file.
	public static string InAppLocalizationPrice(string sku, string fallbackPrice)
	{
		return fallbackPrice;
	}

	/// <summary>
	/// Grants a reward: ("Hero", id) unlocks a hero, ("gold"/"note", n) adds currency, a power name
	/// adds to that power's count. Everything is saved at once.
	/// </summary>
	public static void Update_InAppRewardData(string rewardName, int amount)
	{
		switch(rewardName)
		{
		case "Hero":
			SetHeroStatus(amount);
			break;
		case "gold":
			Constants.gold += amount;
			SetGameDataField("gold", Constants.gold.ToString());
			break;
		case "note":
			Constants.note += amount;
			SetGameDataField("note", Constants.note.ToString());
			break;
		default:
			int count = GetPowerCount(rewardName);
			if(count < 0)
			{
				Debug.LogWarning("GameDataManager: unknown reward " + rewardName);
				return;
			}
			SetPowerCount(rewardName, count + amount);
			SetArrowCount(rewardName, count + amount);
			break;
		}
		Debug.Log("Reward: " + rewardName + " " + amount);
	}

	// The counted powers, with their cloud weapon ids.
	static readonly string[] powerNames = { "Trajectory", "HomingMissile", "Shield", "SlowDown", "BombArrow", "DrillArrow", "LaserArrow", "PoisonArrow", "ShapeCutterArrow" };
	static readonly int[] powerCloudIds = { 3, 6, 13, 12, 10, 9, 4, 5, 11 };

	// Hands every power's status and count to the cloud save (at the end of a level).
	public static void Update_CloudPower()
	{
		for(int i = 0; i < powerNames.Length; i++)
		{
			CloudDataController.UpdateCloud_WeaponData(powerCloudIds[i], GetArrowStatus(powerNames[i]), GetArrowCount(powerNames[i]));
		}
	}

	static int GetPowerCount(string name)
	{
		switch(name)
		{
		case "Trajectory": return Constants.trajectoryCnt;
		case "HomingMissile": return Constants.homingMissileCnt;
		case "Shield": return Constants.shieldCnt;
		case "SlowDown": return Constants.slowDownCnt;
		case "BombArrow": return Constants.bombArrowCnt;
		case "DrillArrow": return Constants.drillArrowCnt;
		case "LaserArrow": return Constants.laserArrowCnt;
		case "PoisonArrow": return Constants.poisonArrowCnt;
		case "ShapeCutterArrow": return Constants.shapeCutterArrowCnt;
		}
		return -1;
	}

	static void SetPowerCount(string name, int count)
	{
		switch(name)
		{
		case "Trajectory": Constants.trajectoryCnt = count; break;
		case "HomingMissile": Constants.homingMissileCnt = count; break;
		case "Shield": Constants.shieldCnt = count; break;
		case "SlowDown": Constants.slowDownCnt = count; break;
		case "BombArrow": Constants.bombArrowCnt = count; break;
		case "DrillArrow": Constants.drillArrowCnt = count; break;
		case "LaserArrow": Constants.laserArrowCnt = count; break;
		case "PoisonArrow": Constants.poisonArrowCnt = count; break;
		case "ShapeCutterArrow": Constants.shapeCutterArrowCnt = count; break;
		}
	}
	#endregion

	#region daily challenges
	class ChallengeRow
	{
		public int goalId, fromSlot, limit, rewardtype, rewardvalue;
		public string desc;
		public ChallengeRow(int goalId, int fromSlot, int limit, string desc, int rewardtype, int rewardvalue)
		{
			this.goalId = goalId; this.fromSlot = fromSlot; this.limit = limit;
			this.desc = desc; this.rewardtype = rewardtype; this.rewardvalue = rewardvalue;
		}
	}

	// The challenges: goal id (the id the scripts count), first slot it is offered in (slot n covers
	// levels 5n-4..5n, so a challenge comes once its arrow or mode is reached), count to reach,
	// text, reward type (1 gold, 2 note) and amount. A challenge's id is its goal id.
	static readonly ChallengeRow[] challenges =
	{
		new ChallengeRow(1, 1, 10, "Kill 10 zombies", 1, 5),
		new ChallengeRow(45, 1, 15, "Shoot 15 normal arrows", 2, 100),
		new ChallengeRow(26, 1, 3, "Get 3 head shots", 1, 5),
		new ChallengeRow(13, 1, 5, "Knock down 5 zombies", 2, 100),
		new ChallengeRow(2, 1, 3, "Break 3 glass panes", 2, 100),
		new ChallengeRow(4, 1, 5, "Kill 5 zombies with the triple shot arrow", 1, 10),
		new ChallengeRow(3, 2, 5, "Pop 5 balloon zombies", 2, 150),
		new ChallengeRow(34, 2, 10, "Kill 10 flying zombies", 2, 200),
		new ChallengeRow(9, 2, 5, "Kill 5 flying zombies with normal arrows", 1, 10),
		new ChallengeRow(5, 2, 5, "Kill 5 zombies with the drill arrow", 1, 10),
		new ChallengeRow(37, 2, 3, "Drill through 3 zombies", 2, 150),
		new ChallengeRow(7, 2, 3, "Blast 3 zombies with the bomb arrow", 1, 10),
		new ChallengeRow(31, 2, 3, "Kill 3 zombies with the saw arrow", 1, 10),
		new ChallengeRow(10, 2, 5, "Kill 5 zombies with explosions", 2, 150),
		new ChallengeRow(19, 3, 1, "Use a free arrow", 2, 100),
		new ChallengeRow(21, 3, 3, "Break 3 wooden boxes", 2, 100),
		new ChallengeRow(22, 3, 3, "Kill 3 bats", 1, 10),
		new ChallengeRow(42, 3, 3, "Drop 3 hanging zombies", 2, 150),
		new ChallengeRow(20, 4, 5, "Kill 5 zombies with the poison arrow", 1, 15),
		new ChallengeRow(12, 4, 5, "Kill 5 zombies with the laser arrow", 1, 15),
		new ChallengeRow(8, 4, 3, "Kill 3 zombies while riding the zipline", 2, 200),
		new ChallengeRow(32, 4, 2, "Ride the zipline 2 times", 2, 150),
		new ChallengeRow(44, 5, 20, "Kill 20 zombies", 1, 15),
		new ChallengeRow(33, 6, 3, "Kill 3 zombies with the homing missile", 1, 15),
		new ChallengeRow(11, 6, 2, "Save the innocent boy 2 times", 2, 200),
		new ChallengeRow(39, 6, 2, "Kill 2 zombies with dynamite", 1, 15),
		new ChallengeRow(36, 6, 5, "Shoot 5 triple shot arrows in angel levels", 2, 200),
		new ChallengeRow(14, 6, 5, "Kill 5 zombies with the bounce arrow", 1, 15),
		new ChallengeRow(35, 7, 2, "Destroy 2 prisoner zombies", 1, 20),
		new ChallengeRow(15, 7, 5, "Kill 5 zombies in top-to-bottom levels", 2, 250),
		new ChallengeRow(23, 8, 5, "Kill 5 zombies with the rocket arrow", 1, 20),
		new ChallengeRow(16, 9, 2, "Kill 2 rich lady zombies with normal arrows", 2, 250),
		new ChallengeRow(25, 9, 2, "Kill 2 Tarzan zombies", 1, 20),
		new ChallengeRow(24, 11, 2, "Shoot 2 angel unicorns", 2, 300),
		new ChallengeRow(28, 11, 2, "Kill 2 zombie unicorns", 1, 25),
		new ChallengeRow(38, 12, 1, "Bring down a zeppelin", 1, 25),
		new ChallengeRow(40, 13, 1, "Kill the ancient king zombie", 1, 30),
	};

	static ChallengeRow FindChallenge(int id)
	{
		foreach(ChallengeRow row in challenges)
		{
			if(row.goalId == id)
				return row;
		}
		return null;
	}

	static string DcKey(int goalId, string part)
	{
		return prefix + "dc_" + goalId + "_" + part;
	}

	/// <summary>
	/// Loads challenge dcId with its saved progress into DailyChallanges_Manager.mlist_Daily_Challange
	/// (empty when there is no such challenge).
	/// </summary>
	public static void Current_DailyChallange(int dcId)
	{
		if(DailyChallanges_Manager.mlist_Daily_Challange == null)
			DailyChallanges_Manager.mlist_Daily_Challange = new List<DailyChallange>();
		DailyChallanges_Manager.mlist_Daily_Challange.Clear();
		ChallengeRow row = FindChallenge(dcId);
		if(row == null)
			return;
		DailyChallanges_Manager.mlist_Daily_Challange.Add(new DailyChallange(row.goalId,
			PlayerPrefs.GetInt(DcKey(row.goalId, "slot"), row.fromSlot),
			PlayerPrefs.GetInt(DcKey(row.goalId, "total"), 0),
			row.limit,
			PlayerPrefs.GetInt(DcKey(row.goalId, "status"), 0),
			row.desc, row.rewardtype, row.rewardvalue));
	}

	/// <summary>
	/// Starts the next challenge offered in this slot (taking them in turn, day after day) with no
	/// progress, loads it as the current one and returns its id (0 when the slot offers none).
	/// </summary>
	public static int Set_StartDailyChallange(int prioritySlot)
	{
		List<ChallengeRow> offered = new List<ChallengeRow>();
		foreach(ChallengeRow row in challenges)
		{
			if(row.fromSlot <= prioritySlot)
				offered.Add(row);
		}
		if(offered.Count == 0)
		{
			Current_DailyChallange(0);
			return 0;
		}
		int next = PlayerPrefs.GetInt(prefix + "dc_next", 0);
		PlayerPrefs.SetInt(prefix + "dc_next", next + 1);
		ChallengeRow picked = offered[next % offered.Count];

		PlayerPrefs.SetInt(DcKey(picked.goalId, "slot"), prioritySlot);
		PlayerPrefs.SetInt(DcKey(picked.goalId, "total"), 0);
		PlayerPrefs.SetInt(DcKey(picked.goalId, "status"), 1);
		PlayerPrefs.DeleteKey(DcKey(picked.goalId, "done"));
		Current_DailyChallange(picked.goalId);
		Debug.Log("Daily challenge started: " + picked.goalId + " " + picked.desc);
		return picked.goalId;
	}

	// Saves the progress of the current challenge.
	public static void Update_DailyChallange()
	{
		List<DailyChallange> list = DailyChallanges_Manager.mlist_Daily_Challange;
		if(list == null || list.Count == 0)
			return;
		PlayerPrefs.SetInt(DcKey(list[0].goalId, "total"), list[0].totalCount);
		PlayerPrefs.SetInt(DcKey(list[0].goalId, "status"), list[0].status);
	}

	// Records how the day's challenge ended: completed (1) or not (0); a completion is kept.
	public static void Update_DayCompletedChallange(int goalId, bool completed)
	{
		if(completed || PlayerPrefs.GetInt(DcKey(goalId, "done"), 0) != 1)
			PlayerPrefs.SetInt(DcKey(goalId, "done"), completed ? 1 : 0);
	}
	#endregion
}
