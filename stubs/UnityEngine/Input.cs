// Stand-in for UnityEngine's Input, Touch, KeyCode and Screen; the host feeds touches and keys (engine not on this machine).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

	public struct Touch
	{
		public int fingerId { get; internal set; }
		public Vector2 position { get; internal set; }
		public Vector2 deltaPosition { get; internal set; }
		public TouchPhase phase { get; internal set; }
	}

	public enum KeyCode { None = 0, Escape = 27 }

	public static class Input
	{
		static Vector2[] pending = new Vector2[0];
		static Vector2[] down = new Vector2[0];
		static Touch[] touchList = new Touch[0];
		static readonly HashSet<KeyCode> pendingKeys = new HashSet<KeyCode>();
		static HashSet<KeyCode> keys = new HashSet<KeyCode>(), prevKeys = new HashSet<KeyCode>();
		static Vector3 mouse;
		static bool mouseDown, mouseWasDown;

		// ---- host side: the fingers down now (screen pixels, origin bottom-left; none = all lifted), keys held ----
		public static void SetTouches(params Vector2[] screenPoints) { pending = screenPoints == null ? new Vector2[0] : (Vector2[])screenPoints.Clone(); }
		public static void SetKey(KeyCode key, bool isDown) { if (isDown) pendingKeys.Add(key); else pendingKeys.Remove(key); }

		internal static void Reset()
		{
			pending = new Vector2[0]; down = new Vector2[0]; touchList = new Touch[0];
			pendingKeys.Clear(); keys.Clear(); prevKeys.Clear();
			mouse = Vector3.zero; mouseDown = mouseWasDown = false;
		}

		// Start of a frame: phases from the last frame's fingers (by index); finger 0 is also the mouse.
		internal static void Latch()
		{
			List<Touch> list = new List<Touch>();
			for (int i = 0; i < Math.Max(pending.Length, down.Length); i++)
			{
				Touch t = new Touch();
				// The id is the finger's index in the latest SetTouches array, so later fingers
				// change id when an earlier one lifts. Unity keeps a finger's id for its whole
				// touch.
				t.fingerId = i;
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

		public static Vector3 mousePosition { get { return mouse; } }
		/// <summary>
		/// Only button 0 can be down in this stub, while Unity also reports other buttons.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && mouseDown; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown && !mouseWasDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && !mouseDown && mouseWasDown; }

		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key) && !prevKeys.Contains(key); }
	}

	public static class Screen
	{
		/// <summary>
		/// These are fixed and writable here. Unity's width and height are read-only and give the
		/// real screen size.
		/// </summary>
		public static int width = 960;
		public static int height = 640;
	}
}
