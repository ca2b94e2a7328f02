// Stand-in for UnityEngine's particles, legacy Animation and InteractiveCloth: they keep values and playing state, show nothing (engine not on this machine).
using System;

namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		[NonSerialized] bool playing;
		public bool playOnAwake = true;
		public Color startColor = Color.white;
		public bool isPlaying { get { return playing; } }
		public void Play() { playing = true; }
		public void Stop() { playing = false; }
	}


	public class ParticleEmitter : Component { }

	// Legacy animation: remembers what it was told to play; nothing moves.
	public class Animation : Behaviour
	{
		[NonSerialized] bool playing;
		public bool isPlaying { get { return playing; } }
		public bool Play() { playing = true; return true; }
		public void Stop() { playing = false; }
	}

	public class InteractiveCloth : Component
	{
		public bool enabled = true;
	}
	public class ClothRenderer : Renderer { }
}
