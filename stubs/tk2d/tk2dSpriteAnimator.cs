// Stand-in for 2D Toolkit's tk2dSpriteAnimator: plays clips by name and reports when a non-looping clip ends.
using UnityEngine;

public class tk2dSpriteAnimator : MonoBehaviour
{
	tk2dSpriteAnimationClip currentClip;
	float clipTime;
	bool playing;

	public System.Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;

	public tk2dSpriteAnimationClip CurrentClip
	{
		get { return currentClip; }
	}

	public bool Playing
	{
		get { return playing; }
	}

	public float ClipTimeSeconds
	{
		get { return clipTime; }
	}

	public bool IsPlaying(string clipName)
	{
		return playing && currentClip != null && currentClip.name == clipName;
	}

	// With no clip yet, the default clip is the one named after this object.
	public void Play()
	{
		Play(currentClip ?? tk2dSpriteAnimationClip.ByName(gameObject.name));
	}

	public void Play(string clipName)
	{
		Play(tk2dSpriteAnimationClip.ByName(clipName));
	}

	public void Play(tk2dSpriteAnimationClip clip)
	{
		currentClip = clip;
		clipTime = 0f;
		playing = clip != null;
	}

	public void Stop()
	{
		playing = false;
	}

	void LateUpdate()
	{
		if (!playing)
			return;
		clipTime += Time.deltaTime;
		tk2dSpriteAnimationClip clip = currentClip;
		bool ends = clip.wrapMode == tk2dSpriteAnimationClip.WrapMode.Once || clip.wrapMode == tk2dSpriteAnimationClip.WrapMode.Single
			|| clip.wrapMode == tk2dSpriteAnimationClip.WrapMode.RandomFrame;
		if (ends && clipTime >= clip.Duration)
		{
			playing = false;
			if (AnimationCompleted != null)
				AnimationCompleted(this, clip);
		}
	}
}
