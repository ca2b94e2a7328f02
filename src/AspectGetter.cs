using UnityEngine;
using System.Collections;

/// <summary>
/// How much wider the screen is than the design aspect, 3:2 (960 x 640): 1 at the design aspect.
/// Off-screen start and end x positions are multiplied by it.
/// </summary>
public static class AspectGetter
{
	const float designAspect = 960f / 640f;

	public static float CurrentAspectRatio
	{
		get
		{
			if(Screen.height <= 0)
				return 1f;
			return ((float)Screen.width / Screen.height) / designAspect;
		}
	}
}
