using UnityEngine;
using System.Collections;

/// <summary>
/// One level's row in the episode table: episode (24 levels each), daily-challenge slot (5 levels
/// each), level number and status (0 = not completed, 1 = completed).
/// </summary>
public class EpisodeData
{
	public int EpisodeNo;
	public int SlotId;
	public int LevelNo;
	public int Status;

	public EpisodeData(int episodeNo, int slotId, int levelNo, int status)
	{
		EpisodeNo = episodeNo;
		SlotId = slotId;
		LevelNo = levelNo;
		Status = status;
	}
}
