// Stand-in for UnityEngine's audio: AudioSource, AudioClip, AudioListener keep values and playing state, play no sound (engine not on this machine).
using System;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		// Placeholder clips (no sound files here) last one second.
		public float length { get { return 1f; } }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f, pitch = 1f;
		public bool loop, playOnAwake = true;
		[NonSerialized] bool playing, paused;
		[NonSerialized] float startedAt;

		// Playing from Play until Stop/Pause, or until the clip's length has passed (unless it loops).
		public bool isPlaying
		{
			get
			{
				if (!playing || paused || clip == null) return false;
				if (!loop && Time.realtimeSinceStartup - startedAt >= clip.length / Mathf.Max(Mathf.Abs(pitch), 0.01f)) playing = false;
				return playing;
			}
		}
		public void Play() { playing = clip != null; paused = false; startedAt = Time.realtimeSinceStartup; }
		public void Stop() { playing = false; paused = false; }
		public void Pause() { if (playing) paused = true; }
		public void PlayOneShot(AudioClip c) { }
		public void PlayOneShot(AudioClip c, float volumeScale) { }
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1f;
	}
}
