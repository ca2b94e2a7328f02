// Stand-in for UnityEngine's audio: AudioSource, AudioClip, AudioListener keep values and playing state, play no sound (engine not on this machine).
using System;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		// Placeholder clips (no sound files here) last one second.
		public float length = 1f;
		public int samples = 44100, channels = 1, frequency = 44100;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f, pitch = 1f, time, minDistance = 1f, maxDistance = 500f, panLevel = 1f, spatialBlend, priority = 128;
		public bool loop, mute, playOnAwake = true, ignoreListenerPause, bypassEffects;
		[NonSerialized] bool playing, paused;
		[NonSerialized] float startedAt;
		[NonSerialized] public AudioClip lastOneShot;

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
		public void Play(ulong delay) { Play(); }
		public void PlayDelayed(float delay) { Play(); }
		public void Stop() { playing = false; paused = false; }
		public void Pause() { if (playing) paused = true; }
		public void UnPause() { paused = false; }
		public void PlayOneShot(AudioClip c) { lastOneShot = c; }
		public void PlayOneShot(AudioClip c, float volumeScale) { lastOneShot = c; }
		public static void PlayClipAtPoint(AudioClip c, Vector3 position) { }
		public static void PlayClipAtPoint(AudioClip c, Vector3 position, float volume) { }
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1f;
		public static bool pause;
	}
}
