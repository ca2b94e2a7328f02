/*
 * Runs a daily challenge cycle timed by a wall-clock deadline. The deadline is kept both in
 * PlayerPrefs and in GameDataManager fields, with "0" meaning no deadline. DC_Start, which Start
 * calls, restores the slot, challenge id and deadline, then hands off to ReadLocalTime.
 * ReadLocalTime either resumes the countdown, assigns a new challenge through onClaimPress, or,
 * once the deadline has passed, closes the day through isNextDayCalled or DailyCompleted.
 * DailyCompleted resets the deadline to "0" and calls ReadLocalTime again, so each expiry starts
 * the next cycle. Game code reports progress through the static UpdateDailyChallengeObjectCounter,
 * which only looks at the first list entry.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class DailyChallanges_Manager : MonoBehaviour
{
	/// <summary>
	/// Shared static list; only index 0 is read or updated as the active challenge, and it is
	/// refilled outside this class through GameDataManager calls.
	/// </summary>
	public static List<DailyChallange> mlist_Daily_Challange;

	/// <summary>
	/// Seconds left until the deadline, counted down by CallTimer.
	/// </summary>
	public static float StartTime;
	
	private bool isDailyChallangesActive	= false;
	
	private int TimeValue 					= 1;

	/// <summary>
	/// Length of one challenge cycle in seconds: 24 * 60 * 60.
	/// </summary>
	private float initialtimer				= 86400f;

	/// <summary>
	/// Makes the first expired deadline seen in a session go through isNextDayCalled rather than
	/// straight to DailyCompleted.
	/// </summary>
	private bool isGameStart				= true;

	public static int Current_Slot			= 0;

	public void DC_Start(bool isCloudeData = false)
	{
		// int.Parse throws if the stored field is not an integer.
		int slotvalue = int.Parse(GameDataManager.GetGameDataField("Current_DC_Slot"));
		
		PlayerPrefs.SetInt("Current_DC_Slot", slotvalue);
		Current_Slot = slotvalue;
		// A slot above Constants.TotalDailyChallenge turns the feature off for this session.
		if(slotvalue <= Constants.TotalDailyChallenge)
		{
			mlist_Daily_Challange = new List<DailyChallange>();
			Constants.isDailyChallengeStart = true;
			
			PlayerPrefs.SetInt("Current_DC_Id", int.Parse(GameDataManager.GetGameDataField("Current_DC_Id")));
			
			// Cloud-restored data drops the saved deadline, so ReadLocalTime treats the next read
			// as a fresh launch and assigns a new challenge.
			if(isCloudeData)
			{
				PlayerPrefs.SetString("DC_SavedTimeStamp", "0");
				GameDataManager.SetGameDataField("DC_SavedTimeStamp", "0");
			}
			else
			{
				PlayerPrefs.SetString("DC_SavedTimeStamp",GameDataManager.GetGameDataField("DC_SavedTimeStamp"));
			}
			ReadLocalTime();
		}
		else
		{
			Constants.isDailyChallengeStart = false;
		}
	}
	
	void Start()
	{		
		DC_Start();
	}
	
	// Track Time, based on local ClocK.
	void ReadLocalTime()
	{
		// The saved timestamp is the cycle's end time, not its start time, so a positive
		// difference from now means time is still left.
		DateTime oldDate;
		bool isNewLaunch = false;
        // No deadline yet: set one for now + 24 h. isNewLaunch makes onClaimPress assign a new
        // challenge.
        if (PlayerPrefs.GetString("DC_SavedTimeStamp", "0") == "0")
		{
			isNewLaunch = true;
			DateTime ocurTemp = DateTime.Now.AddSeconds(initialtimer);
			PlayerPrefs.SetString("DC_SavedTimeStamp",ocurTemp.ToString(System.Globalization.CultureInfo.InvariantCulture));
			GameDataManager.SetGameDataField("DC_SavedTimeStamp",ocurTemp.ToString(System.Globalization.CultureInfo.InvariantCulture));
		}
		
		// PARSE THE INITIAL TIME STAMP FOR FIRST LUNCH.
		oldDate = DateTime.Parse(PlayerPrefs.GetString("DC_SavedTimeStamp"), System.Globalization.CultureInfo.InvariantCulture);
		
		
		DateTime newDate = System.DateTime.Now;
		// Example: deadline 10:00:00, now 09:59:30, so diff is 30 s and StartTime becomes 30.
		TimeSpan diff = oldDate.Subtract(newDate);
		
		StartTime = 0;
		if (diff.TotalSeconds > 0)
		{
			StartTime = (int)diff.TotalSeconds;
			onClaimPress(isNewLaunch);
		}
		else
		{
			// The deadline has passed. The follow-up calls end in DailyCompleted, which resets the
			// deadline and re-enters this method. On that pass the deadline is "0", so the
			// recursion stops there.
			isDailyChallangesActive = true;
			GameDataManager.Current_DailyChallange(PlayerPrefs.GetInt("Current_DC_Id", 0));

			// Update initial conditions.
			if (isGameStart)
			{
				isGameStart = false;
				isNextDayCalled();
			}
			else
				DailyCompleted();
		}
		
		isGameStart =false;
		
		// A new launch is left out here because onClaimPress has already restarted CallTimer.
		if (diff.TotalSeconds > 0 && StartTime > 0 && !isNewLaunch)
		{
			isDailyChallangesActive = false;
			StartCoroutine("CallTimer");
		}
	}
	
	void OnApplicationPause(bool pause)    
	{
		// Pausing saves progress and stops the countdown, because the coroutine does not run while
		// the app is paused. Resuming works out the remaining time again from the wall clock.
		if(PlayerPrefs.GetString("DC_SavedTimeStamp","0") != "0" && Constants.isDailyChallengeStart)
		{
			if (pause == true)
			{
				UpdateDataabse();
				StopCoroutine("CallTimer");
			}
			else
			{
				ReadLocalTime();
			}
		}
	}
	
	/// <summary>
	/// With true, picks a slot from the highest unlocked level and stores the new challenge id in
	/// both stores. It then stops CallTimer before starting it, so only one countdown runs. With
	/// false, it reloads the stored challenge, or turns the feature off when the stored slot is 0.
	/// </summary>
	void onClaimPress(bool isNewChallange)
	{
		if(isNewChallange)
		{
			Current_Slot = getPrioritySlot();
			int temp = GameDataManager.Set_StartDailyChallange(Current_Slot);
			GameDataManager.SetGameDataField("Current_DC_Slot",Current_Slot.ToString());
			PlayerPrefs.SetInt("Current_DC_Id",temp);
			GameDataManager.SetGameDataField("Current_DC_Id",temp.ToString());

			if (GameObject.Find("DailyChallange-Screen"))
			{
				GameObject.Find("DailyChallange-Screen").GetComponent<s_dailyChallangeScreen>().Start_Timer_Reward();
			}
			isDailyChallangesActive =false;
			StopCoroutine("CallTimer");
			StartCoroutine("CallTimer");
		}
		else
		{
			int temp = int.Parse(GameDataManager.GetGameDataField("Current_DC_Slot"));
			if(temp != 0)
			{
				GameDataManager.Current_DailyChallange(PlayerPrefs.GetInt("Current_DC_Id", 0));

			}
			else
			{
				Constants.isDailyChallengeStart = false;
			}
		}
	}

	/// <summary>
	/// Counts progress only when the first list entry has the given goal id and status 1.
	/// Completion sets status 2, so a finished challenge stops counting. Goal 43 also needs the
	/// current character to differ from the "DC_Manager_GoalId_43" preference.
	/// </summary>
	public static void UpdateDailyChallengeObjectCounter(int DailyRewardId, int incrementValue = 1)
	{
		if(mlist_Daily_Challange!= null && mlist_Daily_Challange.Count > 0)
		{
			if(mlist_Daily_Challange[0].goalId == DailyRewardId)
			{
				if(mlist_Daily_Challange[0].status == 1 
				   && mlist_Daily_Challange[0].goalId != 43)
				{
					Daily_Challanges_Increment(incrementValue);
				}
				else if((mlist_Daily_Challange[0].goalId == 43)
				        && (mlist_Daily_Challange[0].status == 1))
				{
					if(Constants.CurrentCharacter != PlayerPrefs.GetString("DC_Manager_GoalId_43"))
					{
						Daily_Challanges_Increment(incrementValue);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Adds to the count and, when the limit is reached, marks status 2, sends analytics and grants
	/// the reward once.
	/// </summary>
	static void Daily_Challanges_Increment(int incrementValue)
	{
		mlist_Daily_Challange[0].totalCount += incrementValue;
		if(mlist_Daily_Challange[0].totalCount >= mlist_Daily_Challange[0].limitCount)
		{
			mlist_Daily_Challange[0].status = 2;
			string analyticsEvent = "Daily_Challenges_Level_1_to_25";
			string analyticsKey = string.Empty;
			
			// The slot's level range is five levels wide: slot 16 gives 76 to 80.
			int slotLastLevel = mlist_Daily_Challange[0].priority_slot * 5;
			// Slot_1 : 1-5, Slot_2 : 6-10, Slot_3 : 11-15, Slot_4 : 16-20, Slot_5 : 21-25, Slot_6 : 26-30, Slot_7 : 31-35, Slot_8 : 36-40, Slot_9 : 41-45
			// Slot_10 : 46-50, Slot_11 : 51-55, Slot_12 : 56-60, Slot_13 : 61-65, Slot_14 : 66-70, Slot_15 : 71-75, Slot_16 : 76-80, Slot_17 : 81-85, Slot_18 : 86-90, Slot_19 : 91-95, Slot_20 : 96-100
			// Slot_21 : 101-105, Slot_22 : 106-110, Slot_23 : 111-115, Slot_24 : 116-120
			int slotFirstLevel = slotLastLevel - 4;
			
			analyticsKey = mlist_Daily_Challange[0].goalId + "_Id_" + mlist_Daily_Challange[0].goalId+ "_Slot_"+ slotFirstLevel + "_to_" + slotLastLevel +"_"+ mlist_Daily_Challange[0].desc.Replace(' ','_');
			// Bands are checked from the highest down, and each subtracts its lower bound from
			// goalId. Example: goalId 80, slot 16 and desc "Hit Ten" give event
			// "Daily_Challenges_Level_76_to_100" and key "5_Id_80_Slot_76_to_80_Hit_Ten".
			if(mlist_Daily_Challange[0].goalId > 100)
			{
				analyticsEvent = "Daily_Challenges_Level_101_to_120";
				analyticsKey = (mlist_Daily_Challange[0].goalId - 100) + "_Id_" + mlist_Daily_Challange[0].goalId+ "_Slot_"+ slotFirstLevel + "_to_" + slotLastLevel +"_"+ mlist_Daily_Challange[0].desc.Replace(' ','_');
			}
			else if(mlist_Daily_Challange[0].goalId > 75)
			{
				analyticsEvent = "Daily_Challenges_Level_76_to_100";
				analyticsKey = (mlist_Daily_Challange[0].goalId - 75) + "_Id_" + mlist_Daily_Challange[0].goalId+ "_Slot_"+ slotFirstLevel + "_to_" + slotLastLevel +"_"+ mlist_Daily_Challange[0].desc.Replace(' ','_');
			}
			else if(mlist_Daily_Challange[0].goalId > 50)
			{
				analyticsEvent = "Daily_Challenges_Level_51_to_75";
				analyticsKey = (mlist_Daily_Challange[0].goalId - 50) + "_Id_" + mlist_Daily_Challange[0].goalId+ "_Slot_"+ slotFirstLevel + "_to_" + slotLastLevel +"_"+ mlist_Daily_Challange[0].desc.Replace(' ','_');
			}
			else if(mlist_Daily_Challange[0].goalId > 25)
			{
				analyticsEvent = "Daily_Challenges_Level_26_to_50";
				analyticsKey = (mlist_Daily_Challange[0].goalId - 25) + "_Id_" + mlist_Daily_Challange[0].goalId+ "_Slot_"+ slotFirstLevel + "_to_" + slotLastLevel +"_"+ mlist_Daily_Challange[0].desc.Replace(' ','_');
			}
			else
			{
				analyticsKey = mlist_Daily_Challange[0].goalId + "_Id_" + mlist_Daily_Challange[0].goalId+ "_Slot_"+ slotFirstLevel + "_to_" + slotLastLevel +"_"+ mlist_Daily_Challange[0].desc.Replace(' ','_');
			}

			UIManager.FLURRYHELPER(analyticsEvent, analyticsKey, "Level_" + Constants.CURRENT_LEVEL);
			// A second event goes out under a fixed event name with the goal id for every
			// completion.
			UIManager.FLURRYHELPER("Daily_Challenges_Level_101_to_120", "6_Daily_Challenges_Completed", "Id_" + mlist_Daily_Challange[0].goalId);
			
			// Reward type 1 adds gold, type 2 adds notes, and any other value grants nothing.
			switch (mlist_Daily_Challange[0].rewardtype) {
			case 1:
				Constants.gold += mlist_Daily_Challange[0].rewardvalue;
				break;
			case 2:
				Constants.note += mlist_Daily_Challange[0].rewardvalue;
				break;
			}
			UIManager.UIinstance.UpdateGameCurrencyFromConstans (0, 0);
		}
	}
	
	/// <summary>
	/// Saves the challenge state, and also marks the day completed (true) once the count has
	/// reached the limit.
	/// </summary>
	public void UpdateDataabse()
	{
		if(mlist_Daily_Challange!=null && mlist_Daily_Challange.Count > 0)
		{
			GameDataManager.Update_DailyChallange();
			
			if(mlist_Daily_Challange[0].totalCount >= mlist_Daily_Challange[0].limitCount)
			{
				GameDataManager.Update_DayCompletedChallange(mlist_Daily_Challange[0].goalId,true);
			}
		}
	}
	/// <summary>
	/// Maps highest unlocked levels 1 to 120 to slots 1 to 24, five levels per slot. For example,
	/// level 37 gives slot 8. Any value outside that range returns 0.
	/// </summary>
	int getPrioritySlot()
	{
		int highestUnlockLevel = int.Parse (GameDataManager.GetGameDataField ("highestunlocklevel"));
		switch(highestUnlockLevel)
		{
		case 1:case 2:case 3:case 4:case 5:
			return 1;
		case 6:case 7:case 8:case 9:case 10:
			return 2;
		case 11:case 12:case 13:case 14:case 15:
			return 3;
		case 16:case 17:case 18:case 19:case 20:
			return 4;
		case 21:case 22:case 23:case 24:case 25:
			return 5;

		case 26:case 27:case 28:case 29:case 30:
			return 6;
		case 31:case 32:case 33:case 34:case 35:
			return 7;
		case 36:case 37:case 38:case 39:case 40:
			return 8;
		case 41:case 42:case 43:case 44:case 45:
			return 9;
		case 46:case 47:case 48:case 49:case 50:
			return 10;

		case 51:case 52:case 53:case 54:case 55:
			return 11;
		case 56:case 57:case 58:case 59:case 60:
			return 12;
		case 61:case 62:case 63:case 64:case 65:
			return 13;
		case 66:case 67:case 68:case 69:case 70:
			return 14;
		case 71:case 72:case 73:case 74:case 75:
			return 15;

		case 76:case 77:case 78:case 79:case 80:
			return 16;
		case 81:case 82:case 83:case 84:case 85:
			return 17;
		case 86:case 87:case 88:case 89:case 90:
			return 18;
		case 91:case 92:case 93:case 94:case 95:
			return 19;
		case 96:case 97:case 98:case 99:case 100:
			return 20;

		case 101:case 102:case 103:case 104:case 105:
			return 21;
		case 106:case 107:case 108:case 109:case 110:
			return 22;
		case 111:case 112:case 113:case 114:case 115:
			return 23;
		case 116:case 117:case 118:case 119:case 120:
			return 24;
		}
		return 0;
	}

	/// <summary>
	/// Before the next challenge is chosen, raises highestunlocklevel to the first uncompleted
	/// level of the current episode slot, if that level is higher. getPrioritySlot then sees the
	/// updated value.
	/// </summary>
	public void isNextDayCalled()
	{
		int CurrentEpisodeId = int.Parse(GameDataManager.GetGameDataField("CurrentEpisodeId"));
		int CurrentSlotId = int.Parse(GameDataManager.GetGameDataField("CurrentSlotId"));
		List<EpisodeData> slotLevels = GameDataManager.lstEpisodeData.FindAll (delegate(EpisodeData f) {
			return f.EpisodeNo == CurrentEpisodeId && f.SlotId == CurrentSlotId;	
		});
		
		int firstUncompletedLevelNo = 0;
		
		// Keeps the first level with Status 0 in list order. If every level is completed, the
		// value stays 0 and nothing is raised.
		foreach (EpisodeData level in slotLevels) {
			if(firstUncompletedLevelNo==0)
			if(level.Status==0)
				firstUncompletedLevelNo = level.LevelNo;
		}
		
		int highestLevelNo = int.Parse(GameDataManager.GetGameDataField("highestunlocklevel"));
		if(firstUncompletedLevelNo > highestLevelNo)
		{
			GameDataManager.SetGameDataField("highestunlocklevel",firstUncompletedLevelNo.ToString());
			CloudDataController.UpdateCloud_Gamedata("highestunlocklevel",firstUncompletedLevelNo.ToString());
		}
		
		isDailyChallangesActive = true;
		GameDataManager.Current_DailyChallange(PlayerPrefs.GetInt("Current_DC_Id", 0));
		DailyCompleted();
	}
	
	/// <summary>
	/// When active, clears the deadline and the list and re-runs ReadLocalTime, which then starts a
	/// new 24 h cycle. When inactive, it only turns the feature off once the priority slot goes
	/// past the challenge count.
	/// </summary>
	private void DailyCompleted()
	{
		if(mlist_Daily_Challange.Count > 0)
		{
			GameDataManager.Update_DayCompletedChallange(mlist_Daily_Challange[0].goalId,false);
		}
		if(isDailyChallangesActive)
		{
			PlayerPrefs.SetString("DC_SavedTimeStamp",0.ToString());
			GameDataManager.SetGameDataField("DC_SavedTimeStamp",0.ToString());
			if(mlist_Daily_Challange!=null)
				mlist_Daily_Challange.Clear();
			ReadLocalTime();
		}
		else
		{
			int slotvalue = getPrioritySlot();
			if(slotvalue > Constants.TotalDailyChallenge)
			{
				Constants.isDailyChallengeStart = false;
			}
		}
	}
	
	/// <summary>
	/// Ticks once a second. When fewer than one second is left, it closes the day, which starts the
	/// next cycle, and exits.
	/// </summary>
	IEnumerator CallTimer()
	{
		while(true)
		{
			yield return new WaitForSeconds(TimeValue);
			StartTime -= 1;
			
			if (StartTime < 1)
			{
				isDailyChallangesActive =true;
				DailyCompleted();
				break;
			}
		}
	}
}

/// <summary>
/// Plain record for one challenge. totalCount moves toward limitCount while status is 1, and status
/// becomes 2 on completion. lasttotalCount defaults to 0.
/// </summary>
public class DailyChallange
{
	public DailyChallange(int _goalId,int _priority_slot,int _totalCount,int _limitCount,int _status,string _desc,int _rewardtype, int _rewardvalue, int _lasttotalCount = 0)
	{
		goalId			= _goalId;
		priority_slot	= _priority_slot;
		totalCount		= _totalCount;
		limitCount		= _limitCount;
		status			= _status;
		desc			= _desc;
		rewardtype 		= _rewardtype;
		rewardvalue 	= _rewardvalue;
		lasttotalCount  = _lasttotalCount;
	}
	public int goalId
	{
		get;set;
	}
	public int priority_slot
	{
		get;set;
	}
	public int totalCount
	{
		get;set;
	}
	public int limitCount
	{
		get;set;
	}
	public int status
	{
		get;set;
	}
	public string desc
	{
		get;set;
	}
	public int rewardtype
	{
		get;set;
	}
	public int rewardvalue
	{
		get;set;
	}
	public int lasttotalCount
	{
		get;set;
	}
}
