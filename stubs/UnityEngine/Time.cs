// Stand-in for UnityEngine's Time, Debug, Random (engine not on this machine).
using System;

namespace UnityEngine
{
	// Advances only through Engine.Step: deltaTime = 1/60 * timeScale; realtimeSinceStartup is unscaled.
	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static int frameCount { get; private set; }
		static float scale = 1f;
		public static float timeScale
		{
			get { return scale; }
			set { if (value < 0f) { Debug.LogError("Time.timeScale is out of range."); return; } scale = value; }
		}

		internal static void Reset() { time = 0; deltaTime = 0; realtimeSinceStartup = 0; frameCount = 0; scale = 1f; }
		internal static void Advance()
		{
			frameCount++;
			realtimeSinceStartup += Engine.FrameTime;
			deltaTime = Engine.FrameTime * scale;
			time += deltaTime;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message == null ? "Null" : message.ToString()); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + (message == null ? "Null" : message.ToString())); }
		public static void LogError(object message) { Console.WriteLine("Error: " + (message == null ? "Null" : message.ToString())); }
	}

	public static class Random
	{
		internal const int DefaultSeed = 12345;
		static int seedValue = DefaultSeed;
		static System.Random rng = new System.Random(DefaultSeed);
		public static int seed { get { return seedValue; } set { seedValue = value; rng = new System.Random(value); } }
		public static int Range(int min, int max) { return min >= max ? min : rng.Next(min, max); }
		/// <summary>
		/// Never returns max exactly, while Unity's float Range includes max.
		/// </summary>
		public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
	}
}
