using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Global game state: the level being played, the player's inventory and settings (loaded from the
/// saved game data by LoadFromGameData), and the tuning values.
/// </summary>
public static class Constants
{
	// GameMode values 1..5 are set by ReadFullLevel (1 normal, 2 ship, 3 top-to-bottom, 4 angel,
	// 5 balloon). The other three are never assigned by the scripts.
	public enum GAMEMODE { NORMAL = 1, DAILYOBBY = 6, EDITOR = 7, DAILYCHALLANGE = 8 }

	// Goal id counted when a dynamite blows up during a daily challenge (the dynamite goal, 39).
	public enum CHALLANGE_CONDITIONS { DYNAMITE = 39 }

	#region level state
	public static int CURRENT_LEVEL = 1;
	public static int GameMode = 0;
	public static int no_of_zombies = 0;
	public static int LevelTotalZombies = 0;
	public static int total_no_of_arrows = 0;
	public static int LevelTotalArrows = 0;
	public static int RemainingArrow = 5;
	public static int LevelScore = 0;
	public static int totalArrowFired = 0;
	public static int totalKilledZombies = 0;
	public static int total_video_rescue_count = 0;
	public static List<Transform> ArrowTags = new List<Transform>();

	public static bool isPlayingGame = false;
	public static bool isLevelCompleted = false;
	public static bool isLevelFailed = false;
	public static bool isBowClicked = false;
	public static bool isDragAvailable = true;
	public static bool isPinchZoomAvailable = true;
	public static bool isTrajectoryPowerActive = false;
	public static bool isHomingMissilePowerActive = false;
	public static bool isSlowDownBalloonPowerActive = false;
	public static bool isShieldPowerActive = false;
	public static bool isExtraZombieKillPoints = false;
	public static bool isDailyChallengeStart = false;
	public static bool isMapScreenTap = false;
	#endregion

	#region camera
	public static float CameraCurrentSize = 5f;
	public static float CameraMaxZoom = 8f;
	// Pinch stops at the size every level starts at (ReadFullLevel sets 5).
	public static float CameraMinZoom = 5f;
	public static float xDragLimit = 0f;
	public static float yUpperDragLimit = 0f;
	public static float yLowerDragLimit = 0f;
	#endregion

	#region mode levels
	// Levels of each mode, from the help each level shows:
	// balloon 6 (slow-down power, shown only in mode 5, free on level 6) and 12 (S_HelpLevel_2 starts the balloons);
	// angel 28 (innocent boy help) and 29 (shield, shown only in mode 4, free on level 29; zombies walk to the boy);
	// ship 17 (s_HelpLevel_8 starts the ZombieShip);
	// top-to-bottom 35 (prisoner help; the prisoner achievement counts only in mode 3).
	public static List<int> BalloonMode_LNO = new List<int> { 6, 12 };
	public static List<int> AngelMode_LNO = new List<int> { 28, 29 };
	public static List<int> TopToBottomMode_LNO = new List<int> { 35 };
	public static List<int> ShipMode_LNO = new List<int> { 17 };
	#endregion

	#region inventory and settings (saved)
	public static string CurrentCharacter = "Granny";
	public static int SOUND_STATUS = 0;	// 0 = on
	public static int MUSIC_STATUS = 0;	// 0 = on
	public static int energy = 5;
	public static int gold = 0;
	public static int note = 0;
	public static int trajectoryCnt = 0;
	public static int homingMissileCnt = 0;
	public static int shieldCnt = 0;
	public static int slowDownCnt = 0;
	public static int bombArrowCnt = 0;
	public static int drillArrowCnt = 0;
	public static int laserArrowCnt = 0;
	public static int poisonArrowCnt = 0;
	public static int shapeCutterArrowCnt = 0;
	#endregion

	#region tuning
	public static int FULL_ENERGY = 5;
	public static int ENERGY_REFILL_TIMER_MINS = 30;
	public static int TotalDailyChallenge = 24;	// slots 1..24, five levels each
	public static string MarketPlace = "google";
	public static bool EnableFacebook = false;
	public static bool GoogleTestMode = false;
	#endregion

	// The newest level the player has reached (the saved "highestunlocklevel").
	public static int LAST_UNLOCKED_LEVEL
	{
		get { return int.Parse(GameDataManager.GetGameDataField("highestunlocklevel")); }
	}

	/// <summary>
	/// Loads the inventory and settings from the saved game data. Called once at start (UIManager.Awake).
	/// </summary>
	public static void LoadFromGameData()
	{
		CurrentCharacter = GameDataManager.GetGameDataField("CurrentCharacter");
		energy = int.Parse(GameDataManager.GetGameDataField("Energy"));
		gold = int.Parse(GameDataManager.GetGameDataField("gold"));
		note = int.Parse(GameDataManager.GetGameDataField("note"));
		SOUND_STATUS = int.Parse(GameDataManager.GetGameDataField("SOUND_STATUS"));
		MUSIC_STATUS = int.Parse(GameDataManager.GetGameDataField("MUSIC_STATUS"));
		trajectoryCnt = GameDataManager.GetArrowCount("Trajectory");
		homingMissileCnt = GameDataManager.GetArrowCount("HomingMissile");
		shieldCnt = GameDataManager.GetArrowCount("Shield");
		slowDownCnt = GameDataManager.GetArrowCount("SlowDown");
		bombArrowCnt = GameDataManager.GetArrowCount("BombArrow");
		drillArrowCnt = GameDataManager.GetArrowCount("DrillArrow");
		laserArrowCnt = GameDataManager.GetArrowCount("LaserArrow");
		poisonArrowCnt = GameDataManager.GetArrowCount("PoisonArrow");
		shapeCutterArrowCnt = GameDataManager.GetArrowCount("ShapeCutterArrow");
	}
}
