// Stand-in for UnityEngine's particles, legacy Animation and InteractiveCloth: they keep values and playing state, show nothing (engine not on this machine).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		[NonSerialized] bool playing;
		public bool playOnAwake = true, loop = true, enableEmission = true;
		public float startLifetime = 5f, startSpeed = 5f, startSize = 1f, startRotation, startDelay, duration = 5f, emissionRate = 10f, playbackSpeed = 1f, gravityModifier;
		public Color startColor = Color.white;
		public int maxParticles = 1000;
		public int particleCount { get { return 0; } }
		public bool isPlaying { get { return playing; } }
		public bool isStopped { get { return !playing; } }
		public bool isPaused { get { return false; } }
		public void Play() { playing = true; }
		public void Play(bool withChildren) { playing = true; }
		public void Stop() { playing = false; }
		public void Stop(bool withChildren) { playing = false; }
		public void Pause() { playing = false; }
		public void Clear() { }
		public void Clear(bool withChildren) { }
		public void Emit(int count) { }
		public bool IsAlive() { return playing; }
		public bool IsAlive(bool withChildren) { return playing; }
	}

	public class ParticleEmitter : Component
	{
		public bool emit = true, enabled = true, useWorldSpace, rndRotation;
		public float minSize = 0.1f, maxSize = 0.1f, minEnergy = 3f, maxEnergy = 3f, minEmission = 50f, maxEmission = 50f, emitterVelocityScale;
		public Vector3 worldVelocity, localVelocity, rndVelocity;
		public int particleCount { get { return 0; } }
		public void Emit() { }
		public void Emit(int count) { }
		public void ClearParticles() { }
	}
	public class ParticleAnimator : Component
	{
		public bool autodestruct, doesAnimateColor;
		public Color[] colorAnimation = new Color[5];
		public Vector3 force, rndForce, worldRotationAxis, localRotationAxis;
		public float damping = 1f, sizeGrow;
	}
	public class ParticleRenderer : Renderer { }

	public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8, Clamp = 1 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
	public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }
	public enum AnimationBlendMode { Blend = 0, Additive = 1 }

	public class AnimationClip : Object
	{
		public float length = 1f, frameRate = 30f;
		public WrapMode wrapMode;
	}

	public class AnimationState
	{
		public string name;
		public AnimationClip clip;
		public float speed = 1f, weight = 1f, time, normalizedTime, length = 1f;
		public bool enabled;
		public int layer;
		public WrapMode wrapMode;
		public AnimationBlendMode blendMode;
	}

	// Legacy animation: plays a clip by name and reports it; a clip ends after its length unless it loops.
	public class Animation : Behaviour, IEnumerable
	{
		public AnimationClip clip;
		public bool playAutomatically = true, animatePhysics;
		public WrapMode wrapMode;
		[NonSerialized] readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		[NonSerialized] string current;
		[NonSerialized] float startedAt;

		public AnimationState this[string name] { get { return State(name); } }
		AnimationState State(string name)
		{
			AnimationState s;
			if (!states.TryGetValue(name, out s))
			{
				s = new AnimationState();
				s.name = name;
				s.clip = clip != null && clip.name == name ? clip : null;
				states[name] = s;
			}
			return s;
		}
		public void AddClip(AnimationClip c, string name) { State(name).clip = c; }
		public void RemoveClip(string name) { states.Remove(name); }
		public AnimationClip GetClip(string name) { return states.ContainsKey(name) ? states[name].clip : null; }
		public int GetClipCount() { return states.Count; }
		public bool Play() { return clip != null ? Play(clip.name) : current != null && Play(current); }
		public bool Play(string name) { current = name; startedAt = Time.time; State(name).enabled = true; State(name).time = 0f; return true; }
		public bool Play(string name, PlayMode mode) { return Play(name); }
		public bool Play(PlayMode mode) { return Play(); }
		public void CrossFade(string name) { Play(name); }
		public void CrossFade(string name, float fadeLength) { Play(name); }
		public void CrossFade(string name, float fadeLength, PlayMode mode) { Play(name); }
		public AnimationState PlayQueued(string name) { Play(name); return State(name); }
		public AnimationState PlayQueued(string name, QueueMode q) { Play(name); return State(name); }
		public void Stop() { if (current != null) State(current).enabled = false; current = null; }
		public void Stop(string name) { if (current == name) Stop(); }
		public void Rewind() { startedAt = Time.time; }
		public void Rewind(string name) { startedAt = Time.time; }
		public void Sample() { }
		public bool isPlaying { get { return current != null && IsPlaying(current); } }
		public bool IsPlaying(string name)
		{
			if (current != name) return false;
			AnimationState s = State(name);
			WrapMode w = s.wrapMode != WrapMode.Default ? s.wrapMode : (s.clip != null && s.clip.wrapMode != WrapMode.Default ? s.clip.wrapMode : wrapMode);
			if (w == WrapMode.Loop || w == WrapMode.PingPong || w == WrapMode.ClampForever) return true;
			float len = s.clip != null ? s.clip.length : s.length;
			return Time.time - startedAt < len / Mathf.Max(Mathf.Abs(s.speed), 0.01f);
		}
		public IEnumerator GetEnumerator() { return new List<AnimationState>(states.Values).GetEnumerator(); }
	}

	public class Cloth : Component
	{
		public float bendingStiffness = 1f, stretchingStiffness = 1f, damping, thickness = 0.2f;
		public bool useGravity = true, selfCollision, enabled = true;
		public Vector3 externalAcceleration, randomAcceleration;
	}
	public class InteractiveCloth : Cloth
	{
		public Mesh mesh;
		public float friction = 0.5f, density = 1f, pressure, collisionResponse, tearFactor, attachmentTearFactor = 0.5f, attachmentResponse = 0.2f;
		public bool isTeared { get { return false; } }
		public void AttachToCollider(Collider c) { }
		public void AttachToCollider(Collider c, bool tearable, bool twoWayInteraction) { }
		public void DetachFromCollider(Collider c) { }
		public void AddForceAtPosition(Vector3 force, Vector3 position, float radius) { }
		public void AddForceAtPosition(Vector3 force, Vector3 position, float radius, ForceMode mode) { }
	}
	public class ClothRenderer : Renderer { public bool pauseWhenNotVisible; }
}
