// Stand-in for the Flurry analytics SDK: each event is written to the log.
using System.Collections.Generic;
using UnityEngine;

public static class FlurryAnalytics
{
	public static void LogEvent(string eventName, Dictionary<string, string> parameters)
	{
		List<string> pairs = new List<string>();
		if (parameters != null)
			foreach (KeyValuePair<string, string> pair in parameters)
				pairs.Add(pair.Key + "=" + pair.Value);
		Debug.Log("[Analytics] " + eventName + " {" + string.Join(", ", pairs.ToArray()) + "}");
	}
}
