// Stand-in for UnityEngine's Input, Touch, KeyCode and Screen; the host feeds touches and keys (engine not on this machine).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public int tapCount { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		static Vector2[] pending = new Vector2[0];
		static Vector2[] down = new Vector2[0];
		static Touch[] touchList = new Touch[0];
		static readonly HashSet<KeyCode> pendingKeys = new HashSet<KeyCode>();
		static HashSet<KeyCode> keys = new HashSet<KeyCode>(), prevKeys = new HashSet<KeyCode>();
		static Vector3 mouse;
		static bool mouseDown, mouseWasDown;

		// ---- host side ----
		public static void SetTouches(params Vector2[] screenPoints) { pending = screenPoints == null ? new Vector2[0] : (Vector2[])screenPoints.Clone(); }
		public static void SetKey(KeyCode key, bool isDown) { if (isDown) pendingKeys.Add(key); else pendingKeys.Remove(key); }

		internal static void Reset()
		{
			pending = new Vector2[0]; down = new Vector2[0]; touchList = new Touch[0];
			pendingKeys.Clear(); keys.Clear(); prevKeys.Clear();
			mouse = Vector3.zero; mouseDown = mouseWasDown = false;
		}

		internal static void Latch()
		{
			List<Touch> list = new List<Touch>();
			for (int i = 0; i < Math.Max(pending.Length, down.Length); i++)
			{
				Touch t = new Touch();
				t.fingerId = i; t.deltaTime = Engine.FrameTime; t.tapCount = 1;
				if (i < pending.Length)
				{
					t.position = pending[i];
					if (i < down.Length)
					{
						t.deltaPosition = pending[i] - down[i];
						t.phase = t.deltaPosition == Vector2.zero ? TouchPhase.Stationary : TouchPhase.Moved;
					}
					else t.phase = TouchPhase.Began;
				}
				else { t.position = down[i]; t.phase = TouchPhase.Ended; }
				list.Add(t);
			}
			touchList = list.ToArray();
			down = pending;
			mouseWasDown = mouseDown;
			mouseDown = down.Length > 0;
			if (mouseDown) mouse = new Vector3(down[0].x, down[0].y, 0f);
			prevKeys = keys;
			keys = new HashSet<KeyCode>(pendingKeys);
		}

		public static Touch[] touches { get { return (Touch[])touchList.Clone(); } }
		public static int touchCount { get { return touchList.Length; } }
		public static Touch GetTouch(int index) { return touchList[index]; }
		public static bool multiTouchEnabled = true;
		public static bool touchSupported { get { return true; } }

		public static Vector3 mousePosition { get { return mouse; } }
		public static bool GetMouseButton(int button) { return button == 0 && mouseDown; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown && !mouseWasDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && !mouseDown && mouseWasDown; }

		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key) && !prevKeys.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return !keys.Contains(key) && prevKeys.Contains(key); }
		public static bool anyKey { get { return keys.Count > 0 || mouseDown; } }
		public static bool anyKeyDown { get { foreach (KeyCode k in keys) if (!prevKeys.Contains(k)) return true; return GetMouseButtonDown(0); } }
		public static float GetAxis(string axis) { return 0f; }
		public static Vector3 acceleration { get { return Vector3.zero; } }
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Delete = 127, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Menu = 319,
		Mouse0 = 323, Mouse1 = 324, Mouse2 = 325
	}

	public enum ScreenOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5, Landscape = 3 }

	public static class Screen
	{
		public static int width = 960;
		public static int height = 640;
		public static float dpi = 160f;
		public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;
		public static int sleepTimeout;
		public static bool fullScreen = true;
		public static bool autorotateToPortrait, autorotateToPortraitUpsideDown, autorotateToLandscapeLeft = true, autorotateToLandscapeRight = true;
	}

	public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }
}
