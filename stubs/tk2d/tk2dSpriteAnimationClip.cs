// Stand-in for 2D Toolkit's tk2dSpriteAnimationClip: a named clip of a fixed length (30 frames at its fps, 1 s by default).
using System.Collections.Generic;
using UnityEngine;

public class tk2dSpriteAnimationClip
{
	public enum WrapMode { Loop, LoopSection, Once, PingPong, RandomFrame, RandomLoop, Single }

	public const int FrameCount = 30;

	// Clips are shared by name, standing in for the animation library asset (cleared on Engine.Resetting).
	static readonly Dictionary<string, tk2dSpriteAnimationClip> library = new Dictionary<string, tk2dSpriteAnimationClip>();

	static tk2dSpriteAnimationClip()
	{
		Engine.Resetting += library.Clear;
	}

	public string name = string.Empty;
	public float fps = 30f;
	public WrapMode wrapMode = WrapMode.Once;

	public tk2dSpriteAnimationClip()
	{
	}

	public tk2dSpriteAnimationClip(tk2dSpriteAnimationClip source)
	{
		name = source.name;
		fps = source.fps;
		wrapMode = source.wrapMode;
	}

	public float Duration
	{
		get { return fps > 0f ? FrameCount / fps : float.PositiveInfinity; }
	}

	// Host hook: the shared clip of that name (made on first use, Once and 1 s), e.g. to make a walk clip loop.
	public static tk2dSpriteAnimationClip ByName(string clipName)
	{
		tk2dSpriteAnimationClip clip;
		if (!library.TryGetValue(clipName, out clip))
		{
			clip = new tk2dSpriteAnimationClip();
			clip.name = clipName;
			library[clipName] = clip;
		}
		return clip;
	}
}
