using UnityEngine;
using System.Collections;

/// <summary>
/// A level's saved record: its star rating (0 = never cleared).
/// </summary>
public class LevelInfo
{
	public int ratings;

	public LevelInfo(int ratings)
	{
		this.ratings = ratings;
	}
}
