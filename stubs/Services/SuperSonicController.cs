// Stand-in for the SuperSonic ads wrapper: no rewarded video is ever available; interstitial requests are logged.
using System.Collections.Generic;
using UnityEngine;

public class SuperSonicController
{
	public static SuperSonicController Instance = new SuperSonicController();

	// Test hook: the levels an interstitial was asked for, in order (cleared on Engine.Resetting).
	public static readonly List<int> InterstitialRequests = new List<int>();

	static SuperSonicController()
	{
		Engine.Resetting += InterstitialRequests.Clear;
	}

	public bool IsVideoAvailable(bool flag)
	{
		return false;
	}

	public void isLoadInterstitialAds(int level)
	{
		InterstitialRequests.Add(level);
		Debug.Log("[Ads] interstitial requested after level " + level + " (none shown)");
	}
}
