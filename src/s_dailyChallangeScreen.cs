using UnityEngine;
using System.Collections;

/// <summary>
/// On "DailyChallange-Screen": shows the running challenge, its reward and the time left, counted
/// down each second from DailyChallanges_Manager.StartTime. Start_Timer_Reward restarts it when a
/// new challenge starts.
/// </summary>
public class s_dailyChallangeScreen : MonoBehaviour
{
	public string txtChallenge = string.Empty;
	public string txtReward = string.Empty;
	public string txtTimer = string.Empty;

	private int TimeValue = 1;

	void Start()
	{
		Start_Timer_Reward();
	}

	public void Start_Timer_Reward()
	{
		if(DailyChallanges_Manager.mlist_Daily_Challange != null && DailyChallanges_Manager.mlist_Daily_Challange.Count > 0)
		{
			DailyChallange challenge = DailyChallanges_Manager.mlist_Daily_Challange[0];
			txtChallenge = challenge.desc + " " + challenge.totalCount + "/" + challenge.limitCount;
			// Reward type 1 is gold, 2 is notes (DailyChallanges_Manager pays it that way).
			txtReward = challenge.rewardvalue + (challenge.rewardtype == 1 ? " gold" : " notes");
		}
		Debug.Log("s_dailyChallangeScreen: " + txtChallenge + ", reward " + txtReward);
		ShowTime();
		StopCoroutine("CallTimer");
		StartCoroutine("CallTimer");
	}

	IEnumerator CallTimer()
	{
		while(DailyChallanges_Manager.StartTime > 0)
		{
			yield return new WaitForSeconds(TimeValue);
			ShowTime();
		}
	}

	void ShowTime()
	{
		int seconds = (int)DailyChallanges_Manager.StartTime;
		if(seconds < 0)
			seconds = 0;
		txtTimer = (seconds / 3600).ToString("00") + ":" + (seconds / 60 % 60).ToString("00") + ":" + (seconds % 60).ToString("00");
	}
}
